/*
 * Sets the object's rotation to fixed Euler angles (30, 40, 0) every frame.
 */
using UnityEngine;

public class SpriteScript : MonoBehaviour
{
    private void Start()
    {
        
    }

    private void Update()
    {
        transform.rotation = Quaternion.Euler(30, 40, 0);
    }
}
