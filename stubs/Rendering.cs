// Stand-in for Unity's look: placeholder Sprite and Material assets, renderers, particles, lights,
// the Animator (with host-registered animation events) and Camera. Nothing is drawn; state is kept.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Sprite : Object
    {
        public Sprite(string name, Rect textureRect) { objName = name; this.textureRect = textureRect; }
        public Rect textureRect { get; }
    }

    public sealed class Material : Object
    {
        public Vector2 mainTextureScale = new Vector2(1, 1);
        public Vector2 mainTextureOffset;
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
        public string sortingLayerName = "Default";
        public int sortingOrder;
    }

    public class LineRenderer : Component
    {
        Vector3[] points = new Vector3[0];
        public Material sharedMaterial;
        public Color startColor = Color.white, endColor = Color.white;
        public float startWidth = 1f, endWidth = 1f;
        public int positionCount
        {
            get => points.Length;
            set => System.Array.Resize(ref points, value);
        }
        public void SetVertexCount(int count) => positionCount = count;
        public void SetPosition(int index, Vector3 position) => points[index] = position;
        public Vector3 GetPosition(int index) => points[index];
    }

    public class TrailRenderer : Component
    {
        public float time = 5f;
        public Color startColor = Color.white, endColor = Color.white;
    }

    // Plays for duration seconds of scaled time (for ever when looping); plays on enable like playOnAwake.
    public class ParticleSystem : Component
    {
        bool looping = true, playing;
        Color startColor = Color.white;
        float duration = 5f;
        double startedAt;

        // a view whose setters write through to the system, as Unity's is
        public struct MainModule
        {
            readonly ParticleSystem ps;
            internal MainModule(ParticleSystem ps) { this.ps = ps; }
            public bool loop { get => ps.looping; set => ps.looping = value; }
            public Color startColor { get => ps.startColor; set => ps.startColor = value; }
            public float duration { get => ps.duration; set => ps.duration = value; }
        }

        public MainModule main => new MainModule(this);
        public bool isPlaying => playing && go.activeInHierarchy && (looping || Engine.now - startedAt < duration);
        public void Play() { playing = true; startedAt = Engine.now; }
        internal override void DoEnable() => Play();
        internal override void DoDisable() => playing = false;
    }

    public class Light : Behaviour
    {
        public float intensity = 1f;
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                foreach (var go in Engine.all)
                    if (go.tag == "MainCamera" && go.activeInHierarchy)
                    {
                        var c = go.GetComponent<Camera>();
                        if (c != null && c.enabled) return c;
                    }
                return null;
            }
        }
        // the host speaks in world coordinates
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    // No clips play; the host registers animation events: after SetTrigger(trigger) (or on every
    // enable when trigger is null) the Animator sends method to its GameObject after delay seconds.
    public class Animator : Behaviour
    {
        List<(string trigger, string method, float delay)> events = new List<(string, string, float)>();

        public string lastTrigger { get; private set; }
        public void AddEvent(string trigger, string method, float delay) => events.Add((trigger, method, delay));

        public void SetTrigger(string name)
        {
            lastTrigger = name;
            if (enabled && go.activeInHierarchy) Schedule(name);
        }

        internal override void DoEnable() => Schedule(null);
        // a disabled or deactivated Animator stops playing, so its pending events never come
        internal override void DoDisable() => Engine.timers.RemoveAll(t => t.owner == (object)this);

        void Schedule(string trigger)
        {
            foreach (var e in events)
            {
                if (e.trigger != trigger) continue;
                string method = e.method;
                Engine.timers.Add(new Engine.Timer { owner = this, due = Engine.now + e.delay, act = () => { if (!IsDead) go.SendMessage(method); } });
            }
        }
    }
}
