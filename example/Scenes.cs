/*
 * Builds the three scenes in code. Register gives each builder to SceneManager, which runs it at
 * the end of the frame in which LoadScene was called, after the previous scene's objects have been
 * cleared. Every new GameObject joins that scene. The builders create root objects, add the
 * scripts' components and fill their fields either directly or through Set, which writes by
 * reflection. Bullets, enemies and barrels are made as prefabs, held out of the frame loop until
 * instantiated, and art and sounds are blank objects that carry only a name.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using EZCameraShake;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.EventSystems;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The scenes "Home", "MapScene" and "End", built in code with the objects, components and
/// serialized fields that their scripts use. Missing art and sounds are blank placeholders.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Register must run before the first frame finishes a load. FinishLoad looks the name up in
    /// its dictionary, and a name with no builder makes that lookup throw. Registering a name again
    /// replaces its builder.
    /// </summary>
    public static void Register()
    {
        SceneManager.Register("Home", Home);
        SceneManager.Register("MapScene", MapScene);
        SceneManager.Register("End", End);
    }

    /// <summary>
    /// Sets a field, private [SerializeField] ones too, by name, as Unity's scene loader does.
    /// </summary>
    public static void Set(object target, string field, object value)
    {
        // GetField finds instance fields of any access declared on the runtime type. If the name
        // matches no field, it returns null and SetValue throws; a value of the wrong type also
        // makes SetValue throw.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }

    public static void Home()
    {
        // Each object here is a root of the new scene. The host finds the Home script afterwards
        // with FindObjectOfType, so only the first Home found would ever be used.
        Home home = new GameObject("Home").AddComponent<Home>();
        home.logo = new GameObject("Logo");
        home.scoreText = Text("BestScore");
        home.titleScoreText = Text("BestScoreTitle");
        home.play = new GameObject("Play");
        home.player1 = new GameObject("Player1");
        home.player2 = new GameObject("Player2");
        home.player3 = new GameObject("Player3");
        home.loading = new GameObject("Loading");
        new GameObject("EventSystem").AddComponent<EventSystem>();
    }

    public static void MapScene()
    {
        // The player starts at height 17.31, the same height the spawning points use below. Its
        // tag lets the scripts recognise it through CompareTag.
        GameObject player = new GameObject("Player") { tag = "Player" };
        player.transform.position = new Vector3(0f, 17.31f, 0f);
        player.AddComponent<CharacterController>();
        PlayerStats stats = player.AddComponent<PlayerStats>();
        Set(stats, "munitionText", Text("MunitionText"));
        TextMeshProUGUI scoreText = Text("ScoreText");
        scoreText.gameObject.AddComponent<Animator>();
        Set(stats, "scoreText", scoreText);
        GameObject life = new GameObject("Life");
        life.AddComponent<Animator>();
        Set(stats, "lifeObject", life);

        PlayerController controller = player.AddComponent<PlayerController>();
        PlayerShooting shooting = player.AddComponent<PlayerShooting>();
        // Child sets the local offset after parenting, so the shooting point stays one unit ahead
        // along the player's local Z. With the player unturned, it lies at (0, 17.31, 1) in the
        // world.
        shooting.shootingPoint = Child("ShootingPoint", player, new Vector3(0f, 0f, 1f)).transform;
        // The bullet is a prefab, so its scripts get no Awake or Update until Instantiate copies
        // it. The copy resets their awoken and started flags, so each copy begins afresh.
        // Components are shallow clones, so reference fields still point at the prefab's objects.
        GameObject bullet = Engine.Prefab("Bullet");
        bullet.AddComponent<Rigidbody>();
        bullet.AddComponent<Collider>();
        bullet.AddComponent<Bullet>();
        shooting.bulletPrefab = bullet;

        PlayerLives lives = player.AddComponent<PlayerLives>();
        lives.heart1 = new GameObject("Heart1");
        lives.heart2 = new GameObject("Heart2");
        lives.heart3 = new GameObject("Heart3");
        // These are three AudioSources on the player itself, each with its own blank clip, in the
        // order Cry1, Cry2, Cry3.
        lives.soundEffects = new List<AudioSource> { Sound(player, "Cry1"), Sound(player, "Cry2"), Sound(player, "Cry3") };

        PlayerScript script = player.AddComponent<PlayerScript>();
        Set(script, "playerController", controller);
        Set(script, "playerShooting", shooting);
        Set(script, "playerLives", lives);
        // Range(1, 3) yields 1, 2 and 3, so three child sprites, Character1 to Character3, are
        // made. The array holds their GameObjects.
        Set(script, "playerSprites", Enumerable.Range(1, 3).Select(i => Sprite("Character" + i, player)).ToArray());
        player.AddComponent<PlayerSpriteAnimation>();

        GameObject shotgunPanel = new GameObject("ShotgunPanel");
        shotgunPanel.AddComponent<Animator>();
        GameObject shotgunIcon = Child("ShotgunIcon", shotgunPanel, Vector3.zero);
        shotgunIcon.AddComponent<Image>();
        ShotgunModeUI shotgunUI = shotgunIcon.AddComponent<ShotgunModeUI>();
        shotgunUI.onSprite = new Sprite { name = "ShotgunOn" };
        shotgunUI.offSprite = new Sprite { name = "ShotgunOff" };

        GameObject camera = new GameObject("Main Camera");
        camera.transform.position = new Vector3(-20f, 40f, -20f);
        camera.AddComponent<CameraShaker>();

        // One prefab serves both enemy types. Its Sprite child stays out of the frame loop with
        // it, since InLoop follows the parent chain.
        GameObject enemy = Engine.Prefab("Alcoholic");
        enemy.AddComponent<AlcoholicController>();
        enemy.AddComponent<AlcoholicsHealth>();
        enemy.AddComponent<NavMeshAgent>();
        enemy.AddComponent<Rigidbody>();
        enemy.AddComponent<Collider>();
        Sprite("Sprite", enemy);
        // Beer has speed 3 and health 1, and Whisky has speed 5 and health 2. Both point at the
        // same prefab.
        AlcoholicSO beer = EnemyType("Beer", 3f, 1, enemy);
        AlcoholicSO whisky = EnemyType("Whisky", 5f, 2, enemy);

        List<SpawningPointController> points = new List<SpawningPointController>();
        for (int i = 0; i < 4; i++)
        {
            SpawningPointController point = new GameObject("SpawningPoint" + i).AddComponent<SpawningPointController>();
            // The four points sit on the corners of a 30 by 30 square. In x and z, i = 0 gives
            // (-15, -15), 1 gives (15, -15), 2 gives (-15, 15) and 3 gives (15, 15).
            point.transform.position = new Vector3(i % 2 == 0 ? -15f : 15f, 17.31f, i < 2 ? -15f : 15f);
            point.spawnPoint = point.transform;
            point._damageNoises = new List<AudioSource> { Sound(point.gameObject, "Hit") };
            points.Add(point);
        }
        SpawnersController spawners = new GameObject("Spawners").AddComponent<SpawnersController>();
        spawners.spawningPoints = points;
        spawners.refreshRate = 3f;
        spawners.temp = new List<AlcoholicSO> { beer, whisky };

        WaveController waves = new GameObject("Waves").AddComponent<WaveController>();
        // The spawners controller and the wave controller share one list of points, so index i
        // means the same point to both. Each wave's availableSpawners holds 0 to 3, matching these
        // four.
        waves.spawners = points;
        waves.waves = Enumerable.Range(1, 6).Select(i => Wave(i, beer, whisky)).ToList();
        // This adds one AudioSource per wave on the Waves object, in wave order, with clips
        // EndOfWave1 to EndOfWave6.
        waves.audios = waves.waves.Select(w => Sound(waves.gameObject, "EndOf" + w.waveName)).ToList();
        Set(waves, "waveText", Text("WaveText"));
        // The weight array gives three volumes: PostProcess0 at weight 1, and PostProcess1 and
        // PostProcess2 at 0. Select's index supplies the number.
        waves.postList = new[] { 1f, 0f, 0f }.Select((weight, i) => Volume("PostProcess" + i, weight)).ToList();

        new GameObject("Bar").AddComponent<BarController>().refreshRate = 1f;
        new GameObject("Barrel").AddComponent<BarrelController>().barrelType = 0;
        new GameObject("BarrelArea").AddComponent<BarrelAreaController>();
        GameObject baril = Engine.Prefab("Baril");
        baril.AddComponent<Collider>();
        BarilSpawner barilSpawner = new GameObject("BarilSpawner").AddComponent<BarilSpawner>();
        // Baril is added to the prefab, and the spawner gets that component rather than the
        // GameObject. When Instantiate is given a component, it returns the component at the same
        // index on the copy.
        Set(barilSpawner, "baril", baril.AddComponent<Baril>());
        barilSpawner._canNoise = Sound(barilSpawner.gameObject, "Can");

        new GameObject("Tree").AddComponent<SpriteScript>();
        new GameObject("Lamp").AddComponent<PositionScript>();
        new GameObject("Sign").AddComponent<SpriteIsometricRotation>();
    }

    public static void End()
    {
        // As with Home, the host finds this script with FindObjectOfType and calls its Menu.
        End end = new GameObject("End").AddComponent<End>();
        end.victoryText = Text("Victory");
        end.scoreText = Text("Score");
        end.titleScoreText = Text("ScoreTitle");
        end.lastBestScoreText = Text("LastBestScore");
        end.titleLastBestScoreText = Text("LastBestScoreTitle");
    }

    private static TextMeshProUGUI Text(string name)
    {
        // This makes a root object holding only the text component; no canvas is made.
        return new GameObject(name).AddComponent<TextMeshProUGUI>();
    }

    private static AudioSource Sound(GameObject owner, string clip)
    {
        // Each call adds a new AudioSource, so one owner can hold several, as the player and the
        // Waves object do. The clip is blank apart from its name.
        AudioSource source = owner.AddComponent<AudioSource>();
        source.clip = new AudioClip { name = clip };
        return source;
    }

    private static GameObject Child(string name, GameObject parent, Vector3 localPosition)
    {
        GameObject child = new GameObject(name);
        // SetParent keeps the world place, so localPosition must be set after it. If it were set
        // before, the child would keep that point as its world position instead.
        child.transform.SetParent(parent.transform);
        child.transform.localPosition = localPosition;
        return child;
    }

    /// <summary>
    /// A billboard sprite under its owner, with its Animator.
    /// </summary>
    private static GameObject Sprite(string name, GameObject owner)
    {
        // The sprite sits at the owner's origin, so it follows the owner exactly.
        GameObject sprite = Child(name, owner, Vector3.zero);
        sprite.AddComponent<SpriteRenderer>();
        sprite.AddComponent<Animator>();
        return sprite;
    }

    private static AlcoholicSO EnemyType(string name, float speed, int health, GameObject prefab)
    {
        AlcoholicSO type = ScriptableObject.CreateInstance<AlcoholicSO>();
        type.alcoholicName = name;
        type.speed = speed;
        type.health = health;
        type.a_Prefab = prefab;
        return type;
    }

    /// <summary>
    /// A short wave: one of each type in the first batch, two of the first in the second.
    /// </summary>
    private static WaveSO Wave(int number, AlcoholicSO first, AlcoholicSO second)
    {
        // Every wave lasts 2 seconds and may use all four spawners. With these batches, a wave
        // holds four enemies: three of the first type and one of the second.
        WaveSO wave = ScriptableObject.CreateInstance<WaveSO>();
        wave.waveName = "Wave" + number;
        wave.waveLength = 2f;
        wave.availableSpawners = new List<int> { 0, 1, 2, 3 };
        wave.waveBatches = new List<Batch>
        {
            Batch((first, 1), (second, 1)),
            Batch((first, 2))
        };
        return wave;
    }

    private static Batch Batch(params (AlcoholicSO type, int count)[] entries)
    {
        // Each tuple becomes one TypeEnemyCount, in the order given; a type listed twice gives two
        // entries.
        return new Batch
        {
            batchAlcoholics = entries.Select(e => new Batch.TypeEnemyCount { type = e.type, count = e.count }).ToList()
        };
    }

    private static PostProcessVolume Volume(string name, float weight)
    {
        // Weight is the only setting; MapScene passes 1 or 0.
        PostProcessVolume volume = new GameObject(name).AddComponent<PostProcessVolume>();
        volume.weight = weight;
        return volume;
    }
}
