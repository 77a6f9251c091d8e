/*
 * Runs work on the thread pool and brings callbacks back to the main thread. RunAsync caps
 * concurrent pool work at a static limit shared by all instances, and it blocks the caller while
 * that limit is reached. QueueOnMainThread can be called from any thread and places actions into
 * locked lists, either to run immediately or after a delay in seconds of game time. Execute,
 * called on the main thread each tick, drains those lists.
 */
using System.Collections.Generic;
using System.Threading;
using UnityEngine;
using System;

namespace LorbeTro
{
    public abstract class ThreadManager : Manager
    {
        // The number of threads currently active
        private static int numThreads;
        // The maximum number of threads allowed to run at once
        private static int maxThreads = 8;

        protected override void OnLoaded()
        {
            Debugger.LogDebug("ThreadManager OnLoaded");
        }

        protected override void OnStart()
        {
        }

        protected override void OnDestroy()
        {
            Debugger.LogDebug("ThreadManager OnDestroy");
        }

        /// <summary>
        /// Starts the enumerator returned by Work as a coroutine; a null coroutine fails the
        /// assertion.
        /// </summary>
        public void DoWork(ICoroutine coroutine)
        {
            Debugger.Assert(null != coroutine);
            StartCoroutine(coroutine.Work());
        }

        public void DoRun(IRunnable runnable)

        { RunAsync(runnable.Run); }

        [NoToExport]
        public override void Execute()
        {
            base.Execute();

            // The count is read without the lock only as a quick check. The queued items are moved
            // to a second list under the lock and run after it is released, so a running action
            // can queue further actions without blocking, and those run on the next tick.
            if (_actions.Count > 0)
            {
                lock (_actions)
                {
                    _currentActions.Clear();
                    _currentActions.AddRange(_actions);
                    _actions.Clear();
                }
                for (int i = 0; i < _currentActions.Count; i++)
                {
                    _currentActions[i].action();
                }
            }

            if (_delayed.Count > 0)
            {
                lock (_delayed)
                {
                    _currentDelayed.Clear();
                    for (int i = 0; i < _delayed.Count; i++)
                    {
                        // An item is due once Time.time reaches its stored time. Due items are
                        // collected first and removed afterwards, because removing while indexing
                        // would skip entries.
                        if (_delayed[i].time <= Time.time)
                        {
                            _currentDelayed.Add(_delayed[i]);
                        }
                    }

                    for (int i = 0; i < _currentDelayed.Count; i++)
                    {
                        _delayed.Remove(_currentDelayed[i]);
                    }
                }

                for (int i = 0; i < _currentDelayed.Count; i++)
                {
                    _currentDelayed[i].action();
                }
            }
        }

        public void QueueOnMainThread(Action action)
        {
            QueueOnMainThread(action, 0f);
        }

        public void QueueOnMainThread(Action action, float time)
        {
            // A zero delay queues the action for the next Execute. Any other value, negative ones
            // included, goes to the delayed list; for example, a delay of 2 at Time.time 10
            // becomes due at 12.
            if (time != 0)
            {
                lock (_delayed)
                {
                    _delayed.Add(new DelayedQueueItem { time = Time.time + time, action = action });
                }
            }
            else
            {
                lock (_actions)
                {
                    _actions.Add(new NoDelayedQueueItem { action = action });
                }
            }
        }


        public Thread RunAsync(Action a)
        {
            // The caller sleeps in 100 ms steps until fewer than maxThreads pool items are
            // running, so this call can block the calling thread.
            while (numThreads >= maxThreads)
            {
                Thread.Sleep(100);
            }
            Interlocked.Increment(ref numThreads);
            ThreadPool.QueueUserWorkItem(RunAction, a);
            return null;
        }

        private static void RunAction(object action)
        {
            try
            {
                ((Action)action)();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            finally
            {
                // The count is released in finally, so an action that throws still frees its slot
                // after the exception is logged.
                Interlocked.Decrement(ref numThreads);
            }

        }

        public struct DelayedQueueItem
        {
            public float time;
            public Action action;
        }

        public struct NoDelayedQueueItem
        {
            public Action action;
        }

        private List<NoDelayedQueueItem> _currentActions = new List<NoDelayedQueueItem>();
        private List<NoDelayedQueueItem> _actions = new List<NoDelayedQueueItem>();
        private List<DelayedQueueItem> _delayed = new List<DelayedQueueItem>();
        private List<DelayedQueueItem> _currentDelayed = new List<DelayedQueueItem>();
    }
}
