/*
 * Holds a thumbnail's background image, picture and title text for the scripts that fill them.
 */
using UnityEngine;
using UnityEngine.UI;
						

public class thumbContainer : MonoBehaviour
{
    public Image thumbBack;
    public Image videoThumb;
    public Text videoTitle;
}
