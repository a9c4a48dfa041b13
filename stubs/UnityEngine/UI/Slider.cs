// Plain stand-in of Unity UI's Slider (namespace UnityEngine.UI): value is kept within 0..maxValue and a change raises
// onValueChanged (SetValueWithoutNotify does not); no fill or handle is moved.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Slider : Selectable
    {
        [Serializable]
        public class SliderEvent : UnityEvent<float> { }

        [SerializeField] private float m_MaxValue = 1f;
        [SerializeField] protected float m_Value;

        public SliderEvent onValueChanged = new SliderEvent();

        public float maxValue
        {
            get => m_MaxValue;
            set { if (m_MaxValue != value) { m_MaxValue = value; Set(m_Value); } }
        }

        public virtual float value
        {
            get => m_Value;
            set => Set(value);
        }

        public virtual void SetValueWithoutNotify(float input)
        {
            Set(input, false);
        }

        private float ClampValue(float input)
        {
            float newValue = Mathf.Clamp(input, 0f, maxValue);
            return newValue;
        }

        protected virtual void Set(float input, bool sendCallback = true)
        {
            float newValue = ClampValue(input);
            if (m_Value == newValue)
                return;
            m_Value = newValue;
            if (sendCallback)
                onValueChanged.Invoke(newValue);
        }
    }
}
