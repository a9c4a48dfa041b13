using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace lib
{
    /// <summary>
    /// One letter slot of a hangman word. A hidden slot keeps its text but does not show it; the
    /// selected slot is tinted.
    /// </summary>
    public class HangLetter : MonoBehaviour
    {
        public TextMeshProUGUI letterText;
        public Color32 normalColor = new Color32(255, 255, 255, 190);
        public Color32 selectedColor = new Color32(253, 220, 0, 255);

        public bool isSelected { get; private set; }
        public bool isSolved { get; private set; }

        public void HideLetter()
        {
            letterText.enabled = false;
            isSolved = false;
        }

        public void ShowLetter()
        {
            letterText.enabled = true;
            isSolved = true;
        }

        public void Select()
        {
            GetComponent<Image>().color = selectedColor;
            isSelected = true;
        }

        public void Deselect()
        {
            GetComponent<Image>().color = normalColor;
            isSelected = false;
        }
    }
}
