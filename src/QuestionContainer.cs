using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One text row of the plane quiz results panel.
/// </summary>
public class QuestionContainer : MonoBehaviour
{
    public Text questionText;
    public Text number;
    public GameObject correctSign;
    public GameObject seperator;
}
