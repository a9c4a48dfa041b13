/*
 * Carries the clicked star's GameObject to every listening SpellingContainer.
 */
using UnityEngine;
using lib;

public class StarClickEvent : CustomEvent
{
    public GameObject go;
}
