/*
 * One wave's data: its total length in seconds, its ordered batches, and the indices of
 * WaveController.spawners it may use.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "WaveSO", menuName = "MySO/WaveSO")]
public class WaveSO : ScriptableObject
{
    public string waveName;
    public float waveLength;
    public List<Batch> waveBatches;

    public List<int> availableSpawners;

}
