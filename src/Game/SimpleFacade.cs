/*
 * Singleton Facade that registers fifteen named managers on creation and removes them on Destroy.
 * Instance uses double-checked locking on m_locked. If Initialize fails, no instance is stored and
 * the next call tries again. Restartup queues a shutdown-and-startup of the GameController on the
 * object named MAIN_CONTROLLER onto the main thread.
 */
using UnityEngine;
using LorbeTro;

namespace Game
{
	/// <summary>
	/// Simple Facade.
	/// </summary>
	public sealed class SimpleFacade : Facade
	{
		// 静态局部变量.
		private static SimpleFacade m_instance = null;
		/// <summary>
		/// Lock object used only by Instance to guard creation.
		/// </summary>
		private static object m_locked = new object();

		private SimpleFacade()
		{
			// do nothing
		}
		
		/// <summary>
		/// Finalizes an instance of the <see cref="Game.SimpleFacade" /> class.
		/// </summary>
		~SimpleFacade()
		{
		}

        /// <summary>
        /// Initiliaze this instance.
        /// </summary>
        protected override bool Initialize()
		{
 			// When the base fails, this returns before any manager is registered.
 			if (!base.Initialize())
			{
				return false;
			}

			// These name strings are the keys that Cleanup passes to RemoveManager, so the two
			// lists must match.
			base.RegisterManager <__DeviceManager>("DEVICE_MANAGER");
			base.RegisterManager <__LogManager>("LOG_MANAGER");
            base.RegisterManager<__LuaManager>("LUA_MANAGER");
			base.RegisterManager <__GuiManager>("GUI_MANAGER");
			base.RegisterManager <__SceneManager>("SCENE_MANAGER");
			base.RegisterManager <__ObjectManager>("OBJECT_MANAGER");
			base.RegisterManager <__TouchManager>("TOUCH_MANAGER");
			base.RegisterManager <__TimerManager>("TIMER_MANAGER");
			base.RegisterManager <__ThreadManager>("THREAD_MANAGER");
			base.RegisterManager <__TaskManager>("TASK_MANAGER");
			base.RegisterManager <__NetworkManager>("NETWORK_MANAGER");
			base.RegisterManager <__SoundManager>("SOUND_MANAGER");
			base.RegisterManager <__ResourceManager>("RESOURCE_MANAGER");
			base.RegisterManager <__DatabaseManager>("DATABASE_MANAGER");
			base.RegisterManager <__DatastreamManager>("DATASTREAM_MANAGER");
            
            return(true);
		}

        /// <summary>
        /// Cleanup this instance.
        /// </summary>
        protected override void Cleanup()
		{
			// Managers are removed in registration order, and the base Cleanup runs last.
			base.RemoveManager("DEVICE_MANAGER");
			base.RemoveManager("LOG_MANAGER");
            base.RemoveManager("LUA_MANAGER");
			base.RemoveManager("GUI_MANAGER");
			base.RemoveManager("SCENE_MANAGER");
			base.RemoveManager("OBJECT_MANAGER");
			base.RemoveManager("TOUCH_MANAGER");
			base.RemoveManager("TIMER_MANAGER");
			base.RemoveManager("THREAD_MANAGER");
			base.RemoveManager("TASK_MANAGER");
			base.RemoveManager("NETWORK_MANAGER");
			base.RemoveManager("SOUND_MANAGER");
			base.RemoveManager("RESOURCE_MANAGER");
			base.RemoveManager("DATABASE_MANAGER");
			base.RemoveManager("DATASTREAM_MANAGER");
            
            base.Cleanup();            
		}

		/// <summary>
		/// Instance this instance.
		/// </summary>
		public static SimpleFacade Instance()
		{
			// The outer check avoids taking the lock once an instance exists. The inner check
			// stops two threads from both creating one.
			if (m_instance == null)	
			{
				lock(m_locked)
				{
					if (m_instance == null)	
					{
						SimpleFacade pInstance = new SimpleFacade();
						if(pInstance.Initialize())	
						{
							m_instance = pInstance;
						}
					}				
				}
			}
			
			return(m_instance);
		}
		
		/// <summary>
		/// Destroy this instance.
		/// </summary>
		public static void Destroy()
		{
			if (m_instance != null)
			{
				m_instance.Cleanup();
				// After this, the next Instance call builds and initializes a fresh facade.
				m_instance = null;
			}
		}

        /// <summary>
        /// 游戏重新启动
        /// </summary>
        public override void Restartup()
        {
            // The restart is deferred to the main thread because Unity object APIs must run there.
            base.ThreadManager.QueueOnMainThread(RawRestartup);
        }


        private void RawRestartup()
        {
            GameObject mainControl = GameObject.Find("MAIN_CONTROLLER");
            GameController component = mainControl.GetComponent<GameController>();
            // If the object has no GameController, nothing is restarted.
            if (null != component)
            {
                component.Shutdown();
                component.Startup();
            }
        }
    }
}
