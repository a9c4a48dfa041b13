/*
 * On click, swaps the general info panel for the spelling info panel with its first child hidden,
 * and reopens the info bubble. Nothing happens when the lesson has no spelling traps.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class OpenSpellingInfo : MonoBehaviour, IPointerClickHandler
{
    public GameObject info;
    public GameObject infoSpelling;
    public InfoButtonSpelling infoButtonSpelling;

    public void OnPointerClick(PointerEventData eventData)
    {
        if (AddWords.AddWordsVars.SpellingTraps.Count != 0)
        {
            info.SetActive(false);
            infoSpelling.SetActive(true);
            infoSpelling.transform.GetChild(0).gameObject.SetActive(false);
            infoButtonSpelling.openInfo();
        }

    }
}
