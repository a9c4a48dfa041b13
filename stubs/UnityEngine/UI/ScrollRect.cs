// Plain stand-in of Unity UI's ScrollRect (namespace UnityEngine.UI): with no layout, the normalized scroll
// positions are kept as data (0..1; horizontal 0 = left, vertical 1 = top, as in Unity; a new one is at the top
// left) and onValueChanged is raised when they change; content is not moved.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour
    {
        [Serializable]
        public class ScrollRectEvent : UnityEvent<Vector2> { }

        [SerializeField] private RectTransform m_Content;
        [SerializeField] private bool m_Horizontal = true;
        [SerializeField] private bool m_Vertical = true;
        [SerializeField] private RectTransform m_Viewport;
        [SerializeField] private ScrollRectEvent m_OnValueChanged = new ScrollRectEvent();
        [SerializeField] private Vector2 m_NormalizedPosition = new Vector2(0f, 1f);

        public RectTransform content { get => m_Content; set => m_Content = value; }
        public bool horizontal { get => m_Horizontal; set => m_Horizontal = value; }
        public bool vertical { get => m_Vertical; set => m_Vertical = value; }
        public RectTransform viewport { get => m_Viewport; set => m_Viewport = value; }
        public Vector2 velocity { get; set; }

        public ScrollRectEvent onValueChanged
        {
            get => m_OnValueChanged;
            set => m_OnValueChanged = value;
        }

        public Vector2 normalizedPosition
        {
            get => m_NormalizedPosition;
            set { SetNormalizedPosition(value.x, 0); SetNormalizedPosition(value.y, 1); }
        }

        public float horizontalNormalizedPosition
        {
            get => m_NormalizedPosition.x;
            set => SetNormalizedPosition(value, 0);
        }

        public float verticalNormalizedPosition
        {
            get => m_NormalizedPosition.y;
            set => SetNormalizedPosition(value, 1);
        }

        public void StopMovement()
        {
            velocity = Vector2.zero;
        }

        protected virtual void SetNormalizedPosition(float value, int axis)
        {
            value = Mathf.Clamp01(value);
            var p = m_NormalizedPosition;
            if ((axis == 0 ? p.x : p.y) == value)
                return;
            m_NormalizedPosition = axis == 0 ? new Vector2(value, p.y) : new Vector2(p.x, value);
            m_OnValueChanged.Invoke(m_NormalizedPosition);
        }
    }
}
