/*
 * Spawns one enemy every refreshRate seconds while a player exists and enemies are not blinded.
 * Each enemy type is picked at random from temp, and the spawning points are used in turn.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SpawnersController : MonoBehaviour
{
    public List<SpawningPointController> spawningPoints;

    public float refreshRate;

    private int _listLength;

    private int _typeIndex;

    private PlayerScript _player;

    private float lastSpawn;

    private int nextSpawnPoint;

    public List<AlcoholicSO> temp;

    private void Start()
    {
        // Because lastSpawn starts at refreshRate, the first spawn waits until Time.time passes
        // twice that. Example: refreshRate 3 gives a first spawn just after 6 s.
        lastSpawn = refreshRate;
        _listLength = spawningPoints.Count;
        _player = FindObjectOfType<PlayerScript>();
    }

    private void FixedUpdate()
    {
        if (_player != null && !AlcoholicController._blind && ((Time.time - lastSpawn) > refreshRate))
        {
            {
                _typeIndex = UnityEngine.Random.Range(0, temp.Count);
                spawningPoints[nextSpawnPoint].InstantiateAlcoholic(temp[_typeIndex]);
                // Wraps to 0 after the last point, so the points are used round-robin.
                nextSpawnPoint = (nextSpawnPoint + 1) % spawningPoints.Count;
                lastSpawn = Time.time;
            }
        }
    }
}
