// Plain stand-in of Unity's AudioSource: plays no sound; isPlaying holds for the clip's length of
// game time (scaled Time.time) after Play.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        [SerializeField] AudioClip m_Clip;
        [SerializeField] float m_Volume = 1f;

        bool playing;
        float startTime;      // Time.time at which the clip started

        public AudioClip clip { get { return m_Clip; } set { m_Clip = value; } }
        public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp(value, 0f, 1f); } }

        public bool isPlaying
        {
            get
            {
                if (!playing || m_Clip == null) return false;
                return Time.time - startTime < m_Clip.length;
            }
        }

        public void Play()
        {
            playing = true;
            startTime = Time.time;
        }

        public void Stop()
        {
            playing = false;
        }
    }
}
