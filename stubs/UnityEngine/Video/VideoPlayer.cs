// Plain stand-in of Unity's VideoPlayer: decodes and shows nothing; while playing, its time runs with game time.
namespace UnityEngine.Video
{
    public class VideoClip : Object
    {
        public double length;
    }

    public sealed class VideoPlayer : Behaviour
    {
        public string url;
        public VideoClip clip;
        double startTime;
        float playStartedAt;
        bool playing;

        public bool isPlaying { get { return playing; } }

        /// <summary>Seconds; runs on by Time.time while playing.</summary>
        public double time
        {
            get { return playing ? startTime + (Time.time - playStartedAt) : startTime; }
            set { startTime = value; playStartedAt = Time.time; }
        }

        public void Play()
        {
            if (playing) return;
            playStartedAt = Time.time;
            playing = true;
        }

        public void Pause()
        {
            startTime = time;
            playing = false;
        }

        public void Stop()
        {
            startTime = 0;
            playing = false;
        }
    }
}
