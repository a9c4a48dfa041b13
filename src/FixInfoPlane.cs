/*
 * Replaces the instruction label with a fixed prompt for lessons L36 and L22 only.
 */
using TMPro;
using UnityEngine;

public class FixInfoPlane : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI text;
    
    // Start is called before the first frame update
    private void Start()
    {
        if (SaveLoadManager.Instance.lessonID == "L36")
        {
            text.text = "Look, read and choose.";
        }
        
        if (SaveLoadManager.Instance.lessonID == "L22")
        {
            text.text = "Look, read and choose.";
        }
    }
}
