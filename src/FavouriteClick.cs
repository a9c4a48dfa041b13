/*
 * Passes a click to the list's favourite toggle, handing it this element's parent object.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class FavouriteClick : MonoBehaviour, IPointerClickHandler
{
    public void OnPointerClick(PointerEventData eventData)
    {
        AddWordsWordList.AddWordsWordListVars.ChangeFavouriteValue(transform.parent.gameObject);
    }
}
