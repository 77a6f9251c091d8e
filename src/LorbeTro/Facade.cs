/*
 * Central hub that owns the game's manager components and one command controller. Initialize,
 * called by a derived class, finds the root GameObject, obtains the shared SimpleFacadeController
 * and publishes the instance for SharedInstance. The derived class then calls RegisterManager to
 * attach each manager component to that root. Per-frame calls such as Update and LateUpdate walk
 * every registered manager in turn, while the typed properties fetch managers by registration name
 * and cache them. Command methods forward to the controller, and DestroyInstance tears everything
 * down through Cleanup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace LorbeTro
{
    ///<summary>
    /// 中枢管理器
    ///</summary>
    public class Facade
    {
        // Cached members
        private static Facade m_instance = null;
        private GameObject m_rootContainer = null; // 管理器根节点载体容器(用于挂载场景管理器)
        /// <summary>
        /// Set in Initialize and cleared in Cleanup; every command method asserts it is non-null
        /// before forwarding.
        /// </summary>
        private IController m_controller = null;

        // Manager mapping
        private Dictionary<string, IManager> m_managerMapping = new Dictionary<string, IManager>();
        /// <summary>
        /// View over m_managerMapping's values that the per-frame loops iterate. It is null until
        /// the first RegisterManager or RemoveManager call and again after CleanupAllManagerCaches,
        /// so Startup, Shutdown, Update, LateUpdate and Dump need one of those calls first.
        /// </summary>
        private Dictionary<string, IManager>.ValueCollection m_managerValues = null;

		///////////////////////////

        // Cached parts
        private DeviceManager m_deviceManager = null;
        /// <summary>
        /// These manager fields are filled lazily by the matching properties below and are all
        /// reset to null by CleanupAllManagerCaches.
        /// </summary>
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
		
		///////////////////////////

        protected Facade()
        {
        }

        // run while release the object
        ~Facade()
        {
        }

        /// <summary>
        /// Asserts that no other Facade is active and that a GameObject named after
        /// eGameObjectName.MAIN_CONTROLLER exists in the scene. m_instance is assigned last, so
        /// SharedInstance only returns a facade whose root and controller are already set.
        /// </summary>
        protected virtual bool Initialize()
        {
            Debugger.Assert(null == m_instance);

            // Init root container
            GameObject rootContainer = GameObject.Find(nameof(eGameObjectName.MAIN_CONTROLLER));
            Debugger.Assert(rootContainer, 
                            "管理器场景组件根节点载体容器‘{0}’不能为空！",
                            nameof(eGameObjectName.MAIN_CONTROLLER));
            
            // 赋值根节点容器（用于挂载和查找场景管理器）
            m_rootContainer = rootContainer;

            // Init controller
            m_controller = SimpleFacadeController.Instance();

            // finishded
            m_instance = this;
            return true;
        }

        // Cleanup any reference
        protected virtual void Cleanup()
        {
            // finishded
            m_instance = null;

            // Cleanup cache members
            CleanupAllManagerCaches();

            // Cleanup controller
            SimpleFacadeController.Destroy();
            // Managers are only dropped from the mapping and caches here, without their own
            // Cleanup being called, while SimpleFacadeController.Destroy has already destroyed
            // every registered command.
            m_controller = null;
            m_rootContainer = null;
        }

        /// <summary>
        /// Returns the facade set by the last successful Initialize; it is null before that and
        /// after Cleanup or DestroyInstance.
        /// </summary>
        public static Facade SharedInstance()
        {
            Debugger.Assert(null != m_instance);
            return m_instance;
        }

        // Use to instance facade
        public static void DestroyInstance()
        {
            // With no active facade this does nothing, so repeated calls are harmless.
            if (null != m_instance)
            {
                m_instance.Cleanup();
                m_instance = null;
            }
        }

        /// <summary>
        /// 启动各管理器
        /// </summary>
        [NoToExport]
        public void Startup()
        {
            // Startup all the managers
            foreach (IManager manager in m_managerValues)
            {
                // Dictionary enumeration order is not defined by the API, so managers should not
                // rely on starting in registration order.
                manager.Startup();
            }
        }

        /// <summary>
        /// 暂停各管理器
        /// </summary>
        [NoToExport]
        public void Shutdown()
        {
            // Shutdown all the managers
            foreach (IManager manager in m_managerValues)
            {
                manager.Shutdown();
            }
        }

        /// <summary>
        /// 重新启动各管理器
        /// </summary>
        public virtual void Restartup()
        {
        }

        /// <summary>
        /// 逻辑计算
        /// </summary>
        [NoToExport]
        public virtual void Update()
        {
            // Update all the managers
            foreach (IManager manager in m_managerValues)
            {
                // Each manager's Execute runs in turn. Registering or removing a manager from
                // inside this loop changes the dictionary during enumeration, which makes the
                // enumerator throw InvalidOperationException.
                manager.Execute();
            }
        }

		///////////////////////////
		
        /// <summary>
        /// 晚于Update调用的帧更新接口（描绘阶段）
        /// </summary>
        [NoToExport]
        public virtual void LateUpdate()
        {
            // LateUpdate all the managers
            foreach (IManager manager in m_managerValues)
            {
                // Same iteration as Update, but calling LateExecute on each manager.
                manager.LateExecute();
            }
        }

        /// <summary>
        /// 卸除各管理器（数据需要回收，但逻辑不能结束）
        /// </summary>
        public virtual void Dump()
        {
            // Dump all the managers
            foreach (IManager manager in m_managerValues)
            {
                // Each manager is asked to release its data but stays registered and keeps
                // receiving the per-frame calls.
                manager.Dump();
            }
        }
		///////////////////////////
		
        /// <summary>
        /// 手动执行垃圾回收
        /// </summary>
        public void Collect()
        {
            // GC.Collect forces an immediate collection of all generations, which can stall the
            // current frame.
            GC.Collect();
        }
		
		///////////////////////////

        /// <summary>
        /// 注册指令命令
        /// </summary>
        /// <param name="messageName">指令名称</param>
        /// <param name="commandType">指令的模块类型</param>
        [NoToExport]
        public void RegisterCommand(string messageName, Type commandType)
        {
            Debugger.Assert(null != m_controller);
            // The controller creates an instance of commandType and keeps it under messageName;
            // Controller.RegisterCommand decides what happens when creation or initialization
            // fails.
            m_controller.RegisterCommand(messageName, commandType);
        }

        /// <summary>
        /// 移除对应的指令
        /// </summary>
        /// <param name="messageName">指令名称</param>
        [NoToExport]
        public void RemoveCommand(string messageName)
        {
            Debugger.Assert(null != m_controller);
            m_controller.RemoveCommand(messageName);
        }

        /// <summary>
        /// 判定指定名称的事件是否已绑定匹配的指令对象
        /// </summary>
        /// <param name="messageName">指令名称</param>
        /// <returns>false尚未绑定/true已绑定</returns>
        [NoToExport]
        public bool IsCommandExists(string messageName)
        {
            Debugger.Assert(null != m_controller);
            return m_controller.IsCommandExists(messageName);
        }

        /// <summary>
        /// 派发指令（广播通知消息到所有订阅了该指令类型的监听方）
        /// </summary>
        [NoToExport]
        public void SendMessageCommand(string message, System.Object body = null)
        {
            Debugger.Assert(null != m_controller);
            // Wraps the name and body in a Message with a null Type. The controller runs the
            // single command registered under that name, or nothing if there is none.
            m_controller.ExecuteCommand(new Message(message, body));
        }

        /// <summary>
        /// 派发指令（广播通知消息到所有订阅了该指令类型的监听方）
        /// </summary>
        [NoToExport]
        public void SendMessageCommand(IMessage message)
        {
            Debugger.Assert(null != m_controller);
            // Only message.Name is used to find the command; the whole message object is then
            // passed to its Execute.
            m_controller.ExecuteCommand(message);
        }
		
		///////////////////////////

        /// <summary>
        /// 注册管理器
        /// </summary>
        /// <typeparam name="T">管理器类型约束</typeparam>
        /// <param name="typeName">管理器名称</param>
        /// <returns>管理器接口</returns>
        protected T RegisterManager<T>(string typeName) where T : Component
        {
            // The root container only exists after Initialize, so managers can only be registered
            // after it.
            Debugger.Assert(m_rootContainer);

            // 管理器名称不能重复
            Debugger.Assert(!m_managerMapping.ContainsKey(typeName),
                            "目标管理器{0}已被注册到容器中，不能重复添加相同的组件！", typeName);

            // 向根节点载体容器中挂载该场景组件
            Component managerComponent = m_rootContainer.AddComponent<T>();
            // 类型转换为关联的管理器类型
            IManager mgrInstance = managerComponent as IManager;
            // Returns null when T is not an IManager or its Initialize fails, and the component is
            // taken off the root container; only a manager whose Initialize succeeds enters the
            // mapping.
            if (null != mgrInstance)
            {
                // The manager receives this facade, so it has a reference to the hub while it
                // initializes.
                if (mgrInstance.Initialize(this))
                {
                    // 绑定管理器类型
                    m_managerMapping.Add(typeName, mgrInstance);
                }
                else
                {
                    Debugger.LogError("目标管理器{0}初始化失败，请检查参数后重新构建该管理器实例！", typeName);
                    // Clearing mgrInstance sends the failed manager down the same destroy path as
                    // a component that is not an IManager.
                    mgrInstance = null;
                }
            }
            if (null == mgrInstance)
                GameObject.Destroy(managerComponent);
            // Refreshed on every call, even a failed one, so the per-frame loops have a collection
            // once any registration has been attempted.
            m_managerValues = m_managerMapping.Values;
            // Casting null to the reference type T yields null, which is the failure result;
            // otherwise this is the newly added component.
            return (T)mgrInstance;
        }

        /// <summary>
        /// 移除管理器
        /// </summary>
        /// <param name="typeName">管理器名称</param>
        protected void RemoveManager(string typeName)
        {
            Debugger.Assert(m_rootContainer);

            // 判定目标管理器是否已被注册
            Debugger.Assert(m_managerMapping.ContainsKey(typeName), "目标管理器{0}尚未被注册到容器中，卸载对应组件失败！", typeName);

            //卸载指定管理器
            IManager removedMgrInstance = null;
            // The manager's own Cleanup runs before its component is destroyed and before its
            // entry leaves the mapping.
            m_managerMapping.TryGetValue(typeName, out removedMgrInstance);
            // 主动清理
            removedMgrInstance.Cleanup();
            System.Type removedMgrType = removedMgrInstance.GetType();
            // Only managers that derive from MonoBehaviour are destroyed as components; Unity
            // defers Destroy until the end of the current frame.
            if (removedMgrType.IsSubclassOf(typeof(MonoBehaviour)))
            {
                GameObject.Destroy((MonoBehaviour)removedMgrInstance);
            }
            m_managerMapping.Remove(typeName);
            // The cached typed properties are not cleared here; once Destroy takes effect, their
            // Unity null check treats the component as null and looks the name up again.
            m_managerValues = m_managerMapping.Values;
        }

        /// <summary>
        /// 获取管理器
        /// </summary>
        /// <typeparam name="T">管理器类型</typeparam>
        /// <param name="typeName">管理器名称</param>
        protected T GetManager<T>(string typeName) where T : class
        {
            IManager mgrInstance = null;
            // An unknown name gives null; a registered manager whose type is not T makes the cast
            // throw InvalidCastException.
            m_managerMapping.TryGetValue(typeName, out mgrInstance);
            return (T)mgrInstance;
        }
		
		///////////////////////////

        // <summary>
        /// 设备管理器
        /// </summary>
        public DeviceManager DeviceManager
        {
            get
            {
                // The cast to UnityEngine.Object makes the comparison use Unity's null check, so a
                // destroyed component counts as null and is fetched again. A failed lookup leaves
                // the field null and is retried on the next access.
                if (null == (UnityEngine.Object)m_deviceManager)
                {
                    m_deviceManager = GetManager<DeviceManager>(nameof(eManagerRegistration.DEVICE_MANAGER));
                }
                return m_deviceManager;
            }
        }

        // <summary>
        /// 日志管理器
        /// </summary>
        public LogManager LogManager
        {
            get
            {
                if (null == (UnityEngine.Object)m_logManager)
                {
                    // Same cached lookup as DeviceManager, keyed by the LOG_MANAGER registration
                    // name.
                    m_logManager = GetManager<LogManager>(nameof(eManagerRegistration.LOG_MANAGER));
                }
                return m_logManager;
            }
        }

        /// <summary>
        /// Lua系统管理器
        /// </summary>
        public LuaManager LuaManager
        {
            get
            {
                if (null == (UnityEngine.Object)m_luaManager)
                {
                    m_luaManager = GetManager<LuaManager>(nameof(eManagerRegistration.LUA_MANAGER));
                }
                return m_luaManager;
            }
        }

        /// <summary>
        /// 界面管理器
        /// </summary>
        public GuiManager GuiManager
        {
            get
            {
                if (null == (UnityEngine.Object)m_guiManager)
                {
                    m_guiManager = GetManager<GuiManager>(nameof(eManagerRegistration.GUI_MANAGER));
                }
                return m_guiManager;
            }
        }

        /// <summary>
        /// 场景管理器
        /// </summary>
        public SceneManager SceneManager
        {
            get
            {
                if (null == (UnityEngine.Object)m_sceneManager)
                {
                    m_sceneManager = GetManager<SceneManager>(nameof(eManagerRegistration.SCENE_MANAGER));
                }
                return m_sceneManager;
            }
        }

        /// <summary>
        /// 游戏物体管理器
        /// </summary>
        public ObjectManager ObjectManager
        {
            get
            {
                if (null == (UnityEngine.Object)m_objectManager)
                {
                    m_objectManager = GetManager<ObjectManager>(nameof(eManagerRegistration.OBJECT_MANAGER));
                }
                return m_objectManager;
            }
        }

        /// <summary>
        /// 触摸管理器
        /// </summary>
        public TouchManager TouchManager
        {
            get
            {
                if (null == (UnityEngine.Object)m_touchManager)
                {
                    m_touchManager = GetManager<TouchManager>(nameof(eManagerRegistration.TOUCH_MANAGER));
                }
                return m_touchManager;
            }
        }

        /// <summary>
        /// 计时器管理器
        /// </summary>
        public TimerManager TimerManager
        {
            get
            {
                if (null == (UnityEngine.Object)m_timerManager)
                {
                    m_timerManager = GetManager<TimerManager>(nameof(eManagerRegistration.TIMER_MANAGER));
                }
                return m_timerManager;
            }
        }

        /// <summary>
        /// 线程管理器
        /// </summary>
        public ThreadManager ThreadManager
        {
            get
            {
                if (null == (UnityEngine.Object)m_threadManager)
                {
                    m_threadManager = GetManager<ThreadManager>(nameof(eManagerRegistration.THREAD_MANAGER));
                }
                return m_threadManager;
            }
        }

        /// <summary>
        /// 任务管理器
        /// </summary>
        public TaskManager TaskManager
        {
            get
            {
                if (null == (UnityEngine.Object)m_taskManager)
                {
                    // Like every property here, this returns null when no manager was registered
                    // under TASK_MANAGER.
                    m_taskManager = GetManager<TaskManager>(nameof(eManagerRegistration.TASK_MANAGER));
                }
                return m_taskManager;
            }
        }

        /// <summary>
        /// 网络管理器
        /// </summary>
        public NetworkManager NetworkManager
        {
            get
            {
                if (null == (UnityEngine.Object)m_networkManager)
                {
                    m_networkManager = GetManager<NetworkManager>(nameof(eManagerRegistration.NETWORK_MANAGER));
                }
                return m_networkManager;
            }
        }

        /// <summary>
        /// 声音管理器
        /// </summary>
        public SoundManager SoundManager
        {
            get
            {
                if (null == (UnityEngine.Object)m_soundManager)
                {
                    m_soundManager = GetManager<SoundManager>(nameof(eManagerRegistration.SOUND_MANAGER));
                }
                return m_soundManager;
            }
        }

        /// <summary>
        /// 资源管理器
        /// </summary>
        public ResourceManager ResourceManager
        {
            get
            {
                if (null == (UnityEngine.Object)m_resourceManager)
                {
                    m_resourceManager = GetManager<ResourceManager>(nameof(eManagerRegistration.RESOURCE_MANAGER));
                }
                return m_resourceManager;
            }
        }

        /// <summary>
        /// 数据流管理器
        /// </summary>
        public DatastreamManager DatastreamManager
        {
            get
            {
                if (null == (UnityEngine.Object)m_datastreamManager)
                {
                    m_datastreamManager = GetManager<DatastreamManager>(nameof(eManagerRegistration.DATASTREAM_MANAGER));
                }
                return m_datastreamManager;
            }
        }

        /// <summary>
        /// 数据库管理器
        /// </summary>
        public DatabaseManager DatabaseManager
        {
            get
            {
                if (null == (UnityEngine.Object)m_databaseManager)
                {
                    // Same cached lookup as DeviceManager, keyed by the DATABASE_MANAGER
                    // registration name.
                    m_databaseManager = GetManager<DatabaseManager>(nameof(eManagerRegistration.DATABASE_MANAGER));
                }
                return m_databaseManager;
            }
        }
		
		///////////////////////////

        protected void CleanupAllManagerCaches()
        {
            // Clear all cached parts
            m_deviceManager = null;
            m_logManager = null;
            m_luaManager = null;
            m_guiManager = null;
            m_sceneManager = null;
            m_objectManager = null;
            m_touchManager = null;
            m_timerManager = null;
            m_threadManager = null;
            m_taskManager = null;
            m_networkManager = null;
            m_soundManager = null;
            m_resourceManager = null;
            m_datastreamManager = null;
            m_databaseManager = null;

            // Cleanup mapping
            m_managerMapping.Clear();
            // Managers are neither cleaned up nor destroyed here. m_managerValues becomes null, so
            // the per-frame loops cannot run until a manager is registered again.
            m_managerValues = null;
        }
		
		///////////////////////////

        ///<summary>
        /// 添加新的组件到facade中
        ///</summary>
        ///<typeparam name="T">要添加的组件类型</typeparam>
        [NoToExport]
        public T AddComponent<T>() where T : Component
        {
            Debugger.Assert(m_rootContainer);
            // The added component is not placed in the manager mapping, so it gets no Startup,
            // Update or other manager calls from this facade.
            return m_rootContainer.AddComponent<T>();
        }

        ///<summary>
        ///先facade中移除指定组件
        ///</summary>
        ///<param name="obj">要移除的组件</param>
        [NoToExport]
        public void RemoveComponent(UnityEngine.Object obj)
        {
            // Destroys any Unity object passed in, whether or not it sits on the root container;
            // Unity finishes the destruction at the end of the frame.
            UnityEngine.Object.Destroy(obj);
        }

        //////////////////////////////////////////////////////////////
        //                         Framework 指令控制器
        //////////////////////////////////////////////////////////////

        private sealed class SimpleFacadeController : Controller
        {
            /// <summary>
            /// The constructor is private, so instances come only from Instance().
            /// </summary>
            private SimpleFacadeController()
            {
            }

            // run while release the object
            ~SimpleFacadeController()
            {
            }

            /// <summary>
            /// Double-checked creation under Controller.m_locked, the same lock the controller's
            /// command methods use. If Initialize fails, m_instance stays null, null is returned,
            /// and the next call tries again.
            /// </summary>
            public static SimpleFacadeController Instance()
            {
                if (null == m_instance)
                {
                    lock (Controller.m_locked)
                    {
                        if (null == m_instance)
                        {
                            SimpleFacadeController controller = new SimpleFacadeController();
                            // 初始化成功方可执行赋值
                            if (controller.Initialize())
                                m_instance = controller;
                        }
                    }
                }
                return m_instance;
            }

            public static void Destroy()
            {
                if (null != m_instance)
                {
                    // Cleanup destroys every registered command; clearing the field lets the next
                    // Instance() call build a fresh controller with an empty mapping.
                    m_instance.Cleanup();
                    m_instance = null;
                }
            }

            /// <summary>
            /// Static, so one controller is shared by every Facade.
            /// </summary>
            private static SimpleFacadeController m_instance = null;
        }
    }


}
