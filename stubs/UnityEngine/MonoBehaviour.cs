// Stand-in for UnityEngine's MonoBehaviour (the engine can't be had): messages (Awake, Start,
// Update, OnDestroy, ...) found by reflection on the concrete type, private and inherited ones
// included, and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        static readonly Dictionary<(Type, string, int), MethodInfo> s_messages = new Dictionary<(Type, string, int), MethodInfo>();
        internal bool m_started;

        public Coroutine StartCoroutine(IEnumerator routine) { return Coroutines.Start(this, routine); }

        internal override void Activate()
        {
            if (!m_awake)
            {
                m_awake = true;
                RunMessage("Awake");
            }
            if (enabled && !m_destroyed)
                RunMessage("OnEnable");
        }

        internal override void Deactivate()
        {
            if (m_awake && enabled)
                RunMessage("OnDisable");
        }

        internal override void OnDestroyed()
        {
            if (m_awake)
                RunMessage("OnDestroy");
        }

        /// <summary>Calls the named message if the concrete type (or a base below MonoBehaviour) declares it.
        /// An exception is logged, as the engine does, and does not reach the caller.</summary>
        internal bool RunMessage(string message, params object[] args)
        {
            MethodInfo method = FindMessage(GetType(), message, args.Length);
            if (method == null)
                return false;
            try
            {
                method.Invoke(this, method.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            return true;
        }

        static MethodInfo FindMessage(Type type, string message, int argc)
        {
            lock (s_messages)
            {
                if (s_messages.TryGetValue((type, message, argc), out MethodInfo found))
                    return found;
                for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (m.Name == message && !m.IsGenericMethodDefinition && (m.GetParameters().Length == argc || m.GetParameters().Length == 0) && (found == null || m.GetParameters().Length == argc))
                            found = m;
                s_messages[(type, message, argc)] = found;
                return found;
            }
        }
    }
}
