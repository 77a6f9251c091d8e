// Stand-in for FairyGUI's event classes (FairyGUI can't be had): EventDispatcher, EventListener,
// EventContext and the two callback delegates. Nothing is dispatched by input; hosts and tests fire
// a listener with Call (e.g. button.onClick.Call() is a click).
using System.Collections.Generic;

namespace FairyGUI
{
    public delegate void EventCallback0();
    public delegate void EventCallback1(EventContext context);

    /// <summary>
    /// Base of everything that owns listeners.
    /// </summary>
    public class EventDispatcher
    {
    }

    /// <summary>
    /// What a callback of type EventCallback1 receives (only handed on here).
    /// </summary>
    public class EventContext
    {
    }

    /// <summary>
    /// Ordered list of callbacks for one event type of one dispatcher.
    /// </summary>
    public class EventListener
    {
        List<EventCallback0> m_callbacks = new List<EventCallback0>();

        public void Remove(EventCallback0 callback) { m_callbacks.Remove(callback); }

        /// <summary>
        /// Replaces every callback with this one (null leaves none).
        /// </summary>
        public void Set(EventCallback0 callback)
        {
            Clear();
            if (callback != null)
                m_callbacks.Add(callback);
        }

        public void Clear() { m_callbacks.Clear(); }

        /// <summary>
        /// Fires the event: every callback runs in the order added, on a copy of the list, so a
        /// callback may add or remove callbacks. Returns false when there was none.
        /// </summary>
        public bool Call()
        {
            if (m_callbacks.Count == 0)
                return false;
            foreach (EventCallback0 c in m_callbacks.ToArray())
                c();
            return true;
        }
    }
}
