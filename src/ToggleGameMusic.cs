/*
 * Binds a UI Toggle to background music. The toggle's state is kept in a static field shared
 * across instances, each change is passed to PlayMusicBG, and a popup is destroyed after a delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ToggleGameMusic : MonoBehaviour
{
    /// <summary>
    /// Shared by every instance and read on enable, so the toggle shows the last state stored by
    /// OnDisable.
    /// </summary>
    public static bool toggleState = true;

    public GameObject popup;
    public float delay;

    UnityAction<bool> toggleListener;

    void OnEnable()
    {
        // The listener is added on every enable and removed on disable, so one call runs per change.
        toggleListener = a => { valueChangeToggle(); };
        GetComponent<Toggle>().onValueChanged.AddListener(toggleListener);
        // Set after the listener is added, so restoring a state that differs from the Toggle's
        // current one fires valueChangeToggle and applies it to the music.
        GetComponent<Toggle>().isOn = ToggleGameMusic.toggleState;
    }

    void OnDisable()
    {
        ToggleGameMusic.toggleState = GetComponent<Toggle>().isOn;
        GetComponent<Toggle>().onValueChanged.RemoveListener(toggleListener);
    }

    public void valueChangeToggle()
    {
        PlayMusicBG.Instance.toggleBgMusic(GetComponent<Toggle>().isOn);

        var gameMusic = FindObjectOfType(typeof(MusicHandler)) as MusicHandler;
        var gameSound = FindObjectOfType(typeof(SFXHandler)) as SFXHandler;
        // FindObjectOfType returns one ToggleGameMusic, possibly this one; stopping its coroutines
        // cancels its pending closePopup before a new one starts here.
        var thisToggle = FindObjectOfType(typeof(ToggleGameMusic)) as ToggleGameMusic;
        if (gameMusic)
        {
            gameMusic.stopAllCoroutines();
        }
        if (gameSound)
        {
            gameSound.stopAllCoroutines();
        }
        if (thisToggle)
        {
            thisToggle.stopAllCoroutines();
        }
        StartCoroutine(closePopup());
    }

    public void stopAllCoroutines()
    {
        StopAllCoroutines();
    }

    public IEnumerator closePopup()
    {
        yield return new WaitForSeconds(delay);
        // Destruction is skipped when popup is unassigned or already destroyed.
        if (popup != null)
        {
            Destroy(popup);
        }

    }

}
