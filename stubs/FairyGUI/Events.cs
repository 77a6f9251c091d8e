// Stand-in for FairyGUI's event classes (FairyGUI can't be had): EventDispatcher, EventListener,
// EventContext and the two callback delegates. Nothing is dispatched by input; hosts and tests fire
// a listener with Call (e.g. button.onClick.Call() is a click).
using System;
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
    /// What a callback of type EventCallback1 receives.
    /// </summary>
    public class EventContext
    {
        public EventDispatcher sender;
        public string type;
        public object data;
    }

    /// <summary>
    /// Ordered list of callbacks for one event type of one dispatcher. A callback is held once:
    /// adding it again does nothing.
    /// </summary>
    public class EventListener
    {
        List<Delegate> m_callbacks = new List<Delegate>();

        public EventListener(EventDispatcher owner, string type)
        {
            this.owner = owner;
            this.type = type;
        }

        public EventDispatcher owner { get; private set; }
        public string type { get; private set; }
        public bool isEmpty { get { return m_callbacks.Count == 0; } }

        public void Add(EventCallback0 callback) { AddDelegate(callback); }
        public void Add(EventCallback1 callback) { AddDelegate(callback); }
        public void Remove(EventCallback0 callback) { m_callbacks.Remove(callback); }
        public void Remove(EventCallback1 callback) { m_callbacks.Remove(callback); }

        /// <summary>
        /// Replaces every callback with this one (null leaves none).
        /// </summary>
        public void Set(EventCallback0 callback) { Clear(); AddDelegate(callback); }
        public void Set(EventCallback1 callback) { Clear(); AddDelegate(callback); }

        public void Clear() { m_callbacks.Clear(); }

        /// <summary>
        /// Fires the event: every callback runs in the order added, on a copy of the list, so a
        /// callback may add or remove callbacks. Returns false when there was none.
        /// </summary>
        public bool Call(object data = null)
        {
            if (m_callbacks.Count == 0)
                return false;
            EventContext context = new EventContext();
            context.sender = owner;
            context.type = type;
            context.data = data;
            foreach (Delegate d in m_callbacks.ToArray())
            {
                if (d is EventCallback0 c0)
                    c0();
                else
                    ((EventCallback1)d)(context);
            }
            return true;
        }

        void AddDelegate(Delegate callback)
        {
            if (callback != null && !m_callbacks.Contains(callback))
                m_callbacks.Add(callback);
        }
    }
}
