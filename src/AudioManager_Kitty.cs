/*
 * Plays the game's sound effects through four AudioSources, one per category. Every method loads
 * its clip into the chosen source and calls Play, so a new sound on a shared source cuts off
 * whatever was playing there.
 */
using UnityEngine;

public class AudioManager_Kitty : MonoBehaviour
{
    public AudioSource
        Audio_SFX,
        Audio_Enviroment,
        Audio_Ui,
        Audio_CatWalk;

    public AudioClip
        BG_Loop,
        Click,
        Correct_Letter,
        Correct_Word,
        Walk,
        WinLife, LoseLife,
        Game_Complete,
        GameOver;

    public void Click_Play()
    {
        // Play restarts the source from the beginning, so rapid clicks each retrigger the click
        // sound.
        Audio_Ui.clip = Click;
        Audio_Ui.Play();
    }
    public void Correct_Letter_Play()
    {
        Audio_SFX.clip = Correct_Letter;
        Audio_SFX.Play();
    }
    public void Walk_Play()
    {
        Audio_CatWalk.clip = Walk;
        Audio_CatWalk.Play();
    }
    public void Walk_Stop()
    {
        // Only the cat-walk source stops; the other categories keep playing.
        Audio_CatWalk.Stop();
    }
    public void Correct_Play()
    {
        Audio_SFX.clip = Correct_Word;
        Audio_SFX.Play();
    }
    public void WinLife_Play()
    {
        Audio_Enviroment.clip = WinLife;
        Audio_Enviroment.Play();
    }
    public void LoseLife_Play()
    {
        Audio_Enviroment.clip = LoseLife;
        Audio_Enviroment.Play();
    }
    public void Game_Complete_Play()
    {
        Audio_Enviroment.clip = Game_Complete;
        Audio_Enviroment.Play();
    }
    public void GameOver_Play()
    {
        Audio_Enviroment.clip = GameOver;
        Audio_Enviroment.Play();
    }
}
