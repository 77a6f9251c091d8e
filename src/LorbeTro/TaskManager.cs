/*
 * Drives a list of IExecute handlers every frame: Execute runs each handler's Execute in list
 * order and then the Downloader singleton, and LateExecute runs each handler's LateExecute. The
 * list exists only between Initialize and Cleanup, so handlers must be added and removed in that
 * window.
 */
using System.Collections;
using System.Collections.Generic;

namespace LorbeTro
{
    public abstract class TaskManager : Manager
    {
        public override bool Initialize(Facade facade)
        {
            if (!base.Initialize(facade)) return false;

            m_taskHandlerList = new List<IExecute>();

            return true;
        }

        // 回收Manager
        public override void Cleanup()
        {
            base.Cleanup();

            m_taskHandlerList.Clear();
            m_taskHandlerList = null;
        }

        // 转储Manager内存数据
        public override void Dump()
        { }

        // 初始化
        protected override void OnLoaded()
        { }

        // 启动操作
        protected override void OnStart()
        { }

        // 销毁
        protected override void OnDestroy()
        { }

        public override void Execute()
        {
            base.Execute();

            // Handlers run in list order, then the Downloader is run once per frame.
            for (int i = 0; i < m_taskHandlerList.Count; ++i)
            {
                var task = m_taskHandlerList[i];
                task.Execute();
            }

            Downloader.Instance().Execute();
        }

        public override void LateExecute()
        {
            base.LateExecute();

            for (int i = 0; i < m_taskHandlerList.Count; ++i)
            {
                IExecute task = m_taskHandlerList[i];
                task.LateExecute();
            }
        }

        /// <summary>
        /// There is no duplicate check, so a handler added twice runs twice per frame.
        /// </summary>
        [NoToExport]
        public void AddTaskHandler(IExecute handler)
        { m_taskHandlerList.Add(handler); }

        /// <summary>
        /// Only the first matching entry is removed.
        /// </summary>
        [NoToExport]
        public void RemoveTaskHandler(IExecute handler)
        { m_taskHandlerList.Remove(handler); }

        private IList<IExecute> m_taskHandlerList = null;
    }
}
