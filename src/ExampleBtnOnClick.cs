/*
 * Wires its Button to open the example popup for the word row that is this button's parent.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExampleBtnOnClick : MonoBehaviour
{
    public Sprite cameraSpriteOn;
    public Sprite cameraSpriteOff;

    void Start()
    {
        GetComponent<Button>().onClick.AddListener(OnExampleClick);
    }

    void OnExampleClick()
    {
        // AddWords is checked first, so if both are ancestors only its ShowPopUp runs. If neither
        // is found, the click does nothing.
        if (transform.GetComponentInParent<AddWords>())
        {
            transform.GetComponentInParent<AddWords>().ShowPopUp(transform.parent.gameObject);
        }
        else if(transform.GetComponentInParent<AddWordsWordList>())
        {
            transform.GetComponentInParent<AddWordsWordList>().ShowPopUp(transform.parent.gameObject);
        }
    }
}
