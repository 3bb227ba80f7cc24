// Stand-in for UnityEngine's Camera, Animator, audio, particle, renderer, material and light components (flags, no output).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        public static Camera main
        {
            get
            {
                foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    Camera c = go.GetComponent<Camera>();
                    if (c != null && c.enabled) return c;
                }
                return null;
            }
        }

        float Scale => Screen.height / 2f / orthographicSize;

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Transform t = transform;
            Vector3 d = position - t.position;
            float s = Scale;
            return new Vector3(Screen.width / 2f + Vector3.Dot(d, t.right) * s, Screen.height / 2f + Vector3.Dot(d, t.up) * s, Vector3.Dot(d, t.forward));
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Transform t = transform;
            float s = Scale;
            return t.position + t.right * ((position.x - Screen.width / 2f) / s) + t.up * ((position.y - Screen.height / 2f) / s) + t.forward * position.z;
        }
    }

    public class Animator : Behaviour
    {
        // Stand-in for an animation event: while the bool is true, send the message every interval seconds (or once, interval seconds after it became true).
        [Serializable]
        public class StubEvent
        {
            public string boolName, message;
            public float interval;
            public bool once;
        }

        public List<StubEvent> stubEvents = new List<StubEvent>();

        static readonly List<Animator> all = new List<Animator>();
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        float[] timers = new float[0];
        bool[] fired = new bool[0];
        bool wasOff = true;

        public Animator() { all.Add(this); }

        public void SetBool(string name, bool value)
        {
            bool old = GetBool(name);
            bools[name] = value;
            if (value && !old)
                for (int i = 0; i < stubEvents.Count && i < timers.Length; i++)
                    if (stubEvents[i].boolName == name) { timers[i] = 0f; fired[i] = false; }
        }

        public bool GetBool(string name)
        {
            bool v;
            return bools.TryGetValue(name, out v) && v;
        }

        public void AddEvent(string boolName, string message, float interval) { AddEvent(boolName, message, interval, false); }

        public void AddEvent(string boolName, string message, float interval, bool once)
        {
            stubEvents.Add(new StubEvent { boolName = boolName, message = message, interval = interval, once = once });
        }

        bool Live => this != null && enabled && gameObject.activeInHierarchy;

        // Called by the player loop once a frame after Update, with the frame's scaled delta time.
        internal static void TickAll(float deltaTime)
        {
            all.RemoveAll(a => a == null);
            foreach (Animator a in all.ToArray())
            {
                if (!a.Live)
                {
                    // Unity resets an Animator's parameters when it is disabled or deactivated.
                    if (!a.wasOff) { a.bools.Clear(); Array.Clear(a.timers); Array.Clear(a.fired); }
                    a.wasOff = true;
                    continue;
                }
                a.wasOff = false;
                a.Tick(deltaTime);
            }
        }

        void Tick(float dt)
        {
            int n = stubEvents.Count;
            if (timers.Length != n) { Array.Resize(ref timers, n); Array.Resize(ref fired, n); }
            for (int i = 0; i < n; i++)
            {
                if (!Live) return;
                StubEvent e = stubEvents[i];
                if (!GetBool(e.boolName)) { timers[i] = 0f; fired[i] = false; continue; }
                timers[i] += dt;
                if (timers[i] < e.interval) continue;
                if (e.once)
                {
                    if (fired[i]) continue;
                    fired[i] = true;
                }
                else timers[i] -= e.interval;
                gameObject.SendMessage(e.message);
            }
        }
    }

    public sealed class AudioSource : Behaviour
    {
        bool playing;

        public bool isPlaying => playing;
        public void Play() { playing = true; }
        public void Stop() { playing = false; }
    }

    public sealed class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
    }

    public sealed class ParticleSystem : Component
    {
        public float startLifetime = 5f;
        bool playing;

        public bool isPlaying => playing;
        public bool isStopped => !playing;
        public void Play() { playing = true; }
        public void Stop() { playing = false; }
    }

    public class Material : Object
    {
        public Color color = Color.white;

        public Material() { }
        public Material(Material source) { color = source.color; name = source.name; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial;
        [NonSerialized] bool ownMaterial;

        // Like Unity, the first access gives this renderer its own copy of the shared material.
        public Material material
        {
            get
            {
                if (!ownMaterial)
                {
                    sharedMaterial = sharedMaterial == null ? new Material() : new Material(sharedMaterial);
                    ownMaterial = true;
                }
                return sharedMaterial;
            }
            set { sharedMaterial = value; ownMaterial = true; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public sealed class TrailRenderer : Renderer
    {
        public float time = 5f;
    }

    public sealed class Light : Behaviour
    {
    }
}
