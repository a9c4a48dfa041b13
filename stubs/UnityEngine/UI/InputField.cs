// Plain stand-in of Unity UI's InputField (namespace UnityEngine.UI): no keyboard; the host sets text. Setting text
// (cut to characterLimit when above 0) raises onValueChanged when it changes and shows it in textComponent; the
// placeholder is enabled while the text is empty. Select()/ActivateInputField() focus the field at once (Unity
// waits for the next frame): isFocused stays true until DeactivateInputField, another object is selected or the
// field is disabled; deactivating raises onEndEdit (when interactable).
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

        [SerializeField] protected Text m_TextComponent;
        [SerializeField] protected Graphic m_Placeholder;
        [SerializeField] private int m_CharacterLimit = 0;
        [SerializeField] private bool m_ReadOnly;
        [SerializeField] private SubmitEvent m_OnEndEdit = new SubmitEvent();
        [SerializeField] private OnChangeEvent m_OnValueChanged = new OnChangeEvent();
        [SerializeField] protected string m_Text = string.Empty;

        private bool m_AllowInput;
        private int m_CaretPosition;
        private int m_CaretSelectPosition;

        public Text textComponent { get => m_TextComponent; set { m_TextComponent = value; UpdateLabel(); } }
        public Graphic placeholder { get => m_Placeholder; set { m_Placeholder = value; UpdateLabel(); } }
        public bool readOnly { get => m_ReadOnly; set => m_ReadOnly = value; }
        public SubmitEvent onEndEdit { get => m_OnEndEdit; set => m_OnEndEdit = value; }
        public OnChangeEvent onValueChanged { get => m_OnValueChanged; set => m_OnValueChanged = value; }

        public int characterLimit
        {
            get => m_CharacterLimit;
            set
            {
                m_CharacterLimit = Math.Max(0, value);
                if (m_CharacterLimit > 0 && m_Text.Length > m_CharacterLimit)
                    text = m_Text.Substring(0, m_CharacterLimit);
            }
        }

        public string text
        {
            get => m_Text;
            set => SetText(value);
        }

        public void SetTextWithoutNotify(string input) => SetText(input, false);

        public bool isFocused => m_AllowInput;

        public int caretPosition
        {
            get => m_CaretSelectPosition;
            set { selectionAnchorPosition = value; selectionFocusPosition = value; }
        }

        public int selectionAnchorPosition
        {
            get => m_CaretPosition;
            set => m_CaretPosition = Mathf.Clamp(value, 0, m_Text.Length);
        }

        public int selectionFocusPosition
        {
            get => m_CaretSelectPosition;
            set => m_CaretSelectPosition = Mathf.Clamp(value, 0, m_Text.Length);
        }

        private void SetText(string value, bool sendCallback = true)
        {
            if (m_Text == value)
                return;
            if (value == null)
                value = "";
            m_Text = m_CharacterLimit > 0 && value.Length > m_CharacterLimit ? value.Substring(0, m_CharacterLimit) : value;

            if (m_CaretPosition > m_Text.Length)
                m_CaretPosition = m_CaretSelectPosition = m_Text.Length;
            else if (m_CaretSelectPosition > m_Text.Length)
                m_CaretSelectPosition = m_Text.Length;

            if (sendCallback)
                m_OnValueChanged.Invoke(m_Text);
            UpdateLabel();
        }

        private void UpdateLabel()
        {
            if (m_TextComponent != null)
                m_TextComponent.text = m_Text;
            if (m_Placeholder != null)
                m_Placeholder.enabled = string.IsNullOrEmpty(m_Text);
        }

        public void MoveTextEnd(bool shift)
        {
            int position = m_Text.Length;
            if (shift)
            {
                m_CaretSelectPosition = position;
            }
            else
            {
                m_CaretPosition = position;
                m_CaretSelectPosition = position;
            }
        }

        public void MoveTextStart(bool shift)
        {
            if (shift)
            {
                m_CaretSelectPosition = 0;
            }
            else
            {
                m_CaretPosition = 0;
                m_CaretSelectPosition = 0;
            }
        }

        public void ActivateInputField()
        {
            if (!IsActive() || !IsInteractable())
                return;
            if (m_AllowInput)
                return;
            m_AllowInput = true;
            // Unity selects all the text on focus.
            m_CaretPosition = m_Text.Length;
            m_CaretSelectPosition = 0;
        }

        public void DeactivateInputField()
        {
            if (!m_AllowInput)
                return;
            m_AllowInput = false;
            m_CaretPosition = m_CaretSelectPosition = m_Text.Length;
            if (m_Placeholder != null)
                m_Placeholder.enabled = string.IsNullOrEmpty(m_Text);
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
