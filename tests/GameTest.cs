using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine's state and the scripts' statics are shared: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test on an empty engine with the example's scenes, PlayerPrefs in a file of its
/// own, and the console captured.
/// </summary>
public abstract class GameTest : IDisposable
{
    private readonly TextWriter console = Console.Out;
    private readonly StringWriter output = new StringWriter();

    protected GameTest()
    {
        Engine.Reset();
        Scenes.Register();
        PlayerPrefs.FilePath = Path.GetTempFileName();
        UnityEngine.Random.InitState(7);
        Home.playerSprite = 1;
        Console.SetOut(output);
    }

    protected string Output => output.ToString();

    protected static string Scene => SceneManager.GetActiveScene().name;

    protected static PlayerStats Stats => Find<PlayerStats>();

    protected static Collider PlayerCollider => Find<CharacterController>();

    /// <summary>
    /// Loads the scene and runs its first frame.
    /// </summary>
    protected static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Frames(2);
    }

    protected static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Step();
        }
    }

    protected static void Seconds(float seconds)
    {
        Frames((int)Math.Ceiling(seconds / Engine.FixedStep));
    }

    protected static T Find<T>() where T : UnityEngine.Object
    {
        return UnityEngine.Object.FindObjectOfType<T>();
    }

    protected static int Count<T>() where T : UnityEngine.Object
    {
        return UnityEngine.Object.FindObjectsOfType<T>().Length;
    }

    /// <summary>
    /// An enemy of the scene's first or second type, at a place, after its first frame.
    /// </summary>
    protected static AlcoholicController Enemy(int type, Vector3 position)
    {
        SpawnersController spawners = Find<SpawnersController>();
        spawners.spawningPoints[0].InstantiateAlcoholic(spawners.temp[type]);
        AlcoholicController enemy = UnityEngine.Object.FindObjectsOfType<AlcoholicController>().Last();
        enemy.transform.position = position;
        Frames(1);
        return enemy;
    }

    public void Dispose()
    {
        Console.SetOut(console);
        File.Delete(PlayerPrefs.FilePath);
    }
}
