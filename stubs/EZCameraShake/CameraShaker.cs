// Replacement for the EZCameraShake package's CameraShaker, outside code that no registry serves:
// a small working camera shake, own code written from PlayerShooting's call; see README.md.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace EZCameraShake
{
    /// <summary>
    /// Shakes its object about its rest position. Each shake grows over its fade-in and dies away
    /// over its fade-out; shakes running at once add up, and when all are over the object is back
    /// at rest.
    /// </summary>
    public class CameraShaker : MonoBehaviour
    {
        /// <summary>
        /// Units of offset for each unit of magnitude.
        /// </summary>
        private const float PositionInfluence = 0.1f;

        private readonly List<Shake> shakes = new List<Shake>();
        private Vector3 restPosition;

        /// <summary>
        /// The shaker of the scene.
        /// </summary>
        public static CameraShaker Instance { get; private set; }

        private void Awake()
        {
            Instance = this;
        }

        /// <summary>
        /// Starts a shake of that strength; roughness sets how fast the offset changes.
        /// </summary>
        public void ShakeOnce(float magnitude, float roughness, float fadeInTime, float fadeOutTime)
        {
            if (shakes.Count == 0)
            {
                restPosition = transform.position;
            }
            shakes.Add(new Shake(magnitude, roughness, fadeInTime, fadeOutTime, UnityEngine.Random.Range(0f, 100f)));
        }

        private void Update()
        {
            if (shakes.Count == 0)
            {
                return;
            }
            Vector3 offset = Vector3.zero;
            foreach (Shake shake in shakes)
            {
                offset += shake.Advance(Time.deltaTime) * PositionInfluence;
            }
            shakes.RemoveAll(s => s.Over);
            transform.position = shakes.Count == 0 ? restPosition : restPosition + offset;
        }

        private sealed class Shake
        {
            private readonly float magnitude;
            private readonly float roughness;
            private readonly float fadeIn;
            private readonly float fadeOut;
            private readonly float seed;
            private float age;

            public Shake(float magnitude, float roughness, float fadeIn, float fadeOut, float seed)
            {
                this.magnitude = magnitude;
                this.roughness = roughness;
                this.fadeIn = fadeIn;
                this.fadeOut = fadeOut;
                this.seed = seed;
            }

            public bool Over => age >= fadeIn + fadeOut;

            /// <summary>
            /// Ages the shake and gives its offset: smooth noise on each axis, times the fade.
            /// </summary>
            public Vector3 Advance(float deltaTime)
            {
                age += deltaTime;
                float fade = age < fadeIn ? age / fadeIn : Math.Max(0f, 1f - (age - fadeIn) / fadeOut);
                float t = seed + age * roughness;
                return new Vector3(Noise(t), Noise(t + 31.7f), Noise(t + 67.1f)) * (magnitude * fade);
            }

            private static float Noise(float t)
            {
                return (float)(0.6 * Math.Sin(t * 2.1) + 0.4 * Math.Sin(t * 4.7 + 1.3));
            }
        }
    }
}
