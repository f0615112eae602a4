using System;
using UnityEngine;

/// <summary>
/// Drops a barrel at a random spot every barilRate seconds, keeping at most 3 alive.
/// </summary>
public class BarilSpawner : MonoBehaviour
{
    [SerializeField] private Baril baril;
    private float barilRate = 5f;
    public static float lastSpawn;
    public int min_x = -16;

    public int max_x = 18;

    public int min_z = -18;

    public int max_z = 18;
    /// <summary>
    /// Static count shared with Baril, which decrements it on pickup. Start clears it, as a new
    /// map holds no baril.
    /// </summary>
    public static int nbBaril;

    public AudioSource _canNoise;

    private void Start()
    {
        lastSpawn = Time.time;
        nbBaril = 0;
    }

    private void FixedUpdate()
    {
        if ((Time.time - lastSpawn) > barilRate && nbBaril<3)
        {
            
            {
                // Integer Range excludes its maximum, so x falls in -16..17 and z in -18..17.
                Vector3 position = new Vector3(UnityEngine.Random.Range(min_x,max_x), 17.31f, UnityEngine.Random.Range(min_z,max_z));
                baril.canNoise = _canNoise;
                Instantiate(baril, position,Quaternion.identity);
                nbBaril++;
                lastSpawn=Time.time;
            }
        }
    }

}
