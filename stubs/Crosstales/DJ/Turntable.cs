// Stand-in for Crosstales DJ's player component (Crosstales.DJ.Turntable): nothing is decoded or
// heard; a record plays for its duration in simulated time, then OnPlaybackEnd fires. A missing or
// unreadable record fires OnErrorInfo instead.
using System;
using UnityEngine;
using Crosstales.DJ.Model;

namespace Crosstales.DJ
{
    public delegate void PlaybackEnd(Record record);
    public delegate void ErrorInfo(Record record, string info);

    public class Turntable : MonoBehaviour
    {
        [NonSerialized] private float endTime;
        [NonSerialized] private bool hooked;
        [NonSerialized] private bool playing;

        public Record Record { get; set; }

        public bool isPlaying => playing;

        public event PlaybackEnd OnPlaybackEnd;
        public event ErrorInfo OnErrorInfo;

        public void Play()
        {
            if (isPlaying) Stop();
            Record record = Record;
            if (record == null || record.Error != null)
            {
                string info = record == null ? "No record to play" : record.Error;
                Debug.LogWarning(info);
                if (OnErrorInfo != null) OnErrorInfo(record, info);
                return;
            }
            playing = true;
            endTime = Time.time + record.Duration;
            Hook(true);
        }

        public void Stop()
        {
            if (!isPlaying) return;
            playing = false;
            Hook(false);
            if (OnPlaybackEnd != null) OnPlaybackEnd(Record);
        }

        private void Tick()
        {
            if (this == null)
            {
                Hook(false);
                return;
            }
            if (isPlaying && Time.time >= endTime) Stop();
        }

        private void Hook(bool on)
        {
            if (on == hooked) return;
            hooked = on;
            if (on) EngineLoop.Updated += Tick;
            else EngineLoop.Updated -= Tick;
        }

        private void OnDestroy()
        {
            Hook(false);
        }
    }
}
