using UnityEngine;

/// <summary>
/// Forces a fixed 35/45-degree rotation every frame so the sprite faces the angled camera.
/// </summary>
public class SpriteIsometricRotation : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        this.transform.rotation = Quaternion.Euler(35, 45, 0);
    }
}
