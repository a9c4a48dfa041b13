using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine;

namespace lib
{
    /// <summary>
    /// Column toggle that sets every listed text to one shared state rather than flipping each.
    /// </summary>
    public class ToggleVisibleAll : MonoBehaviour, IPointerClickHandler
    {
        public List<Text> texts;

        /// <summary>
        /// The first click hides all texts, since isVisible becomes true and that branch disables
        /// them.
        /// </summary>
        bool isVisible = false;

        public void OnPointerClick(PointerEventData eventData)
        {
            isVisible = !isVisible;
            foreach(Text text in texts)
            {
                if(isVisible == true)
                {
                    text.enabled = false;
                }
                if(isVisible == false)
                {
                    text.enabled = true;
                }
            }
        }
    }
}
