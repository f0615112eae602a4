using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The enemy's health. Holds no logic yet; Start and Update are empty stubs.
/// SpawningPointController writes both fields from the enemy type before instantiating.
/// </summary>
public class AlcoholicsHealth : MonoBehaviour
{
    public int maxHealth;

    public List<AudioSource> damageNoises;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
