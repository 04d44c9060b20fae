// Stand-in for the Unity engine: physics, rendering, sound and text components, with no solver,
// renderer or audio output.
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine
{
    public enum ForceMode2D
    {
        Force,
        Impulse
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        /// <summary>
        /// Degrees per second.
        /// </summary>
        public float angularVelocity;
        public float rotation;
        public float mass = 1.0f;

        /// <summary>
        /// Force mode changes velocity at once by force / mass × 0.02 s; Unity applies forces
        /// during its next physics step instead.
        /// </summary>
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            velocity += force / mass * (mode == ForceMode2D.Force ? Time.fixedDeltaTime : 1.0f);
        }

        public void AddTorque(float torque, ForceMode2D mode = ForceMode2D.Force)
        {
            angularVelocity += torque / mass * (mode == ForceMode2D.Force ? Time.fixedDeltaTime : 1.0f);
        }

        public bool IsSleeping()
        {
            return velocity.x == 0.0f && velocity.y == 0.0f && angularVelocity == 0.0f;
        }
    }

    public class Collider2D : Component
    {
    }

    public struct ContactPoint2D
    {
        public Vector2 point;
    }

    /// <summary>
    /// Filled in by the host, as the engine's physics would.
    /// </summary>
    public class Collision2D
    {
        public GameObject gameObject;
        public Rigidbody2D rigidbody;
        public Vector2 relativeVelocity;
        public ContactPoint2D[] contacts = new ContactPoint2D[0];
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = new Color(1.0f, 1.0f, 1.0f);
    }

    public class Material : Object
    {
        public Color color;
    }

    public class Animator : Component
    {
        readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();

        public void SetTrigger(string name)
        {
            parameters[name] = true;
        }

        public void SetBool(string name, bool value)
        {
            parameters[name] = value;
        }

        public bool GetBool(string name)
        {
            return parameters.TryGetValue(name, out var value) && value;
        }
    }

    public class AudioSource : Component
    {
        public float volume = 1.0f;
        public bool isPlaying;

        /// <summary>
        /// isPlaying then stays true, with no clip to end; in Unity it turns false when playback
        /// ends.
        /// </summary>
        public void Play()
        {
            isPlaying = true;
        }
    }

    public static class Gizmos
    {
        public static Color color;

        /// <summary>
        /// Nothing is drawn here.
        /// </summary>
        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }
    }
}

namespace TMPro
{
    public class TextMeshPro : Component
    {
        public string text;
    }
}
