using UnityEngine;

/// <summary>
/// Has no behaviour. Lives are handled by PlayerLives.
/// </summary>
public class PlayerHeath : MonoBehaviour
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
