using System.Linq;
using TimelineExtension;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;
using Xunit;

namespace Game.Tests
{
    /// <summary>The timeline event track: a clip calls the owner's named event once when it starts playing.</summary>
    public class TimelineEventTests : EngineTest
    {
        [Fact]
        public void AClipInvokesItsNamedEventOnceWhenPlayedAndTheTrackNamesItsClips()
        {
            var owner = Make("Director", null, typeof(EventTable));
            int waves = 0;
            owner.GetComponent<EventTable>().GetEvent("Wave", true).AddListener(() => waves++);

            var track = ScriptableObject.CreateInstance<EventTrack>();
            ((EventClip)track.CreateClip<EventClip>().asset).eventName = "Wave";
            track.CreateClip<EventClip>();   // a clip without a name does nothing

            var graph = PlayableGraph.Create();
            foreach (var clip in track.GetClips()) ((EventClip)clip.asset).CreatePlayable(graph, owner);
            track.CreateTrackMixer(graph, owner, 2);
            Assert.Equal(new[] { "Wave", "<<Empty>>" }, track.GetClips().Select(c => c.displayName));

            graph.Evaluate();   // scrubbing in the editor does not fire it
            Assert.Equal(0, waves);
            graph.Stop();
            graph.Play();
            graph.Evaluate(0.1f);
            Assert.Equal(1, waves);
        }
    }
}
