using System;
using System.Collections.Generic;
using UnityEngine;

namespace lib
{
    /// <summary>
    /// Lazily created event bus. Every handler added for an event type is called, in the order
    /// added, when an event of exactly that type is dispatched.
    /// </summary>
    public class EventManager
    {
        public delegate void EventDelegate<T>(T e) where T : CustomEvent;

        private static EventManager instance;

        public static EventManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new EventManager();
                }
                return instance;
            }
        }

        // Each entry keeps the handler as given (to find it on removal) and a call that casts the event.
        private Dictionary<System.Type, List<KeyValuePair<Delegate, Action<CustomEvent>>>> listeners =
            new Dictionary<System.Type, List<KeyValuePair<Delegate, Action<CustomEvent>>>>();

        public void AddListener<T>(EventDelegate<T> handler) where T : CustomEvent
        {
            if (!listeners.ContainsKey(typeof(T)))
            {
                listeners[typeof(T)] = new List<KeyValuePair<Delegate, Action<CustomEvent>>>();
            }
            listeners[typeof(T)].Add(new KeyValuePair<Delegate, Action<CustomEvent>>(handler, e => handler((T)e)));
        }

        public void RemoveListener<T>(EventDelegate<T> handler) where T : CustomEvent
        {
            if (listeners.ContainsKey(typeof(T)))
            {
                int index = listeners[typeof(T)].FindIndex(l => l.Key.Equals(handler));
                if (index >= 0)
                {
                    listeners[typeof(T)].RemoveAt(index);
                }
            }
        }

        /// <summary>
        /// Handlers added during a dispatch wait for the next one; handlers removed during a
        /// dispatch are not called any more. Handlers of destroyed objects are dropped.
        /// </summary>
        public void Dispatch(CustomEvent e)
        {
            if (!listeners.ContainsKey(e.GetType()))
            {
                return;
            }
            List<KeyValuePair<Delegate, Action<CustomEvent>>> current = listeners[e.GetType()];
            current.RemoveAll(l => l.Key.Target is UnityEngine.Object o && o == null);
            foreach (var listener in current.ToArray())
            {
                if (current.Contains(listener))
                {
                    listener.Value(e);
                }
            }
        }
    }

    public class CustomEvent
    {
        public CustomEvent()
        {
        }
    }
}
