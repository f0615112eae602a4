// Stand-in for the Unity engine (not rebuilt): Input, Debug, Application, PlayerPrefs, Random and
// KeyCode. Input reads a state that the host sets; PlayerPrefs keeps its values in a small file.
// Own code written from the scripts' calls; see README.md.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        Space = 32
    }

    /// <summary>
    /// Axes keep the value the host gave them; a button or key press lasts one frame.
    /// </summary>
    public static class Input
    {
        private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        private static readonly HashSet<string> presses = new HashSet<string>();

        public static float GetAxis(string axisName)
        {
            return axes.TryGetValue(axisName, out float value) ? value : 0f;
        }

        public static bool GetButtonDown(string buttonName)
        {
            return presses.Contains(buttonName);
        }

        public static bool GetKeyDown(string name)
        {
            return presses.Contains(name);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return presses.Contains(key.ToString().ToLowerInvariant());
        }

        /// <summary>
        /// The host holds an axis at a value, from -1 to 1.
        /// </summary>
        public static void SetAxis(string axisName, float value)
        {
            axes[axisName] = value;
        }

        /// <summary>
        /// The host presses a button ("Fire1") or a key ("p", "space") for the next frame.
        /// </summary>
        public static void Press(string name)
        {
            presses.Add(name);
        }

        internal static void EndFrame()
        {
            presses.Clear();
        }

        internal static void Reset()
        {
            presses.Clear();
            axes.Clear();
        }
    }

    /// <summary>
    /// The console: a log is a line on standard output.
    /// </summary>
    public static class Debug
    {
        private static readonly HashSet<string> shown = new HashSet<string>();

        /// <summary>
        /// The console's Collapse switch: each message is shown the first time only.
        /// </summary>
        public static bool collapse;

        public static void Log(object message)
        {
            string text = message?.ToString() ?? "Null";
            if (!collapse || shown.Add(text))
            {
                Console.WriteLine(text);
            }
        }
    }

    public static class Application
    {
        /// <summary>
        /// Ends the host's loop.
        /// </summary>
        public static void Quit()
        {
            Engine.QuitRequested = true;
        }
    }

    /// <summary>
    /// Saved integers, kept in a file of key=value lines so that they outlive a run.
    /// </summary>
    public static class PlayerPrefs
    {
        private static string filePath = "PlayerPrefs.txt";
        private static Dictionary<string, int> values;

        /// <summary>
        /// Where the values are kept; setting it reads them from there.
        /// </summary>
        public static string FilePath
        {
            get => filePath;
            set
            {
                filePath = value;
                values = null;
            }
        }

        private static Dictionary<string, int> Values => values ??= File.Exists(filePath)
            ? File.ReadAllLines(filePath).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            File.WriteAllLines(filePath, Values.Select(pair => pair.Key + "=" + pair.Value));
        }
    }

    public static class Random
    {
        private static System.Random generator = new System.Random();

        public static void InitState(int seed)
        {
            generator = new System.Random(seed);
        }

        /// <summary>
        /// Both ends included.
        /// </summary>
        public static float Range(float minInclusive, float maxInclusive)
        {
            return minInclusive + (float)generator.NextDouble() * (maxInclusive - minInclusive);
        }

        /// <summary>
        /// The maximum left out; min when the range is empty.
        /// </summary>
        public static int Range(int minInclusive, int maxExclusive)
        {
            return maxExclusive <= minInclusive ? minInclusive : generator.Next(minInclusive, maxExclusive);
        }
    }
}
