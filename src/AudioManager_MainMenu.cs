/*
 * Plays short main-menu click sounds through one shared AudioSource. Each public method swaps the
 * source's clip and restarts playback, so a new click cuts off whatever clip was playing. Other
 * scripts reach it through the static MyVars.
 */
using UnityEngine;

public class AudioManager_MainMenu : MonoBehaviour
{
    public static AudioManager_MainMenu MyVars;
    public AudioSource Audio_Source;
    public AudioClip Revision_click, UpArrow_click, DownArrow_click, Game_Selection_click, Play_click;
    void Update()
    {
        // Reassigned every frame, so MyVars is only set once this object's first Update has run.
        MyVars = this;
    }
    public void Revision_click_Play()
    {
        Audio_Source.clip = Revision_click;
        Audio_Source.Play();
    }
    public void UpArrow_click_Play()
    {
        Audio_Source.clip = UpArrow_click;
        Audio_Source.Play();
    }
    public void DownArrow_click_Play()
    {
        Audio_Source.clip = DownArrow_click;
        Audio_Source.Play();
    }
    public void Game_Selection_click_Play()
    {
        Audio_Source.clip = Game_Selection_click;
        Audio_Source.Play();
    }
    public void Play_click_Play()
    {
        Audio_Source.clip = Play_click;
        Audio_Source.Play();
    }
}
