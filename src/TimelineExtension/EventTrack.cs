/*
 * Timeline track that holds EventClip assets. Each time its mixer is built, it relabels every clip
 * with its event name and then hands off to the standard mixer.
 */
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

namespace TimelineExtension
{
    [TrackColorAttribute(0.729411765f, 0.756862745f, 0.168627451f)]
    [TrackClipType(typeof(EventClip))]
    public class EventTrack : TrackAsset
    {
        public override Playable CreateTrackMixer(PlayableGraph graph, GameObject go, int inputCount)
        {
            foreach (TimelineClip clip in GetClips())
            {
                var eventClip = clip.asset as EventClip;
                if (eventClip == null)
                {
                    continue;
                }

                // Clips with no event name show <<Empty>>, so unset clips stand out in the
                // Timeline editor.
                clip.displayName = string.IsNullOrEmpty(eventClip.eventName) ? "<<Empty>>" : eventClip.eventName;
            }
            return base.CreateTrackMixer(graph, go, inputCount);
        }
    }
}
