using UnityEngine;

/// <summary>
/// Sound board of the shooting game; each _Play method sets a clip on one source and starts it, so a
/// new clip on the same source cuts off the one playing.
/// </summary>
public class AudioManager_ShootDown : MonoBehaviour
{
    public static AudioManager_ShootDown MyVars;

    public AudioSource Audio_SFX;
    public AudioSource Audio_Enviroment;
    public AudioClip Target_changes;
    public AudioClip Hit_1;
    public AudioClip Hit_2;
    public AudioClip WinLife;
    public AudioClip Xelwna1;
    public AudioClip Xelwna2;
    public AudioClip Game_Complete;
    public AudioClip GameOver;

    void Awake()
    {
        MyVars = this;
    }

    public void Target_changes_Play()
    {
        Audio_SFX.clip = Target_changes;
        Audio_SFX.Play();
    }

    public void Hit_1_Play()
    {
        Audio_SFX.clip = Hit_1;
        Audio_SFX.Play();
    }

    public void Hit_2_Play()
    {
        Audio_SFX.clip = Hit_2;
        Audio_SFX.Play();
    }

    public void WinLife_Play()
    {
        Audio_Enviroment.clip = WinLife;
        Audio_Enviroment.Play();
    }

    public void Xelwna1_Play()
    {
        Audio_SFX.clip = Xelwna1;
        Audio_SFX.Play();
    }

    public void Xelwna2_Play()
    {
        Audio_SFX.clip = Xelwna2;
        Audio_SFX.Play();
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
