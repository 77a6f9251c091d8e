// Stand-in for UnityEngine's Component and Behaviour (the engine can't be had): the owner
// GameObject, lookups through it, the tag test, and the enabled flag with OnEnable/OnDisable.
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        /// <summary>Set by GameObject while it constructs a component, so even constructors see their owner.</summary>
        [ThreadStatic] internal static GameObject s_owner;
        internal GameObject m_gameObject;

        public Component() { m_gameObject = s_owner; }

        public GameObject gameObject { get { return m_gameObject; } }
        public Transform transform { get { return m_gameObject?.transform; } }
        public override string name { get { return m_gameObject?.name; } set { if (m_gameObject != null) m_gameObject.name = value; } }

        public bool CompareTag(string tag) { return m_gameObject.CompareTag(tag); }
        public T GetComponent<T>() { return m_gameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() { return m_gameObject.GetComponents<T>(); }

        /// <summary>The owner became active in the hierarchy (or the component was added to an active one).</summary>
        internal virtual void Activate() { }
        internal virtual void Deactivate() { }
        internal virtual void OnDestroyed() { }

        internal override void DestroyNow()
        {
            if (m_destroyed || (this is Transform && !m_gameObject.m_dying))
                return;
            if (m_gameObject.activeInHierarchy)
                Deactivate();
            OnDestroyed();
            m_destroyed = true;
            m_gameObject.RemoveComponent(this);
        }
    }

    public class Behaviour : Component
    {
        bool m_enabled = true;
        internal bool m_awake;

        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled == value)
                    return;
                bool live = m_awake && !m_destroyed && m_gameObject != null && m_gameObject.activeInHierarchy;
                if (live && !value)
                    Deactivate();
                m_enabled = value;
                if (live && value)
                    Activate();
            }
        }

        internal override void Activate() { m_awake = true; }
    }
}
