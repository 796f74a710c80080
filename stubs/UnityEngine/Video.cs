// Stand-in for UnityEngine.Video: the VideoPlayer keeps its source and settings and follows playback
// in simulated time (playing once enabled, with playOnAwake). Prepare checks the file and reads the
// video's length and size from the MP4 header ('mvhd' and 'tkhd' boxes), then reports on a later
// frame; once the length has passed while playing, loopPointReached fires (and playback starts over
// when looping). Nothing is decoded.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine.Networking;

namespace UnityEngine.Video
{
    public sealed class VideoClip : Object
    {
        /// <summary>
        /// These are internal here, so scripts cannot read them; Unity's VideoClip exposes length,
        /// width and height as public read-only properties.
        /// </summary>
        internal double length;
        internal int width, height;
    }

    public sealed class VideoPlayer : Behaviour
    {
        public delegate void EventHandler(VideoPlayer source);

        public event EventHandler prepareCompleted;
        public event EventHandler loopPointReached;

        private string urlValue;
        private VideoClip clipValue;
        [NonSerialized] private bool preparing, prepared, playing, subscribed;
        [NonSerialized] private int prepareFrame;
        [NonSerialized] private float startTime;
        [NonSerialized] private double length;
        [NonSerialized] private RenderTexture videoTexture;

        // Audio routing and volumes set through the track calls.
        [NonSerialized] internal Dictionary<ushort, float> directAudioVolumes = new Dictionary<ushort, float>();
        [NonSerialized] internal Dictionary<ushort, AudioSource> targetAudioSources = new Dictionary<ushort, AudioSource>();

        // The player in a scene draws into a render texture.
        public RenderTexture targetTexture { get; set; } = new RenderTexture(256, 256, 0) { name = "VideoTexture" };
        public bool isLooping { get; set; }

        // As in the engine, the player plays when it wakes enabled or is enabled.
        public bool playOnAwake { get; set; } = true;

        internal override void Enabled()
        {
            if (playOnAwake && isActiveAndEnabled) Play();
        }

        public string url
        {
            get { return urlValue; }
            set
            {
                if (value == urlValue) return;
                urlValue = value;
                Unprepare();
            }
        }

        public VideoClip clip
        {
            get { return clipValue; }
            set
            {
                if (ReferenceEquals(value, clipValue)) return;
                clipValue = value;
                Unprepare();
            }
        }

        public bool isPlaying => playing;
        public bool isPrepared => prepared;

        // The frame the video is decoded into, of the video's size; there once prepared.
        public Texture texture => prepared ? videoTexture : null;

        public void Prepare()
        {
            if (prepared || preparing) return;
            preparing = true;
            prepareFrame = Time.frameCount;
            Subscribe();
        }

        public void Play()
        {
            if (playing) return;
            playing = true;
            if (prepared) startTime = Time.time;
            else Prepare();
            Subscribe();
        }

        public void Stop()
        {
            playing = false;
            Unprepare();
        }

        /// <summary>
        /// Volumes and target sources are only recorded, since no audio is produced; in Unity they
        /// apply to the played audio tracks.
        /// </summary>
        public void SetDirectAudioVolume(ushort trackIndex, float volume) { directAudioVolumes[trackIndex] = volume; }

        public void SetTargetAudioSource(ushort trackIndex, AudioSource source) { targetAudioSources[trackIndex] = source; }

        private void Unprepare()
        {
            preparing = false;
            prepared = false;
            if (!playing) Unsubscribe();
            else Prepare();
        }

        private void Subscribe()
        {
            if (subscribed) return;
            subscribed = true;
            EngineLoop.Updated += Tick;
        }

        private void Unsubscribe()
        {
            if (!subscribed) return;
            subscribed = false;
            EngineLoop.Updated -= Tick;
        }

        private void Tick()
        {
            if (this == null)
            {
                Unsubscribe();
                return;
            }
            if (!isActiveAndEnabled) return;

            if (preparing && Time.frameCount > prepareFrame)
            {
                preparing = false;
                // The error text from Load is dropped and playback just stops, unlike Unity, which
                // reports a failed source through the VideoPlayer's errorReceived event.
                if (Load() != null)
                {
                    playing = false;
                    Unsubscribe();
                    return;
                }
                prepared = true;
                if (playing) startTime = Time.time;
                Raise(() => prepareCompleted?.Invoke(this));
            }

            if (prepared && playing && length > 0 && Time.time - startTime >= length)
            {
                if (isLooping)
                {
                    while (Time.time - startTime >= length) startTime += (float)length;
                }
                else
                {
                    playing = false;
                }
                Raise(() => loopPointReached?.Invoke(this));
            }

            if (!preparing && !playing) Unsubscribe();
        }

        private void Raise(Action handler)
        {
            try
            {
                handler();
            }
            catch (Exception ex)
            {
                Debug.LogException(ex);
            }
        }

        // Finds the source and reads its length and size; the error message when it cannot be read.
        private string Load()
        {
            int width = 0, height = 0;
            length = 0;
            if (!string.IsNullOrEmpty(urlValue))
            {
                string path = UnityWebRequest.LocalPath(urlValue);
                if (path != null)
                {
                    if (!File.Exists(path)) return "Cannot read file: " + urlValue;
                    ReadMp4(path, out length, out width, out height);
                }
            }
            else if (clipValue != null)
            {
                length = clipValue.length;
                width = clipValue.width;
                height = clipValue.height;
            }
            else
            {
                return "No video source set.";
            }
            if (width <= 0 && targetTexture != null)
            {
                width = targetTexture.width;
                height = targetTexture.height;
            }
            videoTexture = new RenderTexture(width, height, 0) { name = "VideoTexture" };
            return null;
        }

        // Length in seconds from the movie header and size from the first track that has one.
        private static void ReadMp4(string path, out double seconds, out int width, out int height)
        {
            seconds = 0;
            width = height = 0;
            try
            {
                using (FileStream fs = File.OpenRead(path))
                    ReadBoxes(fs, 0, fs.Length, ref seconds, ref width, ref height);
            }
            catch (IOException)
            {
            }
        }

        private static void ReadBoxes(FileStream fs, long start, long end, ref double seconds, ref int width, ref int height)
        {
            byte[] head = new byte[16];
            long pos = start;
            while (pos + 8 <= end)
            {
                fs.Position = pos;
                if (fs.Read(head, 0, 8) < 8) return;
                long size = BigEndian(head, 0, 4);
                string type = Encoding.ASCII.GetString(head, 4, 4);
                int headerSize = 8;
                if (size == 1)
                {
                    if (fs.Read(head, 8, 8) < 8) return;
                    size = BigEndian(head, 8, 8);
                    headerSize = 16;
                }
                else if (size == 0)
                {
                    size = end - pos;
                }
                if (size < headerSize) return;
                long body = pos + headerSize, bodyEnd = Math.Min(pos + size, end);

                if (type == "moov" || type == "trak")
                {
                    ReadBoxes(fs, body, bodyEnd, ref seconds, ref width, ref height);
                }
                else if (type == "mvhd")
                {
                    byte[] b = ReadAt(fs, body, bodyEnd, 32);
                    bool v1 = b.Length > 0 && b[0] == 1;
                    if (b.Length >= (v1 ? 32 : 20))
                    {
                        long timescale = BigEndian(b, v1 ? 20 : 12, 4);
                        long duration = BigEndian(b, v1 ? 24 : 16, v1 ? 8 : 4);
                        if (timescale > 0) seconds = (double)duration / timescale;
                    }
                }
                else if (type == "tkhd" && width == 0)
                {
                    byte[] b = ReadAt(fs, body, bodyEnd, 96);
                    int at = b.Length > 0 && b[0] == 1 ? 88 : 76;
                    if (b.Length >= at + 8)
                    {
                        width = (int)(BigEndian(b, at, 4) >> 16);
                        height = (int)(BigEndian(b, at + 4, 4) >> 16);
                        if (width == 0 || height == 0) width = height = 0;
                    }
                }
                pos += size;
            }
        }

        private static byte[] ReadAt(FileStream fs, long pos, long end, int count)
        {
            byte[] b = new byte[(int)Math.Max(0, Math.Min(count, end - pos))];
            fs.Position = pos;
            int read = 0, n;
            while (read < b.Length && (n = fs.Read(b, read, b.Length - read)) > 0) read += n;
            if (read < b.Length) Array.Resize(ref b, read);
            return b;
        }

        private static long BigEndian(byte[] b, int at, int count)
        {
            long v = 0;
            for (int i = 0; i < count; i++) v = (v << 8) | b[at + i];
            return v;
        }
    }
}
