/*
 * Plays the game's sound effects through three AudioSources: Audio_Ui carries only the click,
 * Audio_SFX only the correct-answer sound, and Audio_Enviroment every other clip. Each *_Play
 * method sets its source's clip and calls Play, so clips on different sources can overlap. A call
 * on a source that is already playing cuts off the current clip and starts the new one from the
 * beginning.
 */
using UnityEngine;

public class AudioManager_AirHockey : MonoBehaviour
{
    /// <summary>
    /// Used only by Correct_Play, so the correct-answer sound is not cut off by hit, goal or life
    /// sounds.
    /// </summary>
    public AudioSource Audio_SFX;
    /// <summary>
    /// Used only by Click_Play, so button clicks never interrupt game sounds.
    /// </summary>
    public AudioSource Audio_Ui;
    /// <summary>
    /// Shared by most methods, so a new hit, goal, life or end sound on it stops whichever of them
    /// was still playing.
    /// </summary>
    public AudioSource Audio_Enviroment;

    public AudioClip BG_Loop;
    public AudioClip Click;
    public AudioClip Disk_Hit;
    public AudioClip Dokari;
    public AudioClip Goal1_Direct;
    public AudioClip Goal2_Direct;
    public AudioClip Hit1;
    public AudioClip Hit2_Distant;
    public AudioClip Shoot;
    public AudioClip Move;
    public AudioClip Ball_Reset;
    public AudioClip Correct;
    public AudioClip WinLife;
    public AudioClip LoseLife;
    public AudioClip Game_Complete;
    public AudioClip GameOver;

    public void Click_Play()
    {
        Audio_Ui.clip = Click;
        Audio_Ui.Play();
    }

    public void Hit1_Play()
    {
        Audio_Enviroment.clip = Hit1;
        Audio_Enviroment.Play();
    }

    public void Move_Play()
    {
        Audio_Enviroment.clip = Move;
        Audio_Enviroment.Play();
    }

    public void Ball_Reset_Play()
    {
        Audio_Enviroment.clip = Ball_Reset;
        Audio_Enviroment.Play();
    }

    public void Shoott_Play()
    {
        Audio_Enviroment.clip = Shoot;
        Audio_Enviroment.Play();
    }

    public void Goal2_Direct_Play()
    {
        Audio_Enviroment.clip = Goal2_Direct;
        Audio_Enviroment.Play();
    }

    public void Hit2_Distant_Play()
    {
        Audio_Enviroment.clip = Hit2_Distant;
        Audio_Enviroment.Play();
    }

    public void Goal1_Direct_Play()
    {
        Audio_Enviroment.clip = Goal1_Direct;
        Audio_Enviroment.Play();
    }

    public void Dokari_Play()
    {
        Audio_Enviroment.clip = Dokari;
        Audio_Enviroment.Play();
    }

    public void Correct_Play()
    {
        Audio_SFX.clip = Correct;
        Audio_SFX.Play();
    }

    public void Disk_Hit_Play()
    {
        Audio_Enviroment.clip = Disk_Hit;
        Audio_Enviroment.Play();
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
