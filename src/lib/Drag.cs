using UnityEngine.EventSystems;
using UnityEngine;

namespace lib
{
    /// <summary>
    /// Draggable tile. While dragged it is lifted to its panel's parent, and an empty placeholder
    /// holds its old slot.
    /// </summary>
    public class Drag : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler
    {

        [SerializeField]
        public int PairId;
        public string Group;
        [HideInInspector] public bool correct;
        public ActivityObjectState state;
        public AudioClip clickSound;
        
        //where I start drag
        public Transform parentPanel { get; set; }
        public Transform startingPanel { get; set; }
        public CanvasGroup canvasGroup { get; set; }

        //for reordering
        public GameObject emptyObject;

        public virtual void Awake()
        {
            // startingPanel is set only when the tile starts outside a Drop. A tile that begins
            // inside a Drop keeps it null.
            if (!transform.parent.GetComponent<Drop>())
            {
                startingPanel = transform.parent;
            }

            canvasGroup = GetComponent<CanvasGroup>();
        }

        public void OnBeginDrag(PointerEventData eventData)
        {

            parentPanel = transform.parent;
            // The placeholder matches the tile's size so layout groups keep the gap open. Its
            // sibling index marks where the tile returns.
            emptyObject = new GameObject();
            emptyObject.AddComponent<RectTransform>();
            emptyObject.GetComponent<RectTransform>().sizeDelta = new Vector2(GetComponent<RectTransform>().rect.width, GetComponent<RectTransform>().rect.height);
            emptyObject.transform.SetParent(transform.parent);
            emptyObject.transform.SetSiblingIndex(transform.GetSiblingIndex());
            transform.SetParent(transform.parent.parent);
            // Raycasts are off so the target under the pointer receives OnDrop instead of the tile
            // itself.
            canvasGroup.blocksRaycasts = false;
            EventManager.Instance.Dispatch(new SoundClipEvent() { audioClip = clickSound});

        }

        public virtual void OnDrag(PointerEventData eventData)
        {
            transform.position = eventData.position;

        }

        public virtual void OnEndDrag(PointerEventData eventData)
        {
            // Unity runs OnDrop before OnEndDrag. If no target reparented the tile, its parent is
            // still the lift layer. A tile that began inside a Drop has no start panel and goes
            // back to the panel it was taken from.
            if (transform.parent == parentPanel.transform.parent)
            {
                transform.SetParent(startingPanel ? startingPanel : parentPanel);
                transform.SetSiblingIndex(emptyObject.transform.GetSiblingIndex());
                Destroy(emptyObject);
            }

            canvasGroup.blocksRaycasts = true;

        }
    }
}
