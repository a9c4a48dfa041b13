// Plain stand-in of Unity's Playables: a PlayableGraph holds the playables created in it; graph.Play() starts each one
// (OnBehaviourPlay with a Playback FrameData), graph.Evaluate() starts them as an editor scrub does (Evaluate FrameData)
// and runs ProcessFrame, graph.Stop() pauses them (OnBehaviourPause). Nothing is mixed or rendered.
using System;
using System.Collections.Generic;

namespace UnityEngine.Playables
{
    public struct FrameData
    {
        public enum EvaluationType { Evaluate, Playback }

        public EvaluationType evaluationType { get; internal set; }
        public float deltaTime { get; internal set; }
    }

    public struct PlayableGraph
    {
        internal class Data
        {
            public readonly List<Playable> playables = new List<Playable>();
            public bool playing;
        }

        internal Data data;

        public static PlayableGraph Create() { return new PlayableGraph { data = new Data() }; }

        public static PlayableGraph Create(string name) { return Create(); }

        public bool IsValid() { return data != null; }

        public bool IsPlaying() { return data != null && data.playing; }

        /// <summary>Starts every playable not yet playing, with a Playback FrameData.</summary>
        public void Play()
        {
            if (data == null) return;
            data.playing = true;
            Start(FrameData.EvaluationType.Playback, 0);
        }

        /// <summary>Starts every playable not yet playing, with an Evaluate FrameData, then processes one frame.</summary>
        public void Evaluate(float deltaTime = 0)
        {
            if (data == null) return;
            var info = Start(FrameData.EvaluationType.Evaluate, deltaTime);
            foreach (Playable p in data.playables.ToArray())
            {
                if (p.behaviour != null) p.behaviour.ProcessFrame(p, info, null);
            }
        }

        public void Stop()
        {
            if (data == null) return;
            data.playing = false;
            var info = new FrameData { evaluationType = FrameData.EvaluationType.Playback };
            foreach (Playable p in data.playables.ToArray())
            {
                if (!p.handle.playing) continue;
                p.handle.playing = false;
                if (p.behaviour != null) p.behaviour.OnBehaviourPause(p, info);
            }
        }

        public void Destroy()
        {
            if (data == null) return;
            foreach (Playable p in data.playables.ToArray())
            {
                if (p.behaviour != null) p.behaviour.OnPlayableDestroy(p);
            }
            data.playables.Clear();
        }

        FrameData Start(FrameData.EvaluationType type, float deltaTime)
        {
            var info = new FrameData { evaluationType = type, deltaTime = deltaTime };
            foreach (Playable p in data.playables.ToArray())
            {
                if (p.handle.playing) continue;
                p.handle.playing = true;
                if (p.behaviour != null) p.behaviour.OnBehaviourPlay(p, info);
            }
            return info;
        }
    }

    public struct Playable
    {
        internal class Handle
        {
            public PlayableBehaviour behaviour;
            public bool playing;
        }

        internal Handle handle;

        internal PlayableBehaviour behaviour { get { return handle == null ? null : handle.behaviour; } }

        public static Playable Null { get { return new Playable(); } }

        public static Playable Create(PlayableGraph graph, int inputCount = 0)
        {
            return CreateWith(graph, null);
        }

        internal static Playable CreateWith(PlayableGraph graph, PlayableBehaviour behaviour)
        {
            var p = new Playable { handle = new Handle { behaviour = behaviour } };
            if (graph.data != null) graph.data.playables.Add(p);
            if (behaviour != null) behaviour.OnPlayableCreate(p);
            return p;
        }

        public bool IsNull() { return handle == null; }

        public bool IsValid() { return handle != null; }
    }

    public abstract class PlayableBehaviour
    {
        public virtual void OnPlayableCreate(Playable playable) { }
        public virtual void OnPlayableDestroy(Playable playable) { }
        public virtual void OnBehaviourPlay(Playable playable, FrameData info) { }
        public virtual void OnBehaviourPause(Playable playable, FrameData info) { }
        public virtual void ProcessFrame(Playable playable, FrameData info, object playerData) { }
    }

    public struct ScriptPlayable<T> where T : PlayableBehaviour, new()
    {
        Playable playable;

        public static ScriptPlayable<T> Create(PlayableGraph graph, int inputCount = 0)
        {
            return new ScriptPlayable<T> { playable = Playable.CreateWith(graph, new T()) };
        }

        public T GetBehaviour() { return (T)playable.behaviour; }

        public static implicit operator Playable(ScriptPlayable<T> playable) { return playable.playable; }
    }

    /// <summary>An asset that builds a playable for a graph (a timeline clip's content, or a track).</summary>
    public abstract class PlayableAsset : ScriptableObject
    {
        public abstract Playable CreatePlayable(PlayableGraph graph, GameObject owner);

        /// <summary>Seconds; infinite unless the asset says otherwise.</summary>
        public virtual double duration { get { return double.PositiveInfinity; } }
    }
}
