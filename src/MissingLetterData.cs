/*
 * Holds inspector-set word, letter and sprite arrays, with no behaviour of its own.
 */
using UnityEngine;

public class MissingLetterData : MonoBehaviour {
    public string[] words;
    public string[] missingLettersIds;
    public string[] wrongLetters;
    public Sprite[] images;
    public bool hasImages;

}
