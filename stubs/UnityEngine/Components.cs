// Stand-in for the Unity engine (not rebuilt): plain holders for its built-in components, assets
// and attributes. No physics, animation, rendering or sound output: a sound played and a text shown
// are printed. Own code written from the scripts' calls; see README.md.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }

        /// <summary>
        /// A force over this frame, on a mass of 1.
        /// </summary>
        public void AddForce(Vector3 force)
        {
            velocity += force * Time.deltaTime;
        }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    /// <summary>
    /// Moves its transform as asked while enabled; nothing blocks the way.
    /// </summary>
    public class CharacterController : Collider
    {
        public void Move(Vector3 motion)
        {
            if (enabled)
            {
                transform.position += motion;
            }
        }
    }

    /// <summary>
    /// What the host hands to OnCollisionEnter: the collider that was hit.
    /// </summary>
    public class Collision
    {
        public Collision(Collider collider)
        {
            this.collider = collider;
        }

        public Collider collider { get; }

        public GameObject gameObject => collider.gameObject;
    }

    /// <summary>
    /// Holds the parameters; GetBool tells whether a trigger has been set.
    /// </summary>
    public class Animator : Behaviour
    {
        private readonly Dictionary<string, int> integers = new Dictionary<string, int>();
        private readonly HashSet<string> triggers = new HashSet<string>();

        public void SetTrigger(string name)
        {
            triggers.Add(name);
        }

        public bool GetBool(string name)
        {
            return triggers.Contains(name);
        }

        public void ResetTrigger(string name)
        {
            triggers.Remove(name);
        }

        public void SetInteger(string name, int value)
        {
            integers[name] = value;
        }

        public int GetInteger(string name)
        {
            return integers.TryGetValue(name, out int value) ? value : 0;
        }
    }

    public class SpriteRenderer : Component
    {
        public bool flipX { get; set; }
    }

    /// <summary>
    /// Prints what it plays.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            Console.WriteLine($"{name} plays {clip.name}");
        }
    }

    public class AudioClip : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class Texture2D : Object
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class TextAreaAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }

        public string menuName { get; set; }
    }
}
