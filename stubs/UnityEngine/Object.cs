// Stand-in for UnityEngine's Object (the engine can't be had): name, Destroy
// (deferred to the end of the frame), DestroyImmediate, DontDestroyOnLoad and the engine's
// null rule (a destroyed object compares equal to null and converts to false).
using System;

namespace UnityEngine
{
    public class Object
    {
        string m_name = string.Empty;
        internal bool m_destroyed;
        internal bool m_destroyPending;

        public virtual string name { get { return m_name; } set { m_name = value; } }

        public override string ToString() { return IsNull(this) ? "null" : name + " (" + GetType().FullName + ")"; }

        internal static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_destroyed; }

        public static implicit operator bool(Object o) { return !IsNull(o); }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        /// <summary>Takes effect at the end of the current frame (PlayerLoop).</summary>
        public static void Destroy(Object obj)
        {
            if (IsNull(obj) || obj.m_destroyPending)
                return;
            obj.m_destroyPending = true;
            PlayerLoop.s_destroyQueue.Add(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (!IsNull(obj))
                obj.DestroyNow();
        }

        /// <summary>Moves the object's root into the scene that scene unloads leave alone.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (!IsNull(go))
                go.transform.root.gameObject.SetScene(SceneManagement.SceneManager.DontDestroyHandle());
        }

        internal virtual void DestroyNow() { m_destroyed = true; }
    }
}
