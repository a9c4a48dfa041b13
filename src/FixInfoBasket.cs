using TMPro;
using UnityEngine;

/// <summary>
/// Overrides the instruction text for one lesson; other lessons keep the text set in the scene.
/// </summary>
public class FixInfoBasket : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI text;
    
    // Start is called before the first frame update
    private void Start()
    {
        // Reads the lesson ID in Start, so SaveLoadManager must already exist.
        if (SaveLoadManager.Instance.lessonID == "L13")
        {
            text.text = "Look, read and choose.";
        }
    }
}
