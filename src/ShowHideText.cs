/*
 * Flips one Text's alpha between 0 and 255 on each click, hiding or showing it. Any nonzero alpha
 * counts as shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowHideText : MonoBehaviour
{
    public Text TextToShowHide;

    void Start()
    {
        gameObject.GetComponent<Button>().onClick.AddListener(EnglishFlagClick);
    }

    void EnglishFlagClick()
    {
        Color tempColor = TextToShowHide.GetComponent<Text>().color;
        tempColor.a = tempColor.a == 0.0f ? 255 : 0;
        TextToShowHide.GetComponent<Text>().color = tempColor;
    }
}
