/*
 * Plays the game's sound clips through five AudioSource channels: each method puts one clip on its
 * channel and starts it. A channel holds one clip at a time, so a new call on the same channel
 * cuts off what that channel was playing, while clips on different channels overlap. Interface
 * clicks share Audio_Ui, hits and pickups share Audio_SFX, and the two end-of-game clips share
 * Audio_Enviroment. The alarm and the movement sound each have a channel of their own, so the
 * alarm can be stopped without touching other sounds.
 */
using UnityEngine;

public class AudioManager_Plane : MonoBehaviour
{
    /// <summary>
    /// The sources are assigned in the Inspector and must be set before any method that plays on
    /// them runs, because each method uses its source directly.
    /// </summary>
    public AudioSource Audio_SFX;
    public AudioSource Audio_Enviroment;
    public AudioSource Audio_Ui;
    public AudioSource Audio_Movement;
    public AudioSource Audio_Alarm;
    public AudioClip BG_Loop;
    public AudioClip Click;
    public AudioClip Alarm;
    public AudioClip BossExplosion;
    public AudioClip Continue;
    public AudioClip WrongAnswer;
    public AudioClip Health;
    public AudioClip Movement;
    public AudioClip NewWeapon;
    public AudioClip Rocket;
    public AudioClip Weapon1;
    public AudioClip Weapon2;
    public AudioClip ChangeWeapon;
    public AudioClip Correct;
    public AudioClip Game_Complete;
    public AudioClip GameOver;

    public void Click_Play()
    {
        Audio_Ui.clip = Click;
        Audio_Ui.Play();
    }

    public void ChangeWeapon_Play()
    {
        Audio_Ui.clip = ChangeWeapon;
        Audio_Ui.Play();
    }

    public void Continue_Play()
    {
        Audio_Ui.clip = Continue;
        Audio_Ui.Play();
    }

    /// <summary>
    /// PlaneGameManager calls this only while Audio_Alarm is not playing, so the clip restarts when
    /// it ends instead of restarting every frame.
    /// </summary>
    public void Alarm_Play()
    {
        Audio_Alarm.clip = Alarm;
        Audio_Alarm.Play();
    }

    /// <summary>
    /// Stop leaves the alarm clip assigned on the source, so a later Alarm_Play can simply start it
    /// again.
    /// </summary>
    public void Alarm_Stop()
    {
        Audio_Alarm.Stop();
    }

    public void BossExplosion_Play()
    {
        Audio_SFX.clip = BossExplosion;
        Audio_SFX.Play();
    }

    public void Correct_Play()
    {
        Audio_SFX.clip = Correct;
        Audio_SFX.Play();
    }

    public void WrongAnswer_Play()
    {
        Audio_SFX.clip = WrongAnswer;
        Audio_SFX.Play();
    }

    public void Health_Play()
    {
        Audio_SFX.clip = Health;
        Audio_SFX.Play();
    }

    public void NewWeapon_Play()
    {
        Audio_SFX.clip = NewWeapon;
        Audio_SFX.Play();
    }

    public void Rocket_Play()
    {
        Audio_SFX.clip = Rocket;
        Audio_SFX.Play();
    }
    public void Weapon1_Play()
    {
        Audio_SFX.clip = Weapon1;
        Audio_SFX.Play();
    }
    public void Weapon2_Play()
    {
        Audio_SFX.clip = Weapon2;
        Audio_SFX.Play();
    }
    public void Movement_Play()
    {
        Audio_Movement.clip = Movement;
        Audio_Movement.Play();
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
