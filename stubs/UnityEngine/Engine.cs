// Stand-in for the Unity engine (not rebuilt): the frame loop that the host steps, Time,
// coroutines and SceneManager. Scenes are not files: the host registers a builder for each name.
// Own code written from the scripts' calls; see README.md.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// The host's side of the engine: the objects of the current scene and the frame loop.
    /// </summary>
    public static class Engine
    {
        /// <summary>
        /// Seconds that one frame adds to Time.time.
        /// </summary>
        public const float FixedStep = 0.02f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<(Object target, float due)> destroys = new List<(Object, float)>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static int frameCount;

        /// <summary>
        /// Set by Application.Quit: the host's loop ends.
        /// </summary>
        public static bool QuitRequested { get; internal set; }

        /// <summary>
        /// A GameObject kept out of the frame loop, with its children, until it is instantiated.
        /// </summary>
        public static GameObject Prefab(string name)
        {
            return new GameObject(name) { prefab = true };
        }

        /// <summary>
        /// One frame: Awake to what was built or instantiated since the last, Start before a
        /// script's first update, FixedUpdate and Update to active, enabled scripts, the coroutines,
        /// then the Destroys that are due, the end of the frame's presses and a pending LoadScene.
        /// </summary>
        public static void Step()
        {
            frameCount++;
            foreach (MonoBehaviour script in Scripts().Where(s => !s.awoken))
            {
                script.awoken = true;
                Call(script, "Awake");
            }
            foreach (MonoBehaviour script in Scripts().Where(s => !s.started && s.enabled))
            {
                script.started = true;
                Call(script, "Start");
            }
            foreach (string phase in new[] { "FixedUpdate", "Update" })
            {
                foreach (MonoBehaviour script in Scripts().Where(s => s.started && s.enabled))
                {
                    Call(script, phase);
                }
            }
            foreach (Coroutine routine in coroutines.ToList().Where(c => c.Ready))
            {
                routine.Advance();
            }
            coroutines.RemoveAll(c => c.done || c.owner.gameObject.destroyed);
            foreach (var destroy in destroys.Where(d => d.due <= Time.time).ToList())
            {
                destroys.Remove(destroy);
                Remove(destroy.target);
            }
            Input.EndFrame();
            SceneManager.FinishLoad();
        }

        /// <summary>
        /// Empties the scene and starts the clock, the presses and the quit request afresh.
        /// </summary>
        public static void Reset()
        {
            Clear();
            frameCount = 0;
            QuitRequested = false;
            SceneManager.pending = null;
            Input.Reset();
        }

        internal static void Clear()
        {
            objects.ForEach(o => o.destroyed = true);
            objects.Clear();
            coroutines.Clear();
            destroys.Clear();
        }

        internal static IEnumerable<GameObject> Live()
        {
            return objects.Where(o => o.InLoop && o.activeInHierarchy);
        }

        private static List<MonoBehaviour> Scripts()
        {
            return Live().SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
        }

        /// <summary>
        /// Calls a script's method of that name, public or private, when it has one.
        /// </summary>
        internal static void Call(MonoBehaviour script, string name, params object[] args)
        {
            Type type = script.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo method))
            {
                method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
                methods[(type, name)] = method;
            }
            method?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine(owner, routine);
            coroutine.Advance();
            if (!coroutine.done)
            {
                coroutines.Add(coroutine);
            }
            return coroutine;
        }

        internal static void Destroy(Object target, float delay)
        {
            destroys.Add((target, Time.time + delay));
        }

        private static void Remove(Object target)
        {
            if (target is Component component)
            {
                component.gameObject.components.Remove(component);
            }
            else if (target is GameObject gameObject && !gameObject.destroyed)
            {
                gameObject.destroyed = true;
                objects.Remove(gameObject);
                gameObject.transform.children.ToList().ForEach(c => Remove(c.gameObject));
                gameObject.transform.Attach(null);
            }
        }
    }

    /// <summary>
    /// The clock: every frame adds one fixed step.
    /// </summary>
    public static class Time
    {
        public static float time => Engine.frameCount * Engine.FixedStep;

        public static float deltaTime => Engine.FixedStep;
    }

    /// <summary>
    /// A running routine. null waits a frame, WaitForSeconds its time, a Coroutine until it ends.
    /// </summary>
    public sealed class Coroutine
    {
        private readonly IEnumerator routine;
        private float resumeAt;
        private int lastFrame;
        internal readonly MonoBehaviour owner;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        internal bool Ready => lastFrame != Engine.frameCount && !(routine.Current is Coroutine inner && !inner.done) && Time.time >= resumeAt;

        internal void Advance()
        {
            lastFrame = Engine.frameCount;
            done = !routine.MoveNext();
            resumeAt = !done && routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0f;
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    /// <summary>
    /// Loads the scenes that the host registered. A load happens at the end of the frame: every
    /// object of the current scene goes, then the named scene's builder runs.
    /// </summary>
    public static class SceneManager
    {
        private static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        internal static string pending;
        private static Scene active;

        /// <summary>
        /// The host's builder for a scene name.
        /// </summary>
        public static void Register(string sceneName, Action build)
        {
            builders[sceneName] = build;
        }

        public static void LoadScene(string sceneName)
        {
            pending = sceneName;
        }

        public static Scene GetActiveScene()
        {
            return active;
        }

        internal static void FinishLoad()
        {
            if (pending == null)
            {
                return;
            }
            Engine.Clear();
            active.name = pending;
            pending = null;
            builders[active.name]();
        }
    }
}
