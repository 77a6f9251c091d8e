using UnityEngine;

namespace LorbeTro {
	/// <summary>
	/// Base for commands that reach the shared managers through lazily cached properties;
	/// subclasses supply Initialize, Execute and Destroy.
	/// </summary>
	public abstract class SimpleCommand : ICommand {
		protected Facade Facade {
			get {
				// The Facade is fetched on first use and kept, so later reads skip the
				// SharedInstance call.
				if (null == m_facade){
					m_facade = Facade.SharedInstance();
				}
				return m_facade;
			}
		}
		
		protected DeviceManager DeviceManager {
			get{
				if (null == m_deviceManager){
					// Each manager getter asks SharedInstance directly rather than going through
					// the cached Facade property, so it works even if that property was never
					// read.
					Facade facade = Facade.SharedInstance();
					m_deviceManager = facade.DeviceManager;
				}
				// If the facade returns null for a manager, nothing is cached and the lookup
				// repeats on every read.
				return m_deviceManager;
			}
		}

		protected LogManager LogManager {
			get{
				if (null == m_logManager){
					Facade facade = Facade.SharedInstance();
					m_logManager = facade.LogManager;
				}
				return m_logManager;
			}
		}

		protected LuaManager LuaManager {
			get{
				if (null == m_luaManager){
					Facade facade = Facade.SharedInstance();
					m_luaManager = facade.LuaManager;
				}
				return m_luaManager;
			}
		}
		
		protected GuiManager GuiManager {
			get{
				if (null == m_guiManager){
					Facade facade = Facade.SharedInstance();
					m_guiManager = facade.GuiManager;
				}
				return m_guiManager;
			}
		}

		protected SceneManager SceneManager {
			get{
				if (null == m_sceneManager){
					Facade facade = Facade.SharedInstance();
					m_sceneManager = facade.SceneManager;
				}
				return m_sceneManager;
			}
		}
		
		protected ObjectManager ObjectManager {
			get{
				if (null == m_objectManager){
					Facade facade = Facade.SharedInstance();
					m_objectManager = facade.ObjectManager;
				}
				return m_objectManager;
			}
		}
		
		protected TouchManager TouchManager {
			get{
				if (null == m_touchManager){
					Facade facade = Facade.SharedInstance();
					m_touchManager = facade.TouchManager;
				}
				return m_touchManager;
			}
		}

		protected TimerManager TimerManager {
			get{
				if (null == m_timerManager){
					Facade facade = Facade.SharedInstance();
					m_timerManager = facade.TimerManager;
				}
				return m_timerManager;
			}
		}
		
		protected ThreadManager ThreadManager {
			get{
				if (null == m_threadManager){
					Facade facade = Facade.SharedInstance();
					m_threadManager = facade.ThreadManager;
				}
				return m_threadManager;
			}
		}
		
		protected TaskManager TaskManager {
			get{
				if (null == m_taskManager){
					Facade facade = Facade.SharedInstance();
					m_taskManager = facade.TaskManager;
				}
				return m_taskManager;
			}
		}
		
		protected NetworkManager NetworkManager {
			get{
				if (null == m_networkManager){
					Facade facade = Facade.SharedInstance();
					m_networkManager = facade.NetworkManager;
				}
				return m_networkManager;
			}
		}

		protected SoundManager SoundManager {
			get{
				if (null == m_soundManager){
					Facade facade = Facade.SharedInstance();
					m_soundManager = facade.SoundManager;
				}
				return m_soundManager;
			}
		}

		protected ResourceManager ResourceManager {
			get {
				if (null == m_resourceManager){
					Facade facade = Facade.SharedInstance();
					m_resourceManager = facade.ResourceManager;
				}
				return m_resourceManager;
			}
		}

		protected DatastreamManager DatastreamManager {
			get{
				if (null == m_datastreamManager){
					Facade facade = Facade.SharedInstance();
					m_datastreamManager = facade.DatastreamManager;
				}
				return m_datastreamManager;
			}
		}
		
		protected DatabaseManager DatabaseManager {
			get{
				if (null == m_databaseManager){
					Facade facade = Facade.SharedInstance();
					m_databaseManager = facade.DatabaseManager;
				}
				return m_databaseManager;
			}
		}

		/// <summary>
		/// Caches start empty and fill on first access; a command never sees a manager replaced on
		/// the Facade after its first read.
		/// </summary>
		private Facade m_facade = null;
		private DeviceManager m_deviceManager = null;
		private LogManager m_logManager = null;
		private LuaManager m_luaManager = null;
		private GuiManager m_guiManager = null;
		private SceneManager m_sceneManager = null;
		private ObjectManager m_objectManager = null;
		private TouchManager m_touchManager = null;
		private TimerManager m_timerManager = null;
		private ThreadManager m_threadManager = null;
		private TaskManager m_taskManager = null;
		private NetworkManager m_networkManager = null;
		private SoundManager m_soundManager = null;
		private ResourceManager m_resourceManager = null;
		private DatastreamManager m_datastreamManager = null;
		private DatabaseManager m_databaseManager = null;

		/// <summary>
		/// Called before Execute; the return value reports whether setup succeeded.
		/// </summary>
		public abstract bool Initialize();
		public abstract void Execute(IMessage message);
		public abstract void Destroy();
	}
}
