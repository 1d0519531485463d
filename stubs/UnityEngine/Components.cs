// Stand-in for the Unity engine, not Unity's code: the built-in components that the game's scripts
// use. Bodies and colliders are moved and checked by Engine; sprites, animators and audio only keep
// their state.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class SpriteRenderer : Component
    {
        public bool flipX;
    }

    public class Animator : Behaviour
    {
        [NonSerialized] readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
    }

    public enum RigidbodyConstraints2D
    {
        FreezeAll = 7
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float drag;
        public RigidbodyConstraints2D constraints;

        /// <summary>
        /// Force is applied as one 0.02 s step at mass 1, and no ForceMode2D is taken. Unity
        /// divides the force by the body's mass.
        /// </summary>
        public void AddForce(Vector2 force) => velocity = new Vector2(velocity.x + force.x * Engine.FrameTime, velocity.y + force.y * Engine.FrameTime);
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class Collision2D
    {
        internal Collision2D(Collider2D other) => gameObject = other.gameObject;

        public GameObject gameObject { get; }
        public Transform transform => gameObject.transform;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public bool mute;
        public float pitch = 1, volume = 1;
        public AudioClip clip;
        bool paused;

        public bool isPlaying { get; private set; }
        public void Play() => (isPlaying, paused) = (true, false);
        public void Stop() => (isPlaying, paused) = (false, false);
        public void Pause() => (isPlaying, paused) = (false, paused || isPlaying);
        public void UnPause() => (isPlaying, paused) = (isPlaying || paused, false);
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Image : Behaviour { }

    public class RawImage : Behaviour { }
}
