/*
 * A click flips the Text's enabled flag; a Text on an inactive object reads as hidden, so it gets
 * enabled.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace lib
{
    public class ToggleVisible : MonoBehaviour, IPointerClickHandler
    {
        public void OnPointerClick(PointerEventData eventData)
        {
            text.enabled = !text.isActiveAndEnabled;
        }
 
        public Text text;
    }
}
