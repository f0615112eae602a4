/*
 * Moves the player from input axes through a CharacterController. The raw axes are turned into a
 * diagonal world direction, and the body faces the way it moves. GetMoveFixed exposes the raw axes
 * for sprite animation.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public float speed = 5f;
    private Vector3 move;
    private CharacterController _characterController;
    private PlayerStats playerStats;



    // Start is called before the first frame update
    void Start()
    {
        // Replaces any inspector value with 5.
        speed = 5f;
        playerStats = GetComponent<PlayerStats>();
    }
    private void Awake()
    {
        _characterController = GetComponent<CharacterController>();
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        move = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));

        // Rotates input by 45° and scales it by √2. Example: pressing right (1,0) gives world
        // (1,0,-1), and up (0,1) gives (1,0,1).
        Vector3 move_world_direction = new Vector3(move.x + move.z, 0, -move.x + move.z);
        if (move_world_direction.magnitude > 1)
        {
            move_world_direction.Normalize();
        }
        // Normalized again here, so any nonzero input, however small, moves at full speed.
        _characterController.Move(move_world_direction.normalized * Time.deltaTime * speed);

        if (move_world_direction != Vector3.zero)
        {
            // Skipped when idle, so the player keeps the last facing.
            transform.forward = move_world_direction;
        }
    }

    public void AddScore(int pointsToAdd)
    {
        playerStats.SetScore(playerStats.GetScore() + pointsToAdd);
    }
    public Vector3 GetMoveFixed()
    {
        return move;
    }
}
