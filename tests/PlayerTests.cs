/*
 * Each test loads MapScene, drives the player by setting input axes, pressing buttons, calling
 * methods or sending collision messages directly, then advances the game by frames or seconds and
 * checks transforms, animator parameters, sprites, HUD text and stats. Much of the checked state
 * lives in statics such as Home.playerSprite, Stats, WaveController.currentScore and PlayerPrefs,
 * so the order of setup matters: the character choice is set before Load, ammo changes after it.
 * Expected motion is computed from Engine.FixedStep, so the assertions expect one frame to advance
 * one fixed step.
 */
using System.Linq;
using EZCameraShake;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Jobs 2 to 9: the chosen character, movement, sprite direction, shooting, camera shake,
/// bullets, the HUD and lives.
/// </summary>
public class PlayerTests : GameTest
{
    /// <summary>
    /// This is the world direction the horizontal axis moves the player in: (1, 0, -1) normalized
    /// is about (0.707, 0, -0.707), so screen-right runs diagonally between world +x and -z.
    /// </summary>
    private static readonly Vector3 RightInWorld = new Vector3(1f, 0f, -1f).normalized;

    [Fact]
    public void OnlyTheChosenCharacterIsActive()
    {
        // Index 2 picks the third character. GameObject.Find skips inactive objects, which is why
        // the two unchosen characters come back null.
        Home.playerSprite = 2;
        Load("MapScene");
        Assert.NotNull(GameObject.Find("Character3"));
        Assert.Null(GameObject.Find("Character1"));
        Assert.Null(GameObject.Find("Character2"));
    }

    [Fact]
    public void AxesMoveThePlayerTurnedIntoTheWorldAndItFacesTheMove()
    {
        Load("MapScene");
        PlayerController player = Find<PlayerController>();
        Vector3 start = player.transform.position;
        Input.SetAxis("Horizontal", 1f);
        Frames(1);
        // The raw axis stays (1, 0, 0), while the position moves along the turned direction by 5 ×
        // FixedStep in one frame.
        Assert.Equal(new Vector3(1f, 0f, 0f), player.GetMoveFixed());
        Assert.Equal(start + RightInWorld * (Engine.FixedStep * 5f), player.transform.position);
        Assert.Equal(RightInWorld, player.transform.forward);

        // A slight tilt moves at full speed; idle keeps the facing.
        start = player.transform.position;
        Input.SetAxis("Horizontal", 0.1f);
        Frames(1);
        // Distance is compared to 4 decimal places. A 0.1 tilt giving the full 5 × FixedStep step
        // shows the move direction is normalized rather than scaled by the axis.
        Assert.Equal(Engine.FixedStep * 5f, Vector3.Distance(start, player.transform.position), 4);
        Input.SetAxis("Horizontal", 0f);
        Frames(1);
        Assert.Equal(RightInWorld, player.transform.forward);
    }

    [Fact]
    public void SpriteDirectionAndFlipFollowTheInputSigns()
    {
        Load("MapScene");
        Animator animator = GameObject.Find("Character2").GetComponent<Animator>();
        SpriteRenderer sprite = animator.GetComponent<SpriteRenderer>();
        (float h, float v, int direction, bool flip)[] cases =
        {
            (-1f, 0f, 3, true), (1f, 1f, 2, false), (0.5f, -1f, 4, false), (0f, -1f, 5, false), (0f, 1f, 1, true), (0f, 0f, 0, true)
        };
        // Each case sets both axes, runs one frame, and checks the Direction integer and flipX.
        // The (0.5, -1) and (0, -1) cases give different directions, so a small non-zero
        // horizontal still counts, and zero input gives direction 0.
        foreach (var (h, v, direction, flip) in cases)
        {
            Input.SetAxis("Horizontal", h);
            Input.SetAxis("Vertical", v);
            Frames(1);
            Assert.Equal(direction, animator.GetInteger("Direction"));
            Assert.Equal(flip, sprite.flipX);
        }
    }

    [Fact]
    public void SingleShotAndShotgunSpreadSpendRoundsAndShake()
    {
        Load("MapScene");
        Transform camera = Find<CameraShaker>().transform;
        Vector3 rest = camera.position;
        Input.Press("Fire1");
        Frames(1);
        // Ammo starts at 100, so one single shot leaves 99, and the bullet flies at speed 10 along
        // the player's facing.
        Assert.Equal(99, Stats.GetMunitions());
        Assert.Equal(Find<PlayerController>().transform.forward * 10f, Find<Bullet>().GetComponent<Rigidbody>().velocity);
        Assert.NotEqual(rest, camera.position);

        // Toggling shotgun mode must also switch the HUD sprite and the panel's SG_ON flag in the
        // same frame.
        Input.Press("ShotgunJoystick");
        Frames(1);
        Assert.True(Stats.GetShotgunMode());
        Assert.Equal("ShotgunOn", Find<ShotgunModeUI>().GetComponent<Image>().sprite.name);
        Assert.True(GameObject.Find("ShotgunPanel").GetComponent<Animator>().GetBool("SG_ON"));
        Input.Press("space");
        Frames(1);
        // A shotgun blast spends four rounds: 99 - 4 = 95.
        Assert.Equal(95, Stats.GetMunitions());
        Vector3 forward = Find<PlayerController>().transform.forward;
        // Skip(1) leaves out the earlier single-shot bullet, which is expected first in the
        // returned order. Each remaining velocity becomes a yaw in whole degrees from +z via
        // Atan2(x, z).
        float[] angles = Object.FindObjectsOfType<Bullet>().Skip(1)
            .Select(b => b.GetComponent<Rigidbody>().velocity)
            .Select(v => (float)System.Math.Round(System.Math.Atan2(v.x, v.z) * 180 / System.Math.PI))
            .ToArray();
        Assert.Equal(new[] { -10f, -5f, 0f, 5f }, angles);
    }

    [Fact]
    public void NoShotWithoutAmmoAndNoSpreadUnderFourRounds()
    {
        Load("MapScene");
        Stats.SetMunitions(0);
        Input.Press("Fire1");
        Frames(1);
        Assert.Equal(0, Count<Bullet>());

        // Three rounds are fewer than a blast needs, so with shotgun mode on the press neither
        // fires nor falls back to a single shot.
        Stats.SetMunitions(3);
        Stats.SetShotgunMode(true);
        Input.Press("Fire1");
        Frames(1);
        Assert.Equal(3, Stats.GetMunitions());
        Assert.Equal(0, Count<Bullet>());
    }

    [Fact]
    public void CameraShakeFadesInAndOutAboutTheRestPosition()
    {
        Load("MapScene");
        CameraShaker shaker = CameraShaker.Instance;
        Vector3 rest = shaker.transform.position;
        // So smooth a shake barely changes its direction: the offset follows the fade alone.
        shaker.ShakeOnce(2f, 0.01f, 0.1f, 0.2f);
        float[] offsets = Enumerable.Range(0, 17).Select(_ =>
        {
            Frames(1);
            return Vector3.Distance(rest, shaker.transform.position);
        }).ToArray();
        // The ratios trace the fade at 0.02 s per frame. Index 0 (0.02 s) is a fifth of the
        // fade-in, index 4 (0.1 s) is full strength, and index 9 is 0.1 s into the fade-out, so
        // half. Index 16 (0.34 s) is past the 0.3 s total, so the camera is exactly at rest.
        Assert.True(offsets[4] > 0.01f);
        Assert.Equal(0.2f, offsets[0] / offsets[4], 2);
        Assert.Equal(0.5f, offsets[9] / offsets[4], 2);
        Assert.Equal(0f, offsets[16]);
    }

    [Fact]
    public void BulletIsPushedAlongItsForwardAndKillsTheEnemyItHits()
    {
        Load("MapScene");
        AlcoholicController enemy = Enemy(0, new Vector3(5f, 17.31f, 5f));
        Find<PlayerShooting>().Shoot();
        Bullet bullet = Find<Bullet>();
        Rigidbody body = bullet.GetComponent<Rigidbody>();
        Vector3 before = body.velocity;
        Frames(1);
        // Within 1e-3, the velocity gains forward × 1000 × FixedStep² in one frame.
        Assert.True(Vector3.Distance(body.velocity, before + bullet.transform.forward * (1000f * Engine.FixedStep * Engine.FixedStep)) < 1e-3f);

        // The hit is delivered by message rather than by physics. Both the bullet and the enemy
        // must be gone after the next frame.
        bullet.SendMessage("OnCollisionEnter", new Collision(enemy.GetComponent<Collider>()));
        Frames(1);
        Assert.Equal(0, Count<Bullet>());
        Assert.DoesNotContain(enemy, Object.FindObjectsOfType<AlcoholicController>());
    }

    [Fact]
    public void BulletGoesAfterTwoSecondsOrOnAnyCollision()
    {
        Load("MapScene");
        Find<PlayerShooting>().Shoot();
        // Waiting 1.9 s and then another 0.2 s brackets the two-second lifetime.
        Seconds(1.9f);
        Assert.Equal(1, Count<Bullet>());
        Seconds(0.2f);
        Assert.Equal(0, Count<Bullet>());

        Find<PlayerShooting>().Shoot();
        // Bar is not an enemy, yet touching its collider still removes the bullet.
        Find<Bullet>().SendMessage("OnCollisionEnter", new Collision(GameObject.Find("Bar").AddComponent<Collider>()));
        Frames(1);
        Assert.Equal(0, Count<Bullet>());
    }

    [Fact]
    public void StatsShowOnTheHudAndFeedTheWaveScore()
    {
        Load("MapScene");
        Assert.True(GameObject.Find("Life").GetComponent<Animator>().GetBool("LIFE_HIT"));
        Assert.Equal("100", GameObject.Find("MunitionText").GetComponent<TMPro.TextMeshProUGUI>().text);
        GameObject scoreText = GameObject.Find("ScoreText");
        // Clearing the trigger first makes the SCORE_UP check prove that AddScore set it.
        scoreText.GetComponent<Animator>().ResetTrigger("SCORE_UP");
        Find<PlayerController>().AddScore(5);
        Assert.Equal("5", scoreText.GetComponent<TMPro.TextMeshProUGUI>().text);
        Assert.True(scoreText.GetComponent<Animator>().GetBool("SCORE_UP"));
        Assert.Equal(5, WaveController.currentScore);
    }

    [Fact]
    public void AnEnemyTouchCostsALifeAndSendsThePlayerBack()
    {
        Load("MapScene");
        PlayerLives lives = Find<PlayerLives>();
        Vector3 start = lives.transform.position;
        Input.SetAxis("Vertical", 1f);
        // Five frames of moving up take the player off its start, so the later position check
        // proves a reset.
        Frames(5);
        AlcoholicController enemy = Enemy(0, start);
        enemy.SendMessage("OnCollisionEnter", new Collision(PlayerCollider));
        // Lives drop from 3 to 2 and only the third heart hides, all within the message call.
        Assert.Equal(2, lives.lives);
        Assert.False(lives.heart3.activeSelf);
        Assert.True(lives.heart2.activeSelf);
        Assert.Equal(start, lives.transform.position);
        Assert.Contains("Player plays Cry", Output);
    }

    [Fact]
    public void TheLastLifeSavesTheScoreAndLoadsEndButOtherTouchesCostNothing()
    {
        Load("MapScene");
        AlcoholicController enemy = Enemy(0, Vector3.zero);
        AlcoholicController other = Enemy(1, Vector3.zero);
        // A collision between two enemies must not cost a life.
        enemy.SendMessage("OnCollisionEnter", new Collision(other.GetComponent<Collider>()));
        Assert.Equal(3, Find<PlayerLives>().lives);

        Find<PlayerController>().AddScore(7);
        for (int i = 0; i < 3; i++)
        {
            enemy.SendMessage("OnCollisionEnter", new Collision(PlayerCollider));
        }
        Assert.False(Find<PlayerLives>().heart1.activeSelf);
        // The score of 7 is saved before the scene changes, and End loads only once a frame runs.
        Assert.Equal(7, PlayerPrefs.GetInt("currentScore"));
        Frames(1);
        Assert.Equal("End", Scene);
    }
}
