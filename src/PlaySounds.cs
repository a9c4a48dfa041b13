/*
 * Plays every SoundClipEvent on this object's single AudioSource while the object is enabled.
 */
using lib;
using UnityEngine;

public class PlaySounds : MonoBehaviour
{
    private void Awake()
    {
        // Gives the source a generated clip (44100 samples, one channel, 1000 Hz, streamed) when
        // none is assigned, so a null-clip event has something to play.
        if (!GetComponent<AudioSource>().clip)
        {
            AudioClip clip = AudioClip.Create("fx_", 44100, 1, 1000, true);
            GetComponent<AudioSource>().clip = clip;
        }
    }

    private void OnEnable()
    {
        EventManager.Instance.AddListener<SoundClipEvent>(playSoundClip);
    }

    private void OnDisable()
    {
        EventManager.Instance.RemoveListener<SoundClipEvent>(playSoundClip);
    }

    /// <summary>
    /// A null clip replays the clip the source already holds; otherwise the clip is swapped first.
    /// Play restarts the source, cutting off any sound still playing.
    /// </summary>
    private void playSoundClip(SoundClipEvent e)
    {
        if (e.audioClip == null)
        {
            this.GetComponent<AudioSource>().Play();
        }
        else
        {
            this.GetComponent<AudioSource>().clip = e.audioClip;
            this.GetComponent<AudioSource>().Play();
        }
    }
}
