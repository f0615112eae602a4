/*
 * Sends trigger and particle messages by hand to the map's bar, barrels, ammo barils, refill zone
 * and a test script, then checks the static blind flags, printed lines, object counts and the
 * player's rounds. Timing is measured with Seconds, and removals are checked one frame later.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 13 to 16, 19 and 21: the bar, drink barrels, ammo barils, the refill zone, billboards and
/// the particle hit.
/// </summary>
public class MapTests : GameTest
{
    /// <summary>
    /// Each read adds a new collider on the lamp, one that isn't the player's.
    /// </summary>
    private static Collider NotThePlayer => GameObject.Find("Lamp").AddComponent<Collider>();

    [Fact]
    public void EnteringTheBarBlindsAndLeavingItClears()
    {
        Load("MapScene");
        BarController bar = Find<BarController>();
        bar.SendMessage("OnTriggerEnter", NotThePlayer);
        Assert.False(AlcoholicController._blind || WaveController._blind);
        bar.SendMessage("OnTriggerEnter", PlayerCollider);
        Assert.True(AlcoholicController._blind && WaveController._blind);
        bar.SendMessage("OnTriggerExit", PlayerCollider);
        Assert.False(AlcoholicController._blind || WaveController._blind);

        // A run that ends inside the bar doesn't leave the next one blind.
        bar.SendMessage("OnTriggerEnter", PlayerCollider);
        Load("MapScene");
        Assert.False(AlcoholicController._blind || WaveController._blind);
    }

    [Fact]
    public void StayingInTheBarPlaysAtMostOncePerRefreshRate()
    {
        Load("MapScene");
        BarController bar = Find<BarController>();
        // Two stays in one frame print once; at 0.9 s still once, at 1.1 s a second time.
        bar.SendMessage("OnTriggerStay", PlayerCollider);
        bar.SendMessage("OnTriggerStay", PlayerCollider);
        Seconds(0.9f);
        bar.SendMessage("OnTriggerStay", PlayerCollider);
        Assert.Single(Regex.Matches(Output, "Je joue au baby"));
        Seconds(0.2f);
        bar.SendMessage("OnTriggerStay", PlayerCollider);
        Assert.Equal(2, Regex.Matches(Output, "Je joue au baby").Count);
    }

    [Fact]
    public void TheFirstInteractionTouchingABarrelDrinksIt()
    {
        Load("MapScene");
        BarrelController barrel = Find<BarrelController>();
        // A collider other than the player's leaves the barrel in place.
        barrel.SendMessage("OnTriggerStay", NotThePlayer);
        Frames(1);
        Assert.Equal(1, Count<BarrelController>());
        barrel.SendMessage("OnTriggerStay", PlayerCollider);
        Assert.Contains("Je me sers de la kasteel", Output);
        Frames(1);
        Assert.Equal(0, Count<BarrelController>());

        // TouchBarrel takes the kind directly: 1 prints a different drink line.
        Find<PlayerScript>().TouchBarrel(1);
        Assert.Contains("Je me sers de la triple", Output);
    }

    [Fact]
    public void BarilsComeEveryFiveSecondsUpToThreeAndGiveTenRounds()
    {
        Load("MapScene");
        // None at 4.9 s, the first by 5.2 s, and by 25.2 s the count has stopped at three.
        Seconds(4.9f);
        Assert.Equal(0, Count<Baril>());
        Seconds(0.3f);
        Assert.Equal(1, BarilSpawner.nbBaril);
        Seconds(20f);
        Assert.Equal(3, Count<Baril>());

        // Picking one up raises the rounds to 110, plays a sound and lowers the static nbBaril to
        // 2; the object is gone a frame later.
        Find<Baril>().SendMessage("OnTriggerEnter", PlayerCollider);
        Assert.Equal(110, Stats.GetMunitions());
        Assert.Contains("BarilSpawner plays Can", Output);
        Assert.Equal(2, BarilSpawner.nbBaril);
        Frames(1);
        Assert.Equal(2, Count<Baril>());

        // A restarted map counts its own barils.
        Load("MapScene");
        Seconds(5.2f);
        Assert.Equal(1, Count<Baril>());
    }

    [Fact]
    public void RefillZoneGivesTheLowPlayerAHundredRoundsAndLeavesOthersAlone()
    {
        Load("MapScene");
        BarrelAreaController area = Find<BarrelAreaController>();
        // 30 rounds are raised to 100; 150 is left as is, and another collider changes nothing.
        Stats.SetMunitions(30);
        area.SendMessage("OnTriggerEnter", PlayerCollider);
        Assert.Equal(100, Stats.GetMunitions());

        Stats.SetMunitions(150);
        area.SendMessage("OnTriggerEnter", PlayerCollider);
        Assert.Equal(150, Stats.GetMunitions());
        Stats.SetMunitions(30);
        area.SendMessage("OnTriggerEnter", NotThePlayer);
        Assert.Equal(30, Stats.GetMunitions());
    }

    [Fact]
    public void BillboardsHoldTheirRotations()
    {
        Load("MapScene");
        foreach (string name in new[] { "Tree", "Lamp", "Sign" })
        {
            // After one frame each object is turned back to fixed angles, the sign's differing
            // from the other two.
            GameObject.Find(name).transform.rotation = Quaternion.identity;
        }
        Frames(1);
        Assert.Equal(Quaternion.Euler(30f, 40f, 0f), GameObject.Find("Tree").transform.rotation);
        Assert.Equal(Quaternion.Euler(30f, 40f, 0f), GameObject.Find("Lamp").transform.rotation);
        Assert.Equal(Quaternion.Euler(35f, 45f, 0f), GameObject.Find("Sign").transform.rotation);
    }

    [Fact]
    public void ParticleHitLogsHi()
    {
        // No scene is loaded, so the output must hold nothing but the script's line.
        new GameObject("Target").AddComponent<TestScript>().SendMessage("OnParticleCollision", new GameObject("Particles"));
        Assert.Equal("hi", Output.Trim());
    }
}
