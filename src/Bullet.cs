using UnityEngine;

public class Bullet : MonoBehaviour
{
    private Rigidbody _rigidbody;

    public float speed = 1000f;
    // Start is called before the first frame update
    void Start()
    {
        _rigidbody = GetComponent<Rigidbody>();
        // Lifetime is capped at 2 seconds even if nothing is hit.
        Destroy(this.gameObject, 2f);
    }

    // Update is called once per frame
    void Update()
    {
        // Pushes every frame on top of the velocity PlayerShooting gives at spawn.
        _rigidbody.AddForce(transform.forward * speed * Time.deltaTime);
    }

    /// <summary>
    /// Any collision removes the bullet. An enemy hit is killed outright through Die.
    /// </summary>
    private void OnCollisionEnter(Collision other)
    {
        AlcoholicController alcoholic = other.collider.GetComponent<AlcoholicController>();

        //Check if hit is not null
        if (alcoholic != null)
        {
            alcoholic.Die();
        }

        Destroy(this.gameObject); // Destroy the bullet
    }
}
