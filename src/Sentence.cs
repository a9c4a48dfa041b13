/*
 * Links a sentence's letter and text labels to the dropdown object that carries its
 * DropDownScript.
 */
using UnityEngine;
using UnityEngine.UI;

public class Sentence : MonoBehaviour
{
    public Text letter;
    public Text sentence;

    public GameObject dropDown;
}
