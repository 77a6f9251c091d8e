// Stand-in for DOTween's DG.Tweening (the library can't be had): DOTween.To tweens a float from
// the getter's value to an end value over a duration, one step a frame by game time (linear, the
// only ease), calling OnUpdate after each step and OnComplete after the last; Kill stops it. The
// steps run in the Update of a hidden "[DOTween]" object made with the first tween.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
    public enum Ease { Linear = 1 }

    public class Tweener
    {
        readonly DOSetter<float> m_setter;
        readonly float m_from, m_to, m_duration;
        float m_elapsed;
        bool m_active = true;
        TweenCallback m_onUpdate, m_onComplete;

        internal Tweener(float from, DOSetter<float> setter, float to, float duration)
        {
            m_from = from;
            m_setter = setter;
            m_to = to;
            m_duration = duration;
        }

        internal bool active { get { return m_active; } }
        public Tweener SetEase(Ease ease) { return this; }
        public Tweener OnUpdate(TweenCallback action) { m_onUpdate = action; return this; }
        public Tweener OnComplete(TweenCallback action) { m_onComplete = action; return this; }

        /// <summary>Stops the tween where it is, without completing it.</summary>
        public void Kill() { m_active = false; }

        internal void Step(float dt)
        {
            m_elapsed += dt;
            bool end = m_elapsed >= m_duration - 1e-5f;
            m_setter(end ? m_to : m_from + (m_to - m_from) * (m_elapsed / m_duration));
            m_onUpdate?.Invoke();
            if (end && m_active)
            {
                m_active = false;
                m_onComplete?.Invoke();
            }
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tweener> s_tweens = new List<Tweener>();
        static DOTweenComponent s_driver;

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            if (s_driver == null)
            {
                GameObject go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                s_driver = go.AddComponent<DOTweenComponent>();
            }
            Tweener t = new Tweener(getter(), setter, endValue, duration);
            s_tweens.Add(t);
            return t;
        }
    }

    class DOTweenComponent : MonoBehaviour
    {
        void Update()
        {
            foreach (Tweener t in DOTween.s_tweens.ToArray())
            {
                try
                {
                    if (t.active)
                        t.Step(Time.deltaTime);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
            DOTween.s_tweens.RemoveAll(t => !t.active);
        }

        void OnDestroy()
        {
            DOTween.s_tweens.Clear();
        }
    }
}
