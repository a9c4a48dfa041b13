/*
 * For six specific lessons, replaces the scene's instruction label with the same prompt; other
 * lessons keep the text set in the scene.
 */
using TMPro;
using UnityEngine;

public class FixInfoKitty : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI text;
    
    // Start is called before the first frame update
    private void Start()
    {
        // Each check is separate, but lessonID holds one value, so at most one of them matches.
        if (SaveLoadManager.Instance.lessonID == "L1")
        {
            text.text = "Read and find\nthe letter.";
        }
        
        if (SaveLoadManager.Instance.lessonID == "L11")
        {
            text.text = "Read and find\nthe letter.";
        }
        if (SaveLoadManager.Instance.lessonID == "L15")
        {
            text.text = "Read and find\nthe letter.";
        }
        if (SaveLoadManager.Instance.lessonID == "L33")
        {
            text.text = "Read and find\nthe letter.";
        }
        if (SaveLoadManager.Instance.lessonID == "L34")
        {
            text.text = "Read and find\nthe letter.";
        }
        if (SaveLoadManager.Instance.lessonID == "L35")
        {
            text.text = "Read and find\nthe letter.";
        }
    }
}
