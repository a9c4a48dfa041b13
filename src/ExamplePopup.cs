/*
 * Holds the widgets of the example popup for other scripts to fill; it has no behaviour of its
 * own.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExamplePopup : MonoBehaviour
{
    public Text number;
    public Text GreekText;
    public Text EnglishText;
    public Text exampleText;
    public Image favouriteBtn;
    public Image playBtn;
    public Button previousWord;
    public Button nextWord;

    public Image exampleImage;
}
