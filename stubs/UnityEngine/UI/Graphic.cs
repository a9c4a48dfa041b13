// Plain stand-in of Unity UI's Graphic (namespace UnityEngine.UI): the base of Text, Image and RawImage; nothing is
// drawn, the graphic keeps its colour and raycast flag as data.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        [SerializeField] protected Color m_Color = Color.white;
        [SerializeField] private bool m_RaycastTarget = true;

        public virtual Color color
        {
            get => m_Color;
            set => m_Color = value;
        }

        public virtual bool raycastTarget
        {
            get => m_RaycastTarget;
            set => m_RaycastTarget = value;
        }

        public RectTransform rectTransform => transform as RectTransform ?? GetComponent<RectTransform>();
    }
}
