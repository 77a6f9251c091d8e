/*
 * Abstract command base that gives subclasses lazy, cached access to the Facade singleton and its
 * managers. Each protected property reads Facade.SharedInstance() the first time its field is null
 * and returns the stored reference after that. Subclasses supply Initialize, Execute and Destroy.
 */
using UnityEngine;

namespace LorbeTro {
	public abstract class SimpleCommand : ICommand {
		/// <summary>
		/// Cached separately from the managers: the manager properties call Facade.SharedInstance()
		/// directly rather than going through this property.
		/// </summary>
		protected Facade Facade {
			get {
				// Only a null field triggers a lookup, so if the facade or a manager is still
				// null, every read tries again until a non-null value is returned.
				if (null == m_facade){
					m_facade = Facade.SharedInstance();
				}
				return m_facade;
			}
		}
		
		protected DeviceManager DeviceManager {
			get{
				if (null == m_deviceManager){
					m_deviceManager = Facade.SharedInstance().DeviceManager;
				}
				return m_deviceManager;
			}
		}

		protected LogManager LogManager {
			get{
				if (null == m_logManager){
					m_logManager = Facade.SharedInstance().LogManager;
				}
				return m_logManager;
			}
		}

		protected LuaManager LuaManager {
			get{
				if (null == m_luaManager){
					m_luaManager = Facade.SharedInstance().LuaManager;
				}
				return m_luaManager;
			}
		}
		
		protected GuiManager GuiManager {
			get{
				if (null == m_guiManager){
					m_guiManager = Facade.SharedInstance().GuiManager;
				}
				return m_guiManager;
			}
		}

		protected SceneManager SceneManager {
			get{
				if (null == m_sceneManager){
					m_sceneManager = Facade.SharedInstance().SceneManager;
				}
				return m_sceneManager;
			}
		}
		
		protected ObjectManager ObjectManager {
			get{
				if (null == m_objectManager){
					m_objectManager = Facade.SharedInstance().ObjectManager;
				}
				return m_objectManager;
			}
		}
		
		protected TouchManager TouchManager {
			get{
				if (null == m_touchManager){
					m_touchManager = Facade.SharedInstance().TouchManager;
				}
				return m_touchManager;
			}
		}

		protected TimerManager TimerManager {
			get{
				if (null == m_timerManager){
					m_timerManager = Facade.SharedInstance().TimerManager;
				}
				return m_timerManager;
			}
		}
		
		/// <summary>
		/// Archiver relies on this same ThreadManager for coroutines, worker-thread jobs and
		/// main-thread queuing.
		/// </summary>
		protected ThreadManager ThreadManager {
			get{
				if (null == m_threadManager){
					m_threadManager = Facade.SharedInstance().ThreadManager;
				}
				return m_threadManager;
			}
		}
		
		protected TaskManager TaskManager {
			get{
				if (null == m_taskManager){
					m_taskManager = Facade.SharedInstance().TaskManager;
				}
				return m_taskManager;
			}
		}
		
		protected NetworkManager NetworkManager {
			get{
				if (null == m_networkManager){
					m_networkManager = Facade.SharedInstance().NetworkManager;
				}
				return m_networkManager;
			}
		}

		protected SoundManager SoundManager {
			get{
				if (null == m_soundManager){
					m_soundManager = Facade.SharedInstance().SoundManager;
				}
				return m_soundManager;
			}
		}

		protected ResourceManager ResourceManager {
			get {
				if (null == m_resourceManager){
					m_resourceManager = Facade.SharedInstance().ResourceManager;
				}
				return m_resourceManager;
			}
		}

		protected DatastreamManager DatastreamManager {
			get{
				if (null == m_datastreamManager){
					m_datastreamManager = Facade.SharedInstance().DatastreamManager;
				}
				return m_datastreamManager;
			}
		}
		
		protected DatabaseManager DatabaseManager {
			get{
				if (null == m_databaseManager){
					m_databaseManager = Facade.SharedInstance().DatabaseManager;
				}
				return m_databaseManager;
			}
		}

		/// <summary>
		/// Each field keeps the first non-null reference it received, so if the facade later
		/// exposes a different manager object, this command keeps using the old one for its whole
		/// lifetime.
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
		/// Returns whether setup succeeded; the meaning of false is left to the caller.
		/// </summary>
		public abstract bool Initialize();
		/// <summary>
		/// Receives one message per call; the meaning of its content is left to each subclass.
		/// </summary>
		public abstract void Execute(IMessage message);
		public abstract void Destroy();
	}
}
