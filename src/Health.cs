using UnityEngine;

/// <summary>
/// Holds no logic yet; Start and Update are empty stubs.
/// </summary>
public class Health : MonoBehaviour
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
