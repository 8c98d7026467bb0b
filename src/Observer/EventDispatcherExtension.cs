/*
 * Lets any MonoBehaviour reach the EventDispatcher singleton with extension syntax; posting passes
 * the calling behaviour as the sender.
 */
using System;

using UnityEngine;

namespace Observer
{
    public static class EventDispatcherExtension
    {
        //
        // Registers the listener.
        //
        public static void RegisterListener(this MonoBehaviour sender ,
        EventID eventID, Action<UnityEngine.Component, object> callback)
        {
            // The sender is not forwarded here; listeners register by event ID alone.
            EventDispatcher.Instance.RegisterListener(eventID, callback);
        }
        // Registers a listener that only takes the posted param.
        public static void RegisterListener(this MonoBehaviour sender, EventID eventID, Action<object> callback)
        {
            EventDispatcher.Instance.RegisterListener(eventID, (s, param) => callback(param));
        }
        //
        // Posts the event.
        //
        public static void PostEvent(this MonoBehaviour sender, EventID eventID,
        object param)
        {
            EventDispatcher.Instance.PostEvent(eventID, sender, param);
        }
        public static void PostEvent(this MonoBehaviour sender, EventID eventID)
        {
            // Posts with a null param, for events that carry no payload.
            EventDispatcher.Instance.PostEvent(eventID, sender, null);
        }
    }
}
