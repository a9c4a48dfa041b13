/*
 * Replaces the instruction label with a fixed prompt for lessons L35 and L31 only.
 */
using TMPro;
using UnityEngine;

public class FixInfoSoccer : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI text;
    
    // Start is called before the first frame update
    private void Start()
    {
        if (SaveLoadManager.Instance.lessonID == "L35")
        {
            text.text = "Look, read and choose.";
        }
        
        if (SaveLoadManager.Instance.lessonID == "L31")
        {
            text.text = "Look, read and choose.";
        }
    }
}
