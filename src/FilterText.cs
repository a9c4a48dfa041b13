/*
 * Only holds three TextMeshPro text references set in the inspector.
 */
using UnityEngine;
using TMPro;

public class FilterText : MonoBehaviour
{

    public TextMeshProUGUI cText1;
    public TextMeshProUGUI cText2;
    public TextMeshProUGUI cText3;
}
