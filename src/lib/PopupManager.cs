using System;
using System.Collections.Generic;
using UnityEngine;

namespace lib
{
    /// <summary>
    /// Opens pop-ups from its prefabs (found by name) under its own transform.
    /// </summary>
    public class PopupManager : MonoBehaviour
    {
        public static PopupManager Instance;

        public List<GameObject> popupPrefabs;

        void Awake()
        {
            Instance = this;
        }

        /// <summary>
        /// onConfirm is called when the user confirms. The callers always pass true as the last
        /// argument; nothing here depends on it.
        /// </summary>
        public PopupWindow popUp(string prefabName, string title, string message, Action onConfirm, bool flag)
        {
            GameObject popup = Instantiate(popupPrefabs.Find(p => p.name == prefabName), transform);
            PopupWindow window = popup.GetComponent<PopupWindow>();
            window.Init(title, message, onConfirm);
            return window;
        }
    }
}
