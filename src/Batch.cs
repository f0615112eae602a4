/*
 * Serializable wave batch pairing each AlcoholicSO type with an enemy count.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Batch
{
    public List<TypeEnemyCount> batchAlcoholics;

    [System.Serializable]
    public class TypeEnemyCount {
        public AlcoholicSO type;
        public int count;
    }
}
