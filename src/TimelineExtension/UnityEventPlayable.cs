/*
 * Playable behaviour that holds one UnityEvent and invokes it when its clip starts during real
 * playback. Create builds the script playable and hands it the event in one step, so the behaviour
 * is never left without its event.
 */
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Events;
using UnityEngine.Timeline;

namespace TimelineExtension
{
    class UnityEventPlayable : PlayableBehaviour
    {
        UnityEvent unityEvent;

        public void Initialize(UnityEvent aUnityEvent)
        {
            unityEvent = aUnityEvent;
        }

        public void OnTrigger()
        {
            // A null event is ignored rather than invoked.
            if (unityEvent != null)
            {
                unityEvent.Invoke();
            }
        }

        public override void OnBehaviourPlay(Playable playable, FrameData info)
        {
            // Editor scrubbing and other evaluation that is not playback skip the invoke, so the
            // event fires only when the timeline actually plays into the clip.
            if (info.evaluationType != FrameData.EvaluationType.Playback)
            {
                // Not playing...
                return;
            }

            OnTrigger();
        }

        public static Playable Create(PlayableGraph graph, UnityEvent aUnityEvent)
        {
            ScriptPlayable<UnityEventPlayable> playable = ScriptPlayable<UnityEventPlayable>.Create(graph);
            playable.GetBehaviour().Initialize(aUnityEvent);
            return playable;
        }
    }
}
