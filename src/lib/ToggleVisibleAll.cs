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
        /// True while the texts are hidden, so the first click hides them all.
        /// </summary>
        bool isHidden = false;

        public void OnPointerClick(PointerEventData eventData)
        {
            isHidden = !isHidden;
            foreach(Text text in texts)
            {
                if(isHidden == true)
                {
                    text.enabled = false;
                }
                if(isHidden == false)
                {
                    text.enabled = true;
                }
            }
        }
    }
}
