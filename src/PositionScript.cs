using UnityEngine;

/// <summary>
/// Resets rotation every frame, so any other rotation applied to this object is overwritten.
/// </summary>
public class PositionScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        this.transform.rotation = Quaternion.Euler(30, 40, 0);
    }
}
