/*
 * Holds one enemy type's name, speed, health, description and prefab. SpawningPointController
 * copies the speed and health onto a_Prefab before spawning it.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "AlcoholicSO", menuName = "MySO/AlcoholicSO")]
public class AlcoholicSO : ScriptableObject
{
    public string alcoholicName;
    // Different parameters of the alcoholic
    public float speed;

    public int health;

    [TextArea] public string description;

    public GameObject a_Prefab;
    private AlcoholicController controller;
}
