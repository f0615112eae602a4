// Stand-in for the engine's packages (not rebuilt): navigation (NavMeshAgent), uGUI (Image,
// EventSystem), post-processing (PostProcessVolume) and TextMesh Pro (TextMeshProUGUI,
// TMP_Dropdown). Plain holders: no pathfinding or rendering; a text shown is printed.
// Own code written from the scripts' calls; see README.md.
using System;

namespace UnityEngine.AI
{
    /// <summary>
    /// Holds where the agent heads and how fast; nothing walks it there.
    /// </summary>
    public class NavMeshAgent : Behaviour
    {
        public Vector3 destination { get; set; }

        public float speed { get; set; }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite { get; set; }
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// The newest one is current; it keeps the selected object.
    /// </summary>
    public class EventSystem : Behaviour
    {
        public EventSystem()
        {
            current = this;
        }

        public static EventSystem current { get; set; }

        public GameObject currentSelectedGameObject { get; private set; }

        public void SetSelectedGameObject(GameObject selected)
        {
            currentSelectedGameObject = selected;
        }
    }
}

namespace UnityEngine.Rendering.PostProcessing
{
    public class PostProcessVolume : Behaviour
    {
        public float weight { get; set; }
    }
}

namespace TMPro
{
    using UnityEngine;

    /// <summary>
    /// A text on the screen: each new text is printed as "name: text".
    /// </summary>
    public class TextMeshProUGUI : Behaviour
    {
        private string shown;

        public string text
        {
            get => shown;
            set
            {
                if (value != shown)
                {
                    Console.WriteLine($"{name}: {value}");
                }
                shown = value;
            }
        }

        public void SetText(string sourceText)
        {
            text = sourceText;
        }
    }

    public class TMP_Dropdown : Behaviour
    {
        public int value { get; set; }
    }
}
