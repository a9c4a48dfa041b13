// Plain stand-in of Unity UI's Scrollbar (namespace UnityEngine.UI): value in 0..1; onValueChanged is raised when the
// value changes. No handle is moved.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Scrollbar : Selectable
    {
        [Serializable]
        public class ScrollEvent : UnityEvent<float> { }

        [SerializeField] private float m_Value;
        [SerializeField] private ScrollEvent m_OnValueChanged = new ScrollEvent();

        public float value
        {
            get => m_Value;
            set => Set(Mathf.Clamp01(value));
        }

        public ScrollEvent onValueChanged
        {
            get => m_OnValueChanged;
        }

        private void Set(float input)
        {
            float currentValue = m_Value;
            m_Value = input;
            if (currentValue == value)
                return;
            m_OnValueChanged.Invoke(value);
        }
    }
}
