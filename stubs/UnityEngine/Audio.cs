// Stand-in for Unity's audio: AudioClip, AudioListener, and AudioSource playing by state over (virtual, unscaled) time.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; set; }
    }

    public class AudioListener : Behaviour { }

    public class AudioSource : Behaviour
    {
        // Names of the clips started (Play / PlayOneShot) while not muted; the host reads and clears it.
        public static List<string> played = new List<string>();

        bool playing;
        float startTime, offset, vol = 1f, oneShotEnd = float.NegativeInfinity;

        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float pitch { get; set; } = 1f;
        public float volume { get => vol; set => vol = Mathf.Clamp01(value); }

        float Elapsed => offset + Time.unscaledTime - startTime;
        float Length => clip == null ? 0f : clip.length;

        public bool isPlaying => playing && (loop || Elapsed < Length) || Time.unscaledTime < oneShotEnd;

        // Playback position in seconds; set before Play to start part-way through the clip.
        public float time { set { offset = value; startTime = Time.unscaledTime; } }

        public void Play()
        {
            if (clip == null || !isActiveAndEnabled) return;
            if (playing) offset = 0f;
            playing = true;
            startTime = Time.unscaledTime;
            if (!mute) played.Add(clip.name);
        }

        public void Stop()
        {
            playing = false;
            offset = 0f;
            oneShotEnd = float.NegativeInfinity;
        }

        // As in Unity: enabling starts the clip when playOnAwake is set; disabling stops it.
        void OnEnable() { if (playOnAwake) Play(); }
        void OnDisable() => Stop();

        public void PlayOneShot(AudioClip oneShot, float volumeScale = 1f)
        {
            if (oneShot == null || !isActiveAndEnabled) return;
            oneShotEnd = Mathf.Max(oneShotEnd, Time.unscaledTime + oneShot.length);
            if (!mute) played.Add(oneShot.name);
        }
    }
}
