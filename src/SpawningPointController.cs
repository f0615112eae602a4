/*
 * Spawns an enemy type at spawnPoint. It first writes the type's speed, health and this point's
 * damage sounds onto the prefab's own components, so the new copy starts with those values.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpawningPointController : MonoBehaviour
{
    public Transform spawnPoint;
    private AlcoholicController controller;
    private AlcoholicsHealth health;
    public List<AudioSource> _damageNoises;


    public void InstantiateAlcoholic(AlcoholicSO type)
    {
        // Set the parameters of the inspector to the script for the prefab
        controller = type.a_Prefab.GetComponent<AlcoholicController>();
        // This changes the shared prefab, and the new values stay on it until the next call
        // overwrites them.
        controller.BaseSpeed = type.speed;
        health = type.a_Prefab.GetComponent<AlcoholicsHealth>();
        health.maxHealth = type.health;
        // Hands over this point's list itself, so every enemy it spawns shares one list.
        health.damageNoises = _damageNoises;
        Instantiate(type.a_Prefab, spawnPoint.transform.position, Quaternion.identity);
    }
}
