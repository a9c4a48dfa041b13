/*
 * Carries the object that received a pointer click on a ClickWord.
 */
using lib;
using UnityEngine;

public class WordClickEvent : CustomEvent
{
    public GameObject item { get; set; }
}
