// Plain stand-in of Unity UI's InputField (namespace UnityEngine.UI): no keyboard; the host sets text. Setting text
// raises onValueChanged when it changes. Select()/ActivateInputField() focus the field at once (Unity waits for the
// next frame): isFocused stays true until DeactivateInputField, another object is selected or the field is
// disabled; deactivating raises onEndEdit (when interactable). There is no caret.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class InputField : Selectable
    {
        [Serializable]
        public class SubmitEvent : UnityEvent<string> { }

        [Serializable]
        public class OnChangeEvent : UnityEvent<string> { }

        [SerializeField] private SubmitEvent m_OnEndEdit = new SubmitEvent();
        [SerializeField] private OnChangeEvent m_OnValueChanged = new OnChangeEvent();
        [SerializeField] protected string m_Text = string.Empty;

        private bool m_AllowInput;

        public SubmitEvent onEndEdit { get => m_OnEndEdit; }
        public OnChangeEvent onValueChanged { get => m_OnValueChanged; }

        public string text
        {
            get => m_Text;
            set => SetText(value);
        }

        public bool isFocused => m_AllowInput;

        private void SetText(string value)
        {
            if (m_Text == value)
                return;
            if (value == null)
                value = "";
            m_Text = value;

            m_OnValueChanged.Invoke(m_Text);
        }

        public void MoveTextEnd(bool shift)
        {
        }

        public void ActivateInputField()
        {
            if (!IsActive() || !IsInteractable())
                return;
            if (m_AllowInput)
                return;
            m_AllowInput = true;
        }

        public void DeactivateInputField()
        {
            if (!m_AllowInput)
                return;
            m_AllowInput = false;
            if (IsInteractable())
                m_OnEndEdit.Invoke(m_Text);
        }

        public override void OnSelect(BaseEventData eventData)
        {
            base.OnSelect(eventData);
            ActivateInputField();
        }

        public override void OnDeselect(BaseEventData eventData)
        {
            DeactivateInputField();
            base.OnDeselect(eventData);
        }

        void OnDisable()
        {
            DeactivateInputField();
        }
    }
}
