/*
 * Drives one chasing enemy. Start gives it a speed within 10% of BaseSpeed and finds the player.
 * Each frame Update aims the NavMeshAgent at the player, picks which of eight compass directions
 * best matches the way to the player, and turns that into an animator "direction" value and a
 * sprite flip. All of this pauses while the shared static _blind flag is set. Touching a
 * Player-tagged object costs that player one life.
 */
using UnityEngine;

using UnityEngine.AI;

public class AlcoholicController : MonoBehaviour
{
	/// <summary>
	/// The four axis vectors have length 1 and the four diagonals have length √2. They are compared
	/// against a normalized vector. Example: a player due north-east gives (0.707, 0, 0.707), which
	/// is 0.414 from (1,0,1) and 0.765 from (1,0,0), so the diagonal wins.
	/// </summary>
	private Vector3[] directions = new Vector3[8]
	{
		new Vector3(1f, 0f, 0f),
		new Vector3(0f, 0f, 1f),
		new Vector3(-1f, 0f, 0f),
		new Vector3(0f, 0f, -1f),
		new Vector3(1f, 0f, 1f),
		new Vector3(-1f, 0f, 1f),
		new Vector3(1f, 0f, -1f),
		new Vector3(-1f, 0f, -1f)
	};

	private Rigidbody _rigidbody;

	private float _speed;

	private PlayerScript _player;

	public float BaseSpeed;
    /// <summary>
    /// Static, so one flag serves every enemy. PlayerScript sets it on entering the bar, and while
    /// it is true Update returns at once, so each agent keeps its last destination.
    /// </summary>
    public static bool _blind=false;

    private NavMeshAgent navMeshScript;

    private SpriteRenderer spriteRenderer;

    private Animator Al_animator;
	
	private void Start()
	{
        navMeshScript = GetComponent<NavMeshAgent>();
        _rigidbody = GetComponent<Rigidbody>();
		// Example: with BaseSpeed 4, each enemy gets a speed between 3.6 and 4.4, so a group
		// spreads out instead of moving in step.
		_speed = BaseSpeed * (1f + Random.Range(-0.1f, 0.1f));
		navMeshScript.speed = _speed;
		// If no PlayerScript exists this stays null, and the guard in Update keeps the enemy idle.
		_player = FindObjectOfType<PlayerScript>();
        spriteRenderer = GetComponentInChildren<SpriteRenderer>();
        Al_animator = GetComponentInChildren<Animator>();
    }

	private void Update()
	{
		if (_player != null && (!_blind))
		{
            // Sets the world rotation every frame, so the sprite keeps a fixed angle however the
            // body turns.
            spriteRenderer.transform.rotation=Quaternion.Euler( 30,40,0);
            Vector3 toPlayer = (_player.transform.position - transform.position).normalized;
            Vector3 closestDirection = directions[0];
            // Seeded with the first entry. The strict < below keeps the earlier entry on a tie.
            float minDistance = Vector3.Distance(toPlayer, closestDirection);
            int animDirection;
            foreach (Vector3 direction in directions)
            {
                float distance = Vector3.Distance(toPlayer, direction);
                if (distance < minDistance)
                {
                    closestDirection = direction;
                    minDistance = distance;
                }
            }

            animDirection = 0;
            // The direction entries already hold only -1, 0 or 1, so the int casts below map
            // exactly. Example: player to the north-east gives x=1, z=1, animDirection 1.
            closestDirection.x = System.Math.Sign(closestDirection.x);
            // Right-facing sides clear flipX; the branches that don't assign it (directions 1 and 0)
            // leave it as the last frame set it.
            switch ((int)closestDirection.x)
            {
                case 1:
                    switch ((int)closestDirection.z)
                    {
                        case 0:
                            animDirection = 2;
                            spriteRenderer.flipX = false;
                            break;
                        case 1:
                            animDirection = 1;
                            break;
                        case -1:
                            animDirection = 3;
                            spriteRenderer.flipX = false;
                            break;
                    }
                    break;
                case -1:
                    switch ((int)closestDirection.z)
                    {
                        case 0:
                            animDirection = 4;
                            spriteRenderer.flipX = true;
                            break;
                        case 1:
                            animDirection = 3;
                            spriteRenderer.flipX = true;
                            break;
                        case -1:
                            animDirection = 5;
                            spriteRenderer.flipX = true;
                            break;
                    }
                    break;
                case 0:
                    switch ((int)closestDirection.z)
                    {
                        case 0:
                            animDirection = 0;
                            break;
                        case 1:
                            animDirection = 2;
                            spriteRenderer.flipX = true;
                            break;
                        case -1:
                            animDirection = 4;
                            spriteRenderer.flipX = false;
                            break;
                    }
                    break;
            }

            if (_blind)
            {
                animDirection = 0;
                Debug.Log("Alcoholic is blind");
            }

            // Writes the parameter only when it changes.
            if (Al_animator.GetInteger("direction") != animDirection)
            {
                Al_animator.SetInteger("direction", animDirection);
            }
            // Reassigned every frame so the path follows the moving player.
            navMeshScript.destination = _player.transform.position;
        }
	}

	public void Die()
	{
		Destroy(gameObject);
	}

	private void OnCollisionEnter(Collision collision)
	{
		if (collision.gameObject.CompareTag("Player"))
		{
			// Assumes every Player-tagged object carries PlayerLives. The enemy survives the hit,
			// and each new contact costs another life.
			collision.gameObject.GetComponent<PlayerLives>().DecreaseLife();
		}
    }
}
