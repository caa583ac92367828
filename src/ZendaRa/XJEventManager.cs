using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ZendaRa
{
    public enum XJEventType
    {
        GAME_WIN,
        GAME_FAIL,
        BASE_IS_BEING_ATTACK,
        CHARACTER_DEAD,
        CHANGE_BLOOD,
        CHANGE_ENERGY,
        CHANGE_GOLD,
        CHANGE_DIAMOND,
        START_LA_GONG,
        ARCHERY_SHOOT_OUT,
        WATCHADS_END,
        IAP_EVENT,
    }

    /// <summary>
    /// Game-wide notifications. Listeners are called in the order they were added; a listener may
    /// add or remove listeners while it runs.
    /// </summary>
    public class XJEventManager
    {
        private Dictionary<XJEventType, List<EventHandler>> listeners = new Dictionary<XJEventType, List<EventHandler>>();

        public void AddListener(XJEventType type, EventHandler handler)
        {
            List<EventHandler> list;
            if (!listeners.TryGetValue(type, out list))
            {
                list = new List<EventHandler>();
                listeners[type] = list;
            }
            list.Add(handler);
        }

        public void RemoveListener(XJEventType type, EventHandler handler)
        {
            List<EventHandler> list;
            if (listeners.TryGetValue(type, out list))
            {
                list.Remove(handler);
            }
        }

        public void PostNotification(XJEventType type, object sender, EventArgs args)
        {
            List<EventHandler> list;
            if (listeners.TryGetValue(type, out list))
            {
                foreach (var handler in list.ToArray())
                {
                    handler(sender, args);
                }
            }
        }

        /// <summary>
        /// Posts after the given seconds of game time, counted by a coroutine on host.
        /// </summary>
        public void PostNotificationDelay(XJEventType type, object sender, EventArgs args, MonoBehaviour host, float seconds)
        {
            host.StartCoroutine(PostLater(type, sender, args, seconds));
        }

        private IEnumerator PostLater(XJEventType type, object sender, EventArgs args, float seconds)
        {
            yield return new WaitForSeconds(seconds);
            PostNotification(type, sender, args);
        }
    }
}
