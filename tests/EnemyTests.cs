/*
 * Drives the enemy, spawner and wave scripts of MapScene through the GameTest helpers, checking
 * after whole frames or spans of seconds. Each test reads back the navigation agent, the enemy's
 * facing, enemy counts, printed output or PlayerPrefs, and sets the static _blind switches by hand
 * to pause chasing, spawning or waves.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Rendering.PostProcessing;
using Xunit;

/// <summary>
/// Jobs 10 to 12: the enemy, the spawners and the waves.
/// </summary>
public class EnemyTests : GameTest
{
    /// <summary>
    /// Must match the player's start: the blind check expects the agent's unchanged destination to
    /// equal it.
    /// </summary>
    private static readonly Vector3 Ground = new Vector3(0f, 17.31f, 0f);

    /// <summary>
    /// Pairs the animator's direction integer with the sprite's horizontal flip, so one assertion
    /// checks a bearing.
    /// </summary>
    private static (int direction, bool flip) Facing(AlcoholicController enemy)
    {
        return (enemy.GetComponentInChildren<Animator>().GetInteger("direction"), enemy.GetComponentInChildren<SpriteRenderer>().flipX);
    }

    [Fact]
    public void EnemyChasesThePlayerFacingItAndStopsRetargetingWhileBlind()
    {
        Load("MapScene");
        Transform player = Find<PlayerScript>().transform;
        // Five units along +x from the player; after the helper's frame the agent targets the
        // player and the enemy faces bearing 4, flipped.
        AlcoholicController enemy = Enemy(0, Ground + new Vector3(5f, 0f, 0f));
        NavMeshAgent agent = enemy.GetComponent<NavMeshAgent>();
        Assert.InRange(agent.speed, 2.7f, 3.3f);
        Assert.Equal(player.position, agent.destination);
        Assert.Equal((4, true), Facing(enemy));

        enemy.transform.position = Ground - new Vector3(5f, 0f, 0f);
        Frames(1);
        Assert.Equal((2, false), Facing(enemy));

        // With chasing blind, moving the player three units leaves the destination at the old
        // position.
        AlcoholicController._blind = true;
        player.position += new Vector3(0f, 0f, 3f);
        Frames(1);
        Assert.Equal(Ground, agent.destination);

        enemy.Die();
        Frames(1);
        Assert.DoesNotContain(enemy, Object.FindObjectsOfType<AlcoholicController>());
    }

    [Fact]
    public void DiagonalsWinTheirBearingsAndTypesKeepTheirSpeeds()
    {
        Load("MapScene");
        AlcoholicController enemy = Enemy(1, Ground);
        Assert.InRange(enemy.GetComponent<NavMeshAgent>().speed, 4.5f, 5.5f);
        (Vector3 fromPlayer, int direction, bool flip)[] cases =
        {
            (new Vector3(-1f, 0f, -1f), 1, false), (new Vector3(1f, 0f, 1f), 5, true),
            (new Vector3(-1f, 0f, 1f), 3, false), (new Vector3(0f, 0f, 1f), 4, false), (new Vector3(0f, 0f, -1f), 2, true)
        };
        // Each offset is scaled to three units, e.g. (-1,0,-1) puts the enemy at Ground +
        // (-3,0,-3), which must give bearing 1 unflipped; one frame updates the facing.
        foreach (var (fromPlayer, direction, flip) in cases)
        {
            enemy.transform.position = Ground + fromPlayer * 3f;
            Frames(1);
            Assert.Equal((direction, flip), Facing(enemy));
        }
    }

    [Fact]
    public void SpawnersTakeTurnsWithRandomTypesAndPauseWhileBlind()
    {
        Load("MapScene");
        // Keeps the waves out: their first enemy is gone, the rest are dropped.
        WaveController._blind = true;
        Object.Destroy(Find<AlcoholicController>().gameObject);
        SpawnersController spawners = Find<SpawnersController>();
        // No enemy at 5.9 seconds, two by 9.1 seconds in all.
        Seconds(5.9f);
        Assert.Equal(0, Count<AlcoholicController>());
        Seconds(3.2f);
        AlcoholicController[] enemies = Object.FindObjectsOfType<AlcoholicController>();
        Assert.Equal(2, enemies.Length);
        for (int i = 0; i < 2; i++)
        {
            SpawningPointController point = spawners.spawningPoints[i];
            // Matches each enemy to its type by speed, so the scene's types need distinct speeds;
            // enemies[i] is paired with spawning point i in the order FindObjectsOfType returns
            // them.
            AlcoholicSO type = spawners.temp.Single(t => t.speed == enemies[i].BaseSpeed);
            AlcoholicsHealth health = enemies[i].GetComponent<AlcoholicsHealth>();
            Assert.Equal(type.health, health.maxHealth);
            Assert.Same(point._damageNoises, health.damageNoises);
            Assert.Equal(point.transform.position, enemies[i].transform.position);
        }

        AlcoholicController._blind = true;
        Seconds(4f);
        Assert.Equal(2, Count<AlcoholicController>());
    }

    [Fact]
    public void WavesRunWithTheirTextsSoundsAndCrossfadesToVictory()
    {
        Load("MapScene");
        TMPro.TextMeshProUGUI waveText = GameObject.Find("WaveText").GetComponent<TMPro.TextMeshProUGUI>();
        // Taken before the run so the weights can still be read after the End scene loads.
        List<PostProcessVolume> volumes = Find<WaveController>().postList;
        Assert.Equal("01:00", waveText.text);
        Seconds(2.3f);
        Assert.Equal(4, Count<AlcoholicController>());
        Assert.Contains("Waves plays EndOfWave1", Output);
        Seconds(10.2f);
        Assert.Equal("02:00", waveText.text);

        // The crossfade is sampled at 30.5, 42.5 and 54.5 seconds from the load.
        float[] Weights() => volumes.Select(v => v.weight).ToArray();
        Seconds(18f);
        Assert.Equal(new[] { 1f, 0f, 0f }, Weights());
        Seconds(12f);
        Assert.Equal(new[] { 0f, 1f, 0f }, Weights());
        Seconds(12f);
        Assert.Equal(new[] { 0f, 1f, 0f }, Weights());
        Find<PlayerController>().AddScore(3);
        // Stops as soon as End is active; 5000 frames caps the wait so a stall fails the next
        // assertion rather than hanging.
        for (int i = 0; i < 5000 && Scene != "End"; i++)
        {
            Frames(1);
        }
        Assert.Equal("End", Scene);
        Assert.Equal(new[] { 0f, 0f, 1f }, Weights());
        Assert.Contains("Waves plays EndOfWave6", Output);
        Assert.Equal(1, PlayerPrefs.GetInt("victorious"));
        Assert.Equal(3, PlayerPrefs.GetInt("currentScore"));
    }

    [Fact]
    public void BatchEnemiesAreSpreadOverTheWaveAndSkippedWhileBlind()
    {
        Load("MapScene");
        Assert.Equal(1, Count<AlcoholicController>());
        Seconds(0.55f);
        Assert.Equal(2, Count<AlcoholicController>());

        // Blinding the waves after the second enemy keeps further batch enemies out, yet
        // EndOfWave1 still plays.
        WaveController._blind = true;
        Seconds(0.6f);
        Assert.Equal(2, Count<AlcoholicController>());
        Assert.Contains("Waves plays EndOfWave1", Output);
    }
}
