using System;
using System.Collections.Generic;
using UnityEngine;

namespace DemoObserver
{
    /// <summary>
    /// Posts game events to the behaviours that registered for them; a listener whose object is
    /// gone is skipped.
    /// </summary>
    public static class EventDispatcher
    {
        private static readonly Dictionary<EventID, List<KeyValuePair<MonoBehaviour, Action<object>>>> m_Listeners =
            new Dictionary<EventID, List<KeyValuePair<MonoBehaviour, Action<object>>>>();

        public static void RegisterListener(this MonoBehaviour listener, EventID id, Action<object> callback)
        {
            if (!m_Listeners.ContainsKey(id))
            {
                m_Listeners[id] = new List<KeyValuePair<MonoBehaviour, Action<object>>>();
            }
            m_Listeners[id].Add(new KeyValuePair<MonoBehaviour, Action<object>>(listener, callback));
        }

        public static void RemoveListener(this MonoBehaviour listener, EventID id)
        {
            if (m_Listeners.ContainsKey(id))
            {
                m_Listeners[id].RemoveAll(item => item.Key == listener);
            }
        }

        public static void PostEvent(this MonoBehaviour sender, EventID id, object param = null)
        {
            if (!m_Listeners.ContainsKey(id))
            {
                return;
            }
            foreach (var item in m_Listeners[id].ToArray())
            {
                if (item.Key != null)
                {
                    item.Value(param);
                }
            }
        }
    }
}
