using UnityEngine;

/// <summary>
/// Holds no logic yet; shooting is still unimplemented.
/// </summary>
public class ShootingScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
