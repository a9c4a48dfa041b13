/*
 * Holds the label and icon of one found-item slot.
 */
using UnityEngine;
using UnityEngine.UI;

public class Founded : MonoBehaviour
{
    public Text text;
    public Image image;
}
