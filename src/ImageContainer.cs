using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One image row of the plane quiz results panel.
/// </summary>
public class ImageContainer : MonoBehaviour
{
    public Text number;
    public Image image;
    public Text answer;
    public Image correctSign;
    public GameObject seperator;
}
