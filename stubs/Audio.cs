// Stand-in for Unity's audio: placeholder AudioClip (name, length), AudioSource that "plays" for the
// clip's length in unscaled time and prints what starts, and AudioMixer with named parameters.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        public AudioClip(string name, float length) { objName = name; this.length = length; }
        public float length { get; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        bool playing, paused;
        double startedAt, pausedAt;

        public bool isPlaying => playing && !paused && clip != null && (loop || Engine.realNow - startedAt < clip.length);

        public void Play()
        {
            if (clip == null || !enabled || !go.activeInHierarchy) return;
            playing = true; paused = false; startedAt = Engine.realNow;
            Engine.Print("sound: " + clip.name);
        }
        public void Pause() { if (playing && !paused) { paused = true; pausedAt = Engine.realNow; } }
        public void UnPause() { if (paused) { paused = false; startedAt += Engine.realNow - pausedAt; } }
        public void Stop() { playing = false; paused = false; }
        internal override void DoDisable() => Stop();
    }
}

namespace UnityEngine.Audio
{
    public sealed class AudioMixerGroup : Object { }

    public sealed class AudioMixer : Object
    {
        readonly Dictionary<string, float> values = new Dictionary<string, float>();

        /// <summary>
        /// Unity's SetFloat returns a bool and fails for parameters the mixer does not expose. This
        /// version returns nothing, accepts any name, and prints only when the value changes.
        /// </summary>
        public void SetFloat(string name, float value)
        {
            if (values.TryGetValue(name, out var old) && old == value) return;
            values[name] = value;
            Engine.Print("mixer: " + name + " = " + value.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }
        public bool GetFloat(string name, out float value) => values.TryGetValue(name, out value);
    }
}
