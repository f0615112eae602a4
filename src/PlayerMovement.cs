using UnityEngine;

/// <summary>
/// Holds no logic yet; player movement input is still unimplemented.
/// </summary>
public class PlayerMovement : MonoBehaviour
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
