// Stand-in for UnityEngine's GameObject (the engine can't be had): components created by
// reflection, Awake at once on active objects (deferred until SetActive(true) otherwise),
// Find over live active objects, tags, layers, activation and scene membership.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> s_all = new List<GameObject>();
        internal readonly List<Component> m_components = new List<Component>();
        Transform m_transform;
        bool m_active = true;
        internal int m_scene;
        internal bool m_asset;
        internal bool m_dying;

        public GameObject(string name) : this(name, false) { }

        /// <summary>An asset (a loaded prefab) is in no scene and never active in the hierarchy.</summary>
        internal GameObject(string name, bool asset)
        {
            this.name = name;
            m_asset = asset;
            m_transform = (Transform)Attach(typeof(Transform));
            if (!asset)
            {
                m_scene = SceneManagement.SceneManager.ActiveHandle();
                s_all.Add(this);
            }
        }

        public Transform transform { get { return m_transform; } }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// Any string is kept as the tag here, whereas Unity throws when the tag being set is not
        /// defined in its tag list.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        /// <summary>
        /// Any int is kept as the layer here, whereas Unity accepts only 0 to 31 and logs an error
        /// for anything else.
        /// </summary>
        public int layer { get; set; }
        public bool activeSelf { get { return m_active; } }
        public bool activeInHierarchy
        {
            get { return m_active && !m_asset && !m_dying && !m_destroyed && (m_transform.m_parent == null || m_transform.m_parent.gameObject.activeInHierarchy); }
        }
        public SceneManagement.Scene scene { get { return new SceneManagement.Scene(m_scene); } }

        public bool CompareTag(string tag) { return this.tag == tag; }

        /// <summary>Finds a live, active object by name.</summary>
        public static GameObject Find(string name)
        {
            // Names are compared whole here, so a path such as "Parent/Child" finds nothing,
            // whereas Unity walks down the hierarchy when the name contains a '/'.
            foreach (GameObject go in s_all)
                if (!go.m_destroyed && go.name == name && go.activeInHierarchy)
                    return go;
            return null;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            if (type == typeof(Canvas) || typeof(RectTransform).IsAssignableFrom(type) || type.IsSubclassOf(typeof(Canvas)))
                MakeRectTransform();
            if (typeof(Transform).IsAssignableFrom(type))
                return m_transform;
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type t in req.types)
                    if (t != null && GetComponent(t) == null)
                        AddComponent(t);
            Component c = Attach(type);
            if (activeInHierarchy)
                c.Activate();
            return c;
        }

        Component Attach(Type type)
        {
            Component.s_owner = this;
            Component c;
            try { c = (Component)Activator.CreateInstance(type, true); }
            finally { Component.s_owner = null; }
            c.m_gameObject = this;
            m_components.Add(c);
            if (c is MonoBehaviour mb)
                PlayerLoop.s_behaviours.Add(mb);
            return c;
        }

        void MakeRectTransform()
        {
            if (m_transform is RectTransform)
                return;
            Transform old = m_transform;
            RectTransform rt = (RectTransform)Attach(typeof(RectTransform));
            m_components.Remove(rt);
            m_components[0] = rt;
            rt.m_parent = old.m_parent;
            rt.m_children.AddRange(old.m_children);
            rt.localPosition = old.localPosition;
            rt.localRotation = old.localRotation;
            rt.localScale = old.localScale;
            if (old.m_parent != null)
                old.m_parent.m_children[old.m_parent.m_children.IndexOf(old)] = rt;
            foreach (Transform child in rt.m_children)
                child.m_parent = rt;
            old.m_destroyed = true;
            m_transform = rt;
        }

        public T GetComponent<T>() { return GetComponent(typeof(T)) is T c ? c : default(T); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_components)
                if (!c.m_destroyed && type.IsInstanceOfType(c))
                    return c;
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in m_components)
                if (!c.m_destroyed && c is T t)
                    list.Add(t);
            return list.ToArray();
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            Collect(m_transform, includeInactive, list);
            return list.ToArray();
        }

        static void Collect<T>(Transform t, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !t.gameObject.activeInHierarchy)
                return;
            list.AddRange(t.gameObject.GetComponents<T>());
            foreach (Transform child in t.m_children)
                Collect(child, includeInactive, list);
        }

        public void SetActive(bool value)
        {
            if (m_active == value)
                return;
            bool was = activeInHierarchy;
            m_active = value;
            if (was != activeInHierarchy)
                Propagate(!was);
        }

        /// <summary>Sends the activation change down every child whose own flag is set.</summary>
        internal void Propagate(bool active)
        {
            foreach (Component c in m_components.ToArray())
            {
                if (c.m_destroyed)
                    continue;
                if (active)
                    c.Activate();
                else
                    c.Deactivate();
            }
            foreach (Transform child in m_transform.m_children.ToArray())
                if (child.gameObject.m_active)
                    child.gameObject.Propagate(active);
        }

        internal void SetScene(int handle)
        {
            m_scene = handle;
            foreach (Transform child in m_transform.m_children)
                child.gameObject.SetScene(handle);
        }

        /// <summary>OnDisable across the subtree, then children and own components go (OnDestroy).</summary>
        internal override void DestroyNow()
        {
            if (m_destroyed || m_dying)
                return;
            if (activeInHierarchy)
                Propagate(false);
            m_dying = true;
            foreach (Transform child in m_transform.m_children.ToArray())
                child.gameObject.DestroyNow();
            foreach (Component c in m_components.ToArray())
                c.DestroyNow();
            m_transform.SetParent(null, false);
            m_destroyed = true;
            s_all.Remove(this);
        }

        internal void RemoveComponent(Component c)
        {
            m_components.Remove(c);
        }
    }
}
