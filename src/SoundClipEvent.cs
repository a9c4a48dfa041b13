/*
 * Carries the clip for PlaySounds to play; a null clip makes it replay its current clip.
 */
using lib;
using UnityEngine;

public class SoundClipEvent : CustomEvent
{
    public AudioClip audioClip { get; set; }
}
