using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the data of one vocabulary row; AddWords fills it from the XML. The row's name is its
/// sound key, and its wordEnglish object carries the Button and PlayOneWord.
/// </summary>
public class WordContainer : MonoBehaviour
{
    public Text wordNumber;
    public Text wordEnglish;
    public Text wordGreek;
    public string exampleText;
    public string imageName;
    public string[] spellingTrapIndexes;
    public Image highlight;
    public Image exampleBtn;
    public Image favourite;
    public bool isFavourite;
}
