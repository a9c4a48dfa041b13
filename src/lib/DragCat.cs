using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;

namespace lib
{
    /// <summary>
    /// Tile for category jars. It remembers its starting label and colour so restart and wrong
    /// drops can restore them.
    /// </summary>
    public class DragCat : Drag
    {
        public string changed;
        public string startText { get; set; }
        public Color32 defaultColor { get; set; }

        public override void Awake()
        {
            base.Awake();
            startText = transform.GetChild(0).GetComponent<TextMeshProUGUI>().text;
            defaultColor = GetComponent<Image>().color;
        }
        public override void OnEndDrag(PointerEventData eventData)
        {

            // Still under the lift layer means no target took the tile, so it snaps back to the
            // placeholder's slot; a tile that began inside a jar has no start panel and goes back
            // to the panel it was taken from.
            if (transform.parent == parentPanel.transform.parent)
            {
                transform.SetParent(startingPanel ? startingPanel : parentPanel);
                transform.SetSiblingIndex(emptyObject.transform.GetSiblingIndex());
                Destroy(emptyObject);
                GetComponent<CanvasGroup>().blocksRaycasts = true;
            }

            // Any tile whose parent is not a jar gets its default colour back.
            if (!eventData.pointerDrag.transform.parent.GetComponent<CatPanel>())
            {
                GetComponent<Image>().color = defaultColor;
            }
        }
    }
}
