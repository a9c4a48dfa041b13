/*
 * Builds the playable for a Timeline clip that fires a named UnityEvent. The event is taken from
 * an EventTable on the bound GameObject and wrapped in a UnityEventPlayable, so playing into the
 * clip invokes it.
 */
using System;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;
using UnityEngine.Events;

namespace TimelineExtension
{
    [Serializable]
    public class EventClip : PlayableAsset
    {
        public string eventName = string.Empty;

        public override Playable CreatePlayable(PlayableGraph graph, GameObject go)
        {
            // An empty name, a missing EventTable or an unknown event each fall back to a plain
            // Playable, so the clip still sits on the track but invokes nothing.
            if (string.IsNullOrEmpty(eventName))
            {
                return Playable.Create(graph);
            }

            EventTable eventTable = go.GetComponent<EventTable>();
            if (eventTable == null)
            {
                return Playable.Create(graph);
            }

            // Only an event already in the table is used; none is added for a missing name.
            UnityEvent unityEvent = eventTable.GetEvent(eventName, false);
            if (unityEvent == null)
            {
                return Playable.Create(graph);
            }

            return UnityEventPlayable.Create(graph, unityEvent);
        }


        /// <summary>
        /// Default length, in seconds, given to clips of this kind.
        /// </summary>
        public override double duration
        {
            get
            {
                return 2f;
            }
        }
    }
}
