using System;
using UnityEngine;
using UnityEngine.UI;

namespace lib
{
    /// <summary>
    /// A pop-up with a title, a message, and confirm and cancel buttons. Confirm calls the callback;
    /// both close the window.
    /// </summary>
    public class PopupWindow : MonoBehaviour
    {
        public Text title;
        public Text message;
        public Button confirmButton;
        public Button cancelButton;

        public void Init(string titleText, string messageText, Action onConfirm)
        {
            title.text = titleText;
            message.text = messageText;
            confirmButton.onClick.AddListener(() => { onConfirm(); Close(); });
            cancelButton.onClick.AddListener(Close);
        }

        public void Close()
        {
            Destroy(gameObject);
        }
    }
}
