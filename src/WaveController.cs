/*
 * Runs the whole game as coroutines. gameGeneration plays each WaveSO in order. Before a wave it
 * may blend post-processing volumes and it shows the wave number. It then waits for waveGeneration
 * to spawn that wave's batches, plays that wave's closing sound and pauses 10 s. After the last
 * wave it pauses 5 s, records victory and the score in PlayerPrefs, and loads "End". Awake clears
 * both blind flags before starting.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro; 
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.SceneManagement;

public class WaveController : MonoBehaviour
{
    /// <summary>
    /// Saved as "currentScore" when all waves are won.
    /// </summary>
    public static int currentScore;

    public List<WaveSO> waves;

    public List<AudioSource> audios;

    public List<SpawningPointController> spawners;

    /// <summary>
    /// Set and cleared by PlayerScript with AlcoholicController._blind. Awake clears both, as a
    /// new map starts with the player outside the bar.
    /// </summary>
    public static bool _blind;



    private int numberOfSpawner;

    [SerializeField]
    private TextMeshProUGUI waveText;

    public List<PostProcessVolume> postList;

    private void Awake()
    {
        AlcoholicController._blind = false;
        _blind = false;
        // Started once from Awake, so the wave sequence begins when the scene loads.
        StartCoroutine(gameGeneration());
    }
    

    /// <summary>
    /// Moves the weight linearly from its start value to goal over time seconds, one step per
    /// frame. Example: from 0 to 1 over 5 s gives 0.5 at 2.5 s. The final line sets goal exactly,
    /// and also when time is 0 or less.
    /// </summary>
    public IEnumerator postProcessingRoutine(float goal,PostProcessVolume post, float time){
        float weightInit = post.weight;
        for (float timer = 0; timer < time; timer += Time.deltaTime)
        {
            post.weight = weightInit + (goal - weightInit) * (timer / time);
            yield return null;
        }
        post.weight = goal;
    }

    private IEnumerator waveGeneration(WaveSO currentWave)
    {
        for (int i = 0; i < currentWave.waveBatches.Count; i++)
        {

            numberOfSpawner = currentWave.availableSpawners.Count;

            // Each batch gets an equal share of the wave. Example: waveLength 60 with 3 batches
            // gives 20 s per batch.
            float batchDuration = (currentWave.waveLength)/ (currentWave.waveBatches.Count);
            Batch currentBatch = currentWave.waveBatches[i];
            // Spreads a batch's spawns evenly. Example: groups of 4 and 6 give 10 enemies, so 20 s
            // / 10 = 2 s apart. An empty batch gives an infinite interval but spawns nothing.
            float spawningTime = batchDuration / enemiesPerBatch(currentBatch);
            
            for (int j = 0; j < currentBatch.batchAlcoholics.Count; j++)
            {
                // Choose a random spawner between the one available
                int spawnerNb = currentWave.availableSpawners[UnityEngine.Random.Range(0, numberOfSpawner)];
                for (int k = 0; k < currentBatch.batchAlcoholics[j].count; k++)
                {
                    // While blind, the loop moves on without waiting, so those enemies are skipped
                    // rather than put off.
                    if (!_blind)
                    {
                        spawners[spawnerNb].InstantiateAlcoholic(currentBatch.batchAlcoholics[j].type);
                        yield return new WaitForSeconds(spawningTime);
                    }


                }
            }
        }
    }

    private int enemiesPerBatch(Batch currentBatch)
    {
        int count = 0;
        for (int i = 0; i < currentBatch.batchAlcoholics.Count; i++)
        {
            count += currentBatch.batchAlcoholics[i].count;
        }
        return count;
    }

    /// <summary>
    /// Gets the zero-based wave index, so 3 is the fourth wave and 5 the sixth. postList needs at
    /// least three volumes. Volume 0 fades out while 1 fades in, and later 1 fades out while 2
    /// fades in, each over 5 s.
    /// </summary>
    public void postProcess(int waveNumber){
        float temps=5f;
        if(waveNumber==3){
            //post process de la wave 3
            StartCoroutine(postProcessingRoutine(0f,postList[0],temps));
            StartCoroutine(postProcessingRoutine(1f, postList[1],temps));
        }
        if(waveNumber==5){
            //post process de la wave 5
            StartCoroutine( postProcessingRoutine(0f,postList[1],temps));
            StartCoroutine(postProcessingRoutine(1f,postList[2],temps));
            
        }
    }

    private IEnumerator gameGeneration()
    {
        
        for (int i = 0; i < waves.Count; i++)
        
        {
            postProcess(i);
            // Example: index 0 shows "01:00" and index 8 shows "09:00".
            waveText.SetText(("0"+ (i+1) + ":00"));
            // Yielding on the nested coroutine makes this loop wait until every spawn of the wave
            // is done.
            yield return StartCoroutine(waveGeneration(waves[i]));
            // Indexed by wave, so audios needs at least as many entries as waves.
            audios[i].PlayOneShot(audios[i].clip, 1f); // Fin de Vague

            yield return new WaitForSeconds(10f);
        }
        yield return new WaitForSeconds(5f); //  une fin de vague ne se confond pas avec un boss
        // "victorious" is set only here, so it is written only when every wave has finished.
        PlayerPrefs.SetInt("victorious", 1);
        PlayerPrefs.SetInt("currentScore", currentScore);
        SceneManager.LoadScene("End");
    }
}
