using TMPro;
using UnityEngine;

/// <summary>
/// Replaces the instruction text for lesson L7 only; other lessons keep the scene text.
/// </summary>
public class FixInfoCastle : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI text;
    
    // Start is called before the first frame update
    private void Start()
    {
        if (SaveLoadManager.Instance.lessonID == "L7")
        {
            text.text = "Look, read and choose.";
        }
    }
}
