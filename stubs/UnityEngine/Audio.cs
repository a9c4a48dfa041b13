// Plain stand-in of Unity's AudioSource: plays no sound; isPlaying holds for the clip's length of
// game time (scaled Time.time) after Play, and for as long as it plays when loop is set.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        [SerializeField] AudioClip m_Clip;
        [SerializeField] float m_Volume = 1f;
        [SerializeField] float m_Pitch = 1f;
        [SerializeField] bool m_Loop;
        [SerializeField] bool m_Mute;

        bool playing;
        bool paused;
        float startTime;      // Time.time at which the clip would have started from 0
        float pausedAt;       // playback position when paused
        float oneShotEnd = float.NegativeInfinity;

        public AudioClip clip { get { return m_Clip; } set { m_Clip = value; } }
        public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp(value, 0f, 1f); } }
        public float pitch { get { return m_Pitch; } set { m_Pitch = value; } }
        public bool loop { get { return m_Loop; } set { m_Loop = value; } }
        public bool mute { get { return m_Mute; } set { m_Mute = value; } }

        public bool isPlaying
        {
            get { return ClipPlaying || Time.time < oneShotEnd; }
        }

        bool ClipPlaying
        {
            get
            {
                if (!playing || paused || m_Clip == null) return false;
                return m_Loop || Time.time - startTime < m_Clip.length;
            }
        }

        // Playback position in seconds within the clip.
        public float time
        {
            get
            {
                if (m_Clip == null || !playing) return 0f;
                if (paused) return pausedAt;
                float t = Time.time - startTime;
                if (m_Loop && m_Clip.length > 0f) t %= m_Clip.length;
                return Mathf.Clamp(t, 0f, m_Clip.length);
            }
            set
            {
                if (paused) pausedAt = value;
                else startTime = Time.time - value;
            }
        }

        public void Play()
        {
            playing = true;
            paused = false;
            startTime = Time.time;
        }

        public void Stop()
        {
            playing = false;
            paused = false;
            oneShotEnd = float.NegativeInfinity;
        }

        public void Pause()
        {
            if (!ClipPlaying) return;
            pausedAt = time;
            paused = true;
        }

        public void UnPause()
        {
            if (!paused) return;
            paused = false;
            startTime = Time.time - pausedAt;
        }

        // Plays the clip over whatever plays, without changing clip.
        public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
        {
            if (clip == null) return;
            float end = Time.time + clip.length;
            if (end > oneShotEnd) oneShotEnd = end;
        }
    }
}
