/*
 * Shows one letter of a spelled word in three states: the plain letter, a placeholder sprite
 * hiding it, and the placeholder with a highlight. Child 0 is the placeholder and its child 0 is
 * the highlight. The Text switches to transparentColor while the sprite shows.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpellingChar : MonoBehaviour
{
    public string character;

    [SerializeField]
    Color color;
    [SerializeField]
    Color transparentColor;
    
    /// <summary>
    /// Zero-based position of the letter in the word, set only through SetCharacter.
    /// </summary>
    public int index { get; private set; }

    public void SetCharacter(string _character, int _index)
    {
        character = _character;
        index = _index;
        GetComponent<Text>().text = character;
    }

    public void ShowChar()
    {
        GetComponent<Text>().color = color;

        transform.GetChild(0).gameObject.SetActive(false);
        transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
    }

    public void ShowSprite()
    {
        GetComponent<Text>().color = transparentColor;
        transform.GetChild(0).gameObject.SetActive(true);
        transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
    }

    public void HighlightSprite()
    {
        GetComponent<Text>().color = transparentColor;
        transform.GetChild(0).gameObject.SetActive(true);
        transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
    }
}
