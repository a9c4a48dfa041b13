// Plain stand-in of Unity UI's Scrollbar (namespace UnityEngine.UI): value in 0..1 (stepped by numberOfSteps when
// above 1), size in 0..1; onValueChanged is raised when the value changes. No handle is moved.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Scrollbar : Selectable
    {
        [Serializable]
        public class ScrollEvent : UnityEvent<float> { }

        [SerializeField] private float m_Value;
        [SerializeField] private float m_Size = 0.2f;
        [SerializeField] private int m_NumberOfSteps = 0;
        [SerializeField] private ScrollEvent m_OnValueChanged = new ScrollEvent();

        public float value
        {
            get
            {
                float val = m_Value;
                if (m_NumberOfSteps > 1)
                    val = Mathf.Round(val * (m_NumberOfSteps - 1)) / (m_NumberOfSteps - 1);
                return val;
            }
            set => Set(Mathf.Clamp01(value));
        }

        public virtual void SetValueWithoutNotify(float input) => Set(Mathf.Clamp01(input), false);

        public float size
        {
            get => m_Size;
            set => m_Size = Mathf.Clamp01(value);
        }

        public int numberOfSteps
        {
            get => m_NumberOfSteps;
            set { if (m_NumberOfSteps != value) { m_NumberOfSteps = value; Set(m_Value); } }
        }

        public ScrollEvent onValueChanged
        {
            get => m_OnValueChanged;
            set => m_OnValueChanged = value;
        }

        private void Set(float input, bool sendCallback = true)
        {
            float currentValue = m_Value;
            m_Value = input;
            if (currentValue == value)
                return;
            if (sendCallback)
                m_OnValueChanged.Invoke(value);
        }
    }
}
