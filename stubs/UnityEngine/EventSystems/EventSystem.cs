// Plain stand-in of Unity's EventSystem (namespace UnityEngine.EventSystems): keeps the selected object and sends
// select/deselect events. There is no input module: the host sends pointer events through PointerHost.
// current is the first enabled EventSystem; if the scene has none, one is made on first use.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
        private static readonly List<EventSystem> m_EventSystems = new List<EventSystem>();

        private GameObject m_CurrentSelected;
        private bool m_SelectionGuard;
        private BaseEventData m_DummyData;
        /// <summary>
        /// Not a Unity member: holds the one PointerEventData that PointerHost keeps between calls,
        /// made on first use there.
        /// </summary>
        internal PointerEventData m_HostPointer;

        public static EventSystem current
        {
            get
            {
                m_EventSystems.RemoveAll(e => e == null);
                if (m_EventSystems.Count == 0)
                {
                    var created = new GameObject("EventSystem").AddComponent<EventSystem>();
                    if (!m_EventSystems.Contains(created))
                        m_EventSystems.Add(created);
                }
                return m_EventSystems[0];
            }
        }

        public GameObject currentSelectedGameObject => m_CurrentSelected;

        public bool alreadySelecting => m_SelectionGuard;

        /// <summary>
        /// Unity passes the event system into this cached data; here BaseEventData is made without
        /// one.
        /// </summary>
        private BaseEventData baseEventDataCache => m_DummyData ??= new BaseEventData();

        public void SetSelectedGameObject(GameObject selected, BaseEventData pointer)
        {
            if (m_SelectionGuard)
            {
                Debug.LogError("Attempting to select " + selected + "while already selecting an object.");
                return;
            }

            m_SelectionGuard = true;
            if (selected == m_CurrentSelected)
            {
                m_SelectionGuard = false;
                return;
            }

            ExecuteEvents.Execute(m_CurrentSelected, pointer, ExecuteEvents.deselectHandler);
            m_CurrentSelected = selected;
            ExecuteEvents.Execute(m_CurrentSelected, pointer, ExecuteEvents.selectHandler);
            m_SelectionGuard = false;
        }

        public void SetSelectedGameObject(GameObject selected)
        {
            SetSelectedGameObject(selected, baseEventDataCache);
        }

        void OnEnable()
        {
            if (!m_EventSystems.Contains(this))
                m_EventSystems.Add(this);
        }

        void OnDisable()
        {
            m_EventSystems.Remove(this);
        }
    }
}
