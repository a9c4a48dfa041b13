// Plain stand-in of Unity's Timeline: a track holds clips (TrackAsset.CreateClip<T>() adds one, as the editor does);
// the track's mixer is a plain playable. A host plays a clip by creating its playable in a PlayableGraph and calling
// graph.Play().
using System;
using System.Collections.Generic;
using UnityEngine.Playables;

namespace UnityEngine.Timeline
{
    public class TimelineClip
    {
        public Object asset { get; set; }
        public string displayName { get; set; }
        public double start { get; set; }
        public double duration { get; set; }
        public double end { get { return start + duration; } }
    }

    public abstract class TrackAsset : PlayableAsset
    {
        readonly List<TimelineClip> clips = new List<TimelineClip>();

        public IEnumerable<TimelineClip> GetClips() { return clips; }

        /// <summary>Adds a clip whose asset is a new T, placed after the last clip, named after T.</summary>
        public TimelineClip CreateClip<T>() where T : PlayableAsset
        {
            T asset = ScriptableObject.CreateInstance<T>();
            double start = 0;
            foreach (TimelineClip c in clips) start = Math.Max(start, c.end);
            var clip = new TimelineClip { asset = asset, displayName = typeof(T).Name, start = start, duration = asset.duration };
            clips.Add(clip);
            return clip;
        }

        public virtual Playable CreateTrackMixer(PlayableGraph graph, GameObject go, int inputCount)
        {
            return Playable.Create(graph, inputCount);
        }

        public override Playable CreatePlayable(PlayableGraph graph, GameObject go)
        {
            return Playable.Null;
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class TrackColorAttribute : Attribute
    {
        public Color color;

        public TrackColorAttribute(float r, float g, float b) { color = new Color(r, g, b); }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class TrackClipTypeAttribute : Attribute
    {
        public readonly Type inspectedType;

        public TrackClipTypeAttribute(Type clipClass) { inspectedType = clipClass; }
    }
}
