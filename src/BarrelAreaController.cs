/*
 * Refills the player's munitions to 100 when the Player-tagged object enters the trigger holding
 * fewer than 100.
 */
using UnityEngine;

public class BarrelAreaController : MonoBehaviour
{
    private PlayerStats playerStats;
    private void Start()
    {
        // Relies on a scene object named exactly "Player" that carries PlayerStats.
        playerStats = GameObject.Find("Player").GetComponent<PlayerStats>();
    }
    public void OnTriggerEnter(Collider other)
    {
        Debug.Log(other.gameObject.tag);
        // check if we are touching the player
        if (other.gameObject.tag == "Player" && playerStats.GetMunitions()<100)
        {
            Debug.Log("Recharging munitions");
            playerStats.SetMunitions(100);
        }
    }
}
