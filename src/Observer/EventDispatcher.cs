/*
 * Passes each posted event to every listener registered for its ID. The dispatcher is made on
 * first use and lives in the current scene, so listeners go with the scene that registered them.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

namespace Observer
{
    public class EventDispatcher : MonoBehaviour
    {
        private static EventDispatcher instance;

        public static EventDispatcher Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new GameObject("EventDispatcher").AddComponent<EventDispatcher>();
                }
                return instance;
            }
        }

        private Dictionary<EventID, Action<Component, object>> listeners = new Dictionary<EventID, Action<Component, object>>();

        public void RegisterListener(EventID eventID, Action<Component, object> callback)
        {
            if (listeners.ContainsKey(eventID))
            {
                listeners[eventID] += callback;
            }
            else
            {
                listeners.Add(eventID, callback);
            }
        }

        public void PostEvent(EventID eventID, Component sender, object param)
        {
            Action<Component, object> callback;
            if (listeners.TryGetValue(eventID, out callback))
            {
                callback(sender, param);
            }
        }

        void OnDestroy()
        {
            if (instance == this)
            {
                instance = null;
            }
        }
    }
}
