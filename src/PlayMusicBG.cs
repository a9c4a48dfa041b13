using UnityEngine;

/// <summary>
/// The background music of the whole program, on this object's AudioSource; it is kept across
/// scenes and starts as the music toggle was last left.
/// </summary>
public class PlayMusicBG : MonoBehaviour
{
    public static PlayMusicBG Instance;

    void Awake()
    {
        // A scene opened again brings its own copy; the one kept from before stays.
        if (Instance && Instance != this)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        toggleBgMusic(ToggleGameMusic.toggleState);
    }

    public void toggleBgMusic(bool on)
    {
        if (on)
        {
            if (!GetComponent<AudioSource>().isPlaying)
            {
                GetComponent<AudioSource>().Play();
            }
        }
        else
        {
            GetComponent<AudioSource>().Stop();
        }
    }
}
