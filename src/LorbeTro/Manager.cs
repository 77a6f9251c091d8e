/*
 * Base component for module managers. It keeps the Facade given to Initialize and reaches the
 * Facade's command registry and other managers through it. It turns events posted from any thread
 * into OnEventNotify calls during Execute. AddEvent appends under a lock, and Execute swaps the
 * filled list with a spare one under the same lock. It then delivers the taken events in posting
 * order outside the lock and clears that list for reuse. The engine's Awake and Start messages are
 * forwarded to OnLoaded and OnStart.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace LorbeTro
{
    /// <summary>
    /// 所有管理器的基类：挂载在主控制器物体上的场景组件。
    /// AddEvent可在任意线程调用，事件在主线程的Execute中依次派发到OnEventNotify。
    /// </summary>
    public abstract class Manager : MonoBehaviour, IManager
    {
        public virtual bool Initialize(Facade facade)
        {
            m_facade = facade;
            return true;
        }

        public virtual void Cleanup()
        { }

        public virtual void Startup()
        { }

        public virtual void Shutdown()
        { }

        /// <summary>
        /// 每帧由Facade调用，在主线程上派发AddEvent排队的事件
        /// </summary>
        public virtual void Execute()
        {
            lock (m_eventLocked)
            {
                // With nothing queued, the lists stay as they are and no handler runs.
                if (m_eventQueue.Count < 1) return;
                // The queue is swapped under the lock and delivered outside it, so a handler may
                // call AddEvent again; such events wait for the next frame.
                List<KeyValuePair<int, object>> events = m_eventQueue;
                m_eventQueue = m_eventDelivering;
                m_eventDelivering = events;
            }
            for (int i = 0; i < m_eventDelivering.Count; ++i)
            {
                OnEventNotify(m_eventDelivering[i].Key, m_eventDelivering[i].Value);
            }
            // Cleared in place so its capacity is reused; it becomes the receiving queue at the
            // next swap.
            m_eventDelivering.Clear();
        }

        public virtual void LateExecute()
        { }

        /// <summary>
        /// 输出当前模块管理器的数据列表
        /// </summary>
        public virtual void Dump()
        { }

        /// <summary>
        /// 投递事件（线程安全），在下一次Execute时派发
        /// </summary>
        public void AddEvent(int eventID, object data)
        {
            lock (m_eventLocked)
            {
                m_eventQueue.Add(new KeyValuePair<int, object>(eventID, data));
            }
        }

        /// <summary>
        /// Called once per queued event, in posting order; the default drops the event.
        /// </summary>
        protected virtual void OnEventNotify(int eventID, object data)
        { }

        protected virtual void OnLoaded()
        { }

        protected virtual void OnStart()
        { }

        /// <summary>
        /// 组件销毁时的响应（同时也是引擎的OnDestroy消息）
        /// </summary>
        protected virtual void OnDestroy()
        { }

        // Engine messages: Awake runs when the component is added, Start before its first frame.
        private void Awake()
        { OnLoaded(); }

        private void Start()
        { OnStart(); }

        protected void RegisterCommand(string messageName, Type commandType)
        { Facade.RegisterCommand(messageName, commandType); }

        protected void RemoveCommand(string messageName)
        { Facade.RemoveCommand(messageName); }

        protected void SendMessageCommand(string message, object body)
        { Facade.SendMessageCommand(message, body); }

        /// <summary>
        /// 初始化时传入的Facade，尚未初始化时取共享实例
        /// </summary>
        protected Facade Facade
        {
            // The fallback lets the helpers below reach a Facade even when they are called before
            // Initialize has stored one.
            get { return null != m_facade ? m_facade : Facade.SharedInstance(); }
        }

        protected ResourceManager ResourceManager
        {
            get { return Facade.ResourceManager; }
        }

        protected SceneManager SceneManager
        {
            get { return Facade.SceneManager; }
        }

        protected ThreadManager ThreadManager
        {
            get { return Facade.ThreadManager; }
        }

        private Facade m_facade = null;
        private readonly object m_eventLocked = new object();
        /// <summary>
        /// Only AddEvent and Execute touch m_eventQueue, both under m_eventLocked;
        /// m_eventDelivering is used only inside Execute.
        /// </summary>
        private List<KeyValuePair<int, object>> m_eventQueue = new List<KeyValuePair<int, object>>();
        private List<KeyValuePair<int, object>> m_eventDelivering = new List<KeyValuePair<int, object>>();
    }
}
