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
    }

    public abstract class TrackAsset : PlayableAsset
    {
        readonly List<TimelineClip> clips = new List<TimelineClip>();

        public IEnumerable<TimelineClip> GetClips() { return clips; }

        /// <summary>Adds a clip whose asset is a new T, named after T.</summary>
        public TimelineClip CreateClip<T>() where T : PlayableAsset
        {
            var clip = new TimelineClip { asset = ScriptableObject.CreateInstance<T>(), displayName = typeof(T).Name };
            clips.Add(clip);
            return clip;
        }

        public virtual Playable CreateTrackMixer(PlayableGraph graph, GameObject go, int inputCount)
        {
            return Playable.Create(graph, inputCount);
        }

        public override Playable CreatePlayable(PlayableGraph graph, GameObject go)
        {
            return new Playable();
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class TrackColorAttribute : Attribute
    {
        public TrackColorAttribute(float r, float g, float b) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class TrackClipTypeAttribute : Attribute
    {
        public TrackClipTypeAttribute(Type clipClass) { }
    }
}
