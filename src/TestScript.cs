using UnityEngine;

public class TestScript : MonoBehaviour
{
    // Start is called before the first frame update
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }

    /// <summary>
    /// Only called when a particle system sends collision messages to this object.
    /// </summary>
    private void OnParticleCollision(GameObject other)
    {
        Debug.Log("hi");
    }
}
