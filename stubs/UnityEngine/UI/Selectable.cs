// Plain stand-ins of Unity UI's Selectable and SpriteState (namespace UnityEngine.UI): the base of Button, Toggle,
// Slider, Scrollbar and InputField. It is interactable only while its own flag is set and no CanvasGroup above it
// (up to one with ignoreParentGroups) is non-interactable. A pointer down on an interactable selectable selects it
// in EventSystem.current. With Transition.SpriteSwap the image's overrideSprite shows the state's sprite, as Unity
// does. targetGraphic, when not set, is the Graphic on the same object (as the editor sets it).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [System.Serializable]
    public struct SpriteState
    {
        [SerializeField] private Sprite m_HighlightedSprite;
        [SerializeField] private Sprite m_PressedSprite;
        [SerializeField] private Sprite m_SelectedSprite;
        [SerializeField] private Sprite m_DisabledSprite;

        public Sprite highlightedSprite { get => m_HighlightedSprite; set => m_HighlightedSprite = value; }
        public Sprite pressedSprite { get => m_PressedSprite; set => m_PressedSprite = value; }
        public Sprite selectedSprite { get => m_SelectedSprite; set => m_SelectedSprite = value; }
        public Sprite disabledSprite { get => m_DisabledSprite; set => m_DisabledSprite = value; }
    }

    public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler, ISelectHandler, IDeselectHandler
    {
        public enum Transition { None, ColorTint, SpriteSwap, Animation }

        [SerializeField] private Transition m_Transition = Transition.ColorTint;
        [SerializeField] private SpriteState m_SpriteState;
        [SerializeField] private bool m_Interactable = true;
        [SerializeField] private Graphic m_TargetGraphic;

        private bool isPointerInside;
        private bool isPointerDown;
        private bool hasSelection;

        public Transition transition
        {
            get => m_Transition;
            set { m_Transition = value; UpdateState(); }
        }

        public SpriteState spriteState
        {
            get => m_SpriteState;
            set { m_SpriteState = value; UpdateState(); }
        }

        public Graphic targetGraphic
        {
            get
            {
                if (m_TargetGraphic == null)
                    m_TargetGraphic = GetComponent<Graphic>();
                return m_TargetGraphic;
            }
            set { m_TargetGraphic = value; UpdateState(); }
        }

        public Image image
        {
            get => targetGraphic as Image;
            set => targetGraphic = value;
        }

        public bool interactable
        {
            get => m_Interactable;
            set
            {
                if (m_Interactable == value)
                    return;
                m_Interactable = value;
                if (!m_Interactable && hasSelection)
                    EventSystem.current.SetSelectedGameObject(null);
                UpdateState();
            }
        }

        public virtual bool IsInteractable()
        {
            if (!m_Interactable)
                return false;
            for (var t = transform; t != null; t = t.parent)
            {
                foreach (var group in t.GetComponents<CanvasGroup>())
                {
                    if (group.enabled && !group.interactable)
                        return false;
                    if (group.ignoreParentGroups)
                        return true;
                }
            }
            return true;
        }

        // As Unity's DoStateTransition for Transition.SpriteSwap (the other transitions change nothing kept as data).
        private void UpdateState()
        {
            if (m_Transition != Transition.SpriteSwap || image == null)
                return;
            Sprite sprite = null;
            if (!IsInteractable())
                sprite = m_SpriteState.disabledSprite;
            else if (isPointerDown && isPointerInside)
                sprite = m_SpriteState.pressedSprite;
            else if (hasSelection)
                sprite = m_SpriteState.selectedSprite;
            else if (isPointerInside)
                sprite = m_SpriteState.highlightedSprite;
            image.overrideSprite = sprite;
        }

        public virtual void Select()
        {
            var es = EventSystem.current;
            if (es.alreadySelecting)
                return;
            es.SetSelectedGameObject(gameObject);
        }

        public virtual void OnPointerDown(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left)
                return;
            if (IsInteractable())
                EventSystem.current.SetSelectedGameObject(gameObject, eventData);
            isPointerDown = true;
            UpdateState();
        }

        public virtual void OnPointerUp(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left)
                return;
            isPointerDown = false;
            UpdateState();
        }

        public virtual void OnPointerEnter(PointerEventData eventData)
        {
            isPointerInside = true;
            UpdateState();
        }

        public virtual void OnPointerExit(PointerEventData eventData)
        {
            isPointerInside = false;
            UpdateState();
        }

        public virtual void OnSelect(BaseEventData eventData)
        {
            hasSelection = true;
            UpdateState();
        }

        public virtual void OnDeselect(BaseEventData eventData)
        {
            hasSelection = false;
            UpdateState();
        }
    }
}
