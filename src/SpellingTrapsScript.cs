using UnityEngine;

/// <summary>
/// The spelling-traps panel of the vocabulary screen. It shows one trap word of
/// AddWords.SpellingTraps at a time; SpellingTrapsContainer and OnValueChange take the typed letters.
/// </summary>
public class SpellingTrapsScript : MonoBehaviour
{
    public static SpellingTrapsScript Instance;
    public int currentShowingSpellingTrapWordNumber;
    public AudioSource audioSource { get; private set; }

    void Awake()
    {
        Instance = this;
        audioSource = GetComponent<AudioSource>();
    }

    /// <summary>
    /// Stops the trap word that is playing, as when the list changes.
    /// </summary>
    public void ResetPreviousPlayingSpellingTrap()
    {
        audioSource.Stop();
    }
}
