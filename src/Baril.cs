using UnityEngine;

/// <summary>
/// Pickup worth 10 ammunition that frees a slot in BarilSpawner.
/// </summary>
public class Baril : MonoBehaviour
{
    public AudioSource canNoise;
    private PlayerStats playerStats;

    private void Start()
    {
        // Needs a scene object named exactly "Player" with PlayerStats.
        playerStats = GameObject.Find("Player").GetComponent<PlayerStats>();
    }
    public void OnTriggerEnter(Collider other)
    {
        // check if we are touching the player
        if (other.gameObject.tag == "Player")
        {
            // add 10 munitions to the player
            Debug.Log("Getting 10 munitions from 1 baril");
            playerStats.SetMunitions(playerStats.GetMunitions() + 10);
            // Keeps the spawner's count in step and restarts its spawn delay.
            BarilSpawner.nbBaril--;
            BarilSpawner.lastSpawn = Time.time;
            // destroy the barrel
            Destroy(this.gameObject);
            // Destroy takes effect at the end of the frame, so this line still runs.
            canNoise.PlayOneShot(canNoise.clip, 0.85f); // bruit de metal
        }
    }
}
