// Plain stand-in of UMP (Universal Media Player): decodes and shows nothing. After Path is set and Play() is called the
// media is "prepared" on the next frame (IsReady), then Time (ms) advances with game time while playing and the
// end-reached listeners fire at Length (host-settable, default 10000 ms).
using System;
using UnityEngine;
using UnityEngine.Events;

namespace UMP
{
    public class UniversalMediaPlayer : MonoBehaviour
    {
        /// <summary>Media length in ms; not a UMP setter: the host sets it for the media it pretends to load.</summary>
        public long Length = 10000;

        string path = string.Empty;
        bool isReady, isPreparing, isPlaying, wantsPlay;
        double time;
        float volume = 100f;
        UnityAction endReached;

        public string Path
        {
            get { return path; }
            set
            {
                if (value == path) return;
                path = value ?? string.Empty;
                // A new file is prepared again from its start.
                isPlaying = false;
                wantsPlay = false;
                isReady = false;
                isPreparing = path.Length > 0;
                time = 0;
            }
        }

        public bool IsReady { get { return isReady; } }
        public bool IsPlaying { get { return isPlaying; } }

        /// <summary>Playback time in ms.</summary>
        public long Time
        {
            get { return (long)time; }
            set { time = Math.Max(0, Math.Min(value, Length)); }
        }

        /// <summary>Playback position 0..1.</summary>
        public float Position
        {
            get { return Length > 0 ? (float)(time / Length) : 0f; }
            set { time = Math.Max(0f, Math.Min(1f, value)) * (double)Length; }
        }

        /// <summary>0..100.</summary>
        public float Volume
        {
            get { return volume; }
            set { volume = Math.Max(0f, Math.Min(100f, value)); }
        }

        public void Play()
        {
            wantsPlay = true;
            if (isReady) isPlaying = true;
            else isPreparing = true;
        }

        public void Pause()
        {
            wantsPlay = false;
            isPlaying = false;
        }

        public void AddEndReachedEvent(UnityAction action)
        {
            endReached += action;
        }

        void Update()
        {
            if (isPreparing)
            {
                isPreparing = false;
                isReady = true;
                isPlaying = wantsPlay;
                return;
            }
            if (!isPlaying) return;
            time += UnityEngine.Time.deltaTime * 1000.0;
            if (time < Length) return;
            time = Length;
            isPlaying = false;
            wantsPlay = false;
            if (endReached != null) endReached();
        }
    }
}
