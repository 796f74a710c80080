// Stand-in for the engine's AudioSource: it keeps its clip and settings and follows playback in
// simulated time (a clip stops once its length has passed unless it loops; a clip of unknown
// length plays until stopped). Nothing is heard.
using System;

namespace UnityEngine
{
    public enum AudioType { UNKNOWN = 0, MPEG = 13, OGGVORBIS = 14, WAV = 20 }

    public sealed class AudioSource : Behaviour
    {
        private bool playing;
        private float startTime;
        private float offset;

        // The clip PlayOneShot last played.
        [NonSerialized] internal AudioClip lastOneShot;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }

        public bool isPlaying
        {
            get
            {
                CheckEnd();
                return playing;
            }
        }

        // Seconds into the clip.
        public float time
        {
            get
            {
                CheckEnd();
                if (!playing) return offset;
                float t = Elapsed();
                float length = clip != null ? clip.length : 0f;
                if (loop && length > 0f) t %= length;
                return t;
            }
            set
            {
                offset = value;
                if (playing) startTime = Time.time - value / Pitch();
            }
        }

        public void Play()
        {
            if (clip == null) return;
            playing = true;
            startTime = Time.time - offset / Pitch();
        }

        public void Stop()
        {
            playing = false;
            offset = 0f;
        }

        public void PlayOneShot(AudioClip clip)
        {
            lastOneShot = clip;
        }

        private float Pitch() { return Math.Abs(pitch) > 0.0001f ? Math.Abs(pitch) : 1f; }

        private float Elapsed() { return (Time.time - startTime) * Pitch(); }

        private void CheckEnd()
        {
            if (!playing || loop || clip == null || clip.length <= 0f) return;
            if (Elapsed() >= clip.length)
            {
                playing = false;
                offset = 0f;
            }
        }
    }
}
