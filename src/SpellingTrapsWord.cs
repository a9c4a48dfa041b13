/*
 * Serializable data for one spelling-traps word.
 */
using UnityEngine;

[System.Serializable]
public class SpellingTrapsWord {
    public string wordText;
    public string translationText;

    /// <summary>
    /// One-based positions in wordText of the hidden letters; their order is the order they are
    /// asked for.
    /// </summary>
    public int[] trapIndexes;
    public ActivityObjectState state;
    /// <summary>
    /// Used to look up the word's audio clip.
    /// </summary>
    public string identifier;

    public SpellingTrapsWord(string _wordText, string _translationText, int[] _indexes, ActivityObjectState _state, string _identifier) {
        this.wordText = _wordText;
        this.translationText = _translationText;
        this.trapIndexes = _indexes;
        this.state = _state;
        this.identifier = _identifier;
    }
}
