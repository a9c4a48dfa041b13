// Plain stand-in of Unity's Playables: a PlayableGraph holds the playables created in it; graph.Play() starts each one
// (OnBehaviourPlay with a Playback FrameData), graph.Evaluate() starts them as an editor scrub does (Evaluate FrameData),
// graph.Stop() marks them stopped so that they start again. Nothing is mixed or rendered.
using System.Collections.Generic;

namespace UnityEngine.Playables
{
    public struct FrameData
    {
        public enum EvaluationType { Evaluate, Playback }

        public EvaluationType evaluationType { get; internal set; }
    }

    public struct PlayableGraph
    {
        internal class Data
        {
            public readonly List<Playable> playables = new List<Playable>();
        }

        internal Data data;

        public static PlayableGraph Create() { return new PlayableGraph { data = new Data() }; }

        /// <summary>Starts every playable not yet playing, with a Playback FrameData.</summary>
        public void Play()
        {
            if (data == null) return;
            Start(FrameData.EvaluationType.Playback);
        }

        /// <summary>Starts every playable not yet playing, with an Evaluate FrameData.</summary>
        public void Evaluate(float deltaTime = 0)
        {
            if (data == null) return;
            Start(FrameData.EvaluationType.Evaluate);
        }

        public void Stop()
        {
            if (data == null) return;
            foreach (Playable p in data.playables.ToArray())
            {
                p.handle.playing = false;
            }
        }

        void Start(FrameData.EvaluationType type)
        {
            var info = new FrameData { evaluationType = type };
            foreach (Playable p in data.playables.ToArray())
            {
                if (p.handle.playing) continue;
                p.handle.playing = true;
                if (p.behaviour != null) p.behaviour.OnBehaviourPlay(p, info);
            }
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

        public static Playable Create(PlayableGraph graph, int inputCount = 0)
        {
            return CreateWith(graph, null);
        }

        internal static Playable CreateWith(PlayableGraph graph, PlayableBehaviour behaviour)
        {
            var p = new Playable { handle = new Handle { behaviour = behaviour } };
            if (graph.data != null) graph.data.playables.Add(p);
            return p;
        }
    }

    public abstract class PlayableBehaviour
    {
        public virtual void OnBehaviourPlay(Playable playable, FrameData info) { }
    }

    public struct ScriptPlayable<T> where T : PlayableBehaviour, new()
    {
        Playable playable;

        public static ScriptPlayable<T> Create(PlayableGraph graph)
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
