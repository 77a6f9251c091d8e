/*
 * Loads and unloads scenes additively from asset bundles, tracks which ones are loaded, and
 * decides which of them Unity treats as the active scene. LoadScene records a pending request and
 * asks ResourceManager for the bundle. The bundle arrives through OnEventNotify, which starts
 * Unity's additive load. Execute runs each tick, polls every pending request, reports progress,
 * and on completion moves the scene into the loaded map and the activation list. UnloadScene and
 * CleanupAllScenes either unload a loaded scene at once or mark its pending request expired so
 * Execute drops it later. OnLoaded must run before any loading or focusing, since it creates the
 * loaded map and registers the base MAIN and WORLD scenes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace LorbeTro
{
    // 场景管理器接口
    public abstract class SceneManager : Manager
    {
        ///////////////////////////////////////////////////////////////
        static private bool ENABLED_VIEW_CONTENT = false;   // 开启View场景
        static private bool ENABLED_WORLD_CONTENT = true;   // 开启World场景

        /// <summary>
        /// Creates the pending-request map and the activation list, and registers
        /// SceneLoadedCommand under the name OnEventNotify later sends to; the loaded-scene map is
        /// created only in OnLoaded.
        /// </summary>
        public override bool Initialize(Facade facade)
        {
            if (!base.Initialize(facade)) return false;

            m_waitingLoadSceneMapping = new Dictionary<string, object>();
            m_activatedSceneList = new List<string>();

            RegisterCommand("NE.SceneHandler.OnSceneWasAwakened", typeof(SceneLoadedCommand));
            
            return true;
        }

        // 回收Manager
        public override void Cleanup()
        {
            RemoveCommand("NE.SceneHandler.OnSceneWasAwakened");

            // 清除掉所有已加载的场景
            CleanupAllScenes();

            // 清空加载场景缓存
            m_waitingLoadSceneMapping.Clear();
            m_waitingLoadSceneMapping = null;

            // 清空激活场景容器
            m_activatedSceneList.Clear();
            m_activatedSceneList = null;

            // excute Base Cleanup
            base.Cleanup();
        }

        // 转储Manager内存数据
        public override void Dump()
        { }

        // 初始化
        protected override void OnLoaded()
        {
            // 初始化活跃场景容器
            m_activeSceneMapping = new Dictionary<string, object>();

            // 获取主场景对象
            var mainScene = UnityEngine.SceneManagement.SceneManager.GetSceneByName("MAIN");
            // Startup depends on a scene named MAIN already being loaded when OnLoaded runs; the
            // assertion reports it otherwise.
            Debugger.Assert(mainScene.IsValid(), "项目初始启动场景必须以‘{0}’作为场景命名！", "MAIN");

            // 加入到活跃场景列表【_NO_TICKABLE】
            m_activeSceneMapping.Add("MAIN", mainScene);

            // Load View Scene
            LoadViewScene();

            // Load World Scene
            LoadWorldScene();
        }

        // 启动操作
        protected override void OnStart()
        { }

        // 销毁
        protected override void OnDestroy()
        {
            // Unload View Scene
            UnloadViewScene();

            // Unload World Scene
            UnloadWorldScene();

            // Unload Main Scene
            UnityEngine.SceneManagement.SceneManager.UnloadSceneAsync("MAIN");
            m_activeSceneMapping.Clear();
            m_activeSceneMapping = null;
        }

        // 监听事件通知
        protected override void OnEventNotify(int eventID, object data)
        {
            // IDs below 10000 are wrapped with their data into a key/value pair and handed to the
            // command. Any other ID is taken as the resource ID of a finished bundle load, so
            // LoadScene resource IDs must be 10000 or more to reach OnAssetBundleLoaded, and the
            // data must then be an AssetBundle or the cast throws.
            if (eventID < 10000)
            {
                KeyValuePair<int, object> msg = new KeyValuePair<int, object>(eventID, data);
                this.SendMessageCommand("NE.SceneHandler.OnSceneWasAwakened", msg);
            }
            else
            {
                OnAssetBundleLoaded(eventID, (AssetBundle)data);
            }
        }

        /// <summary>
        /// Matches a finished bundle load to its pending request by resource ID and starts Unity's
        /// additive scene load from it; the AsyncOperation stored on the request is what Execute
        /// polls afterwards.
        /// </summary>
        protected void OnAssetBundleLoaded(int resourceID, AssetBundle assetBundle)
        {
            LoadSceneRequest request = GetLoadSceneRequestByResourceId(resourceID);
            if (null == request)
            {
                // No pending request asks for this resource ID any more, so the bundle is released
                // here instead of staying loaded.
                if (null != assetBundle)
                {
                    ResourceManager.UnloadAssetBundle(assetBundle.name, false);
                }
                return;
            }
            if (null != assetBundle)
            {
                request.assetBundle = assetBundle;

                // An expired request keeps the bundle but gets no load started; Execute then finds
                // no AsyncOperation and an expired flag, releases the bundle and drops the
                // request.
                if (!request.isExpired)
                {
                    AsyncOperation async = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(request.sceneName, LoadSceneMode.Additive);
                    request.asyncOperation = async;

                    // Event 11 is raised once per request, at the moment the additive load starts.
                    AddEvent(11, request.sceneName);
                }
            }
            else
            {
                // Without a bundle the scene cannot be loaded, so the request is expired and
                // Execute removes it on its next pass, raising event 3.
                request.isExpired = true;
            }
        }

        /// <summary>
        /// Moves each pending request toward one outcome per tick: cancelled (event 3), still
        /// loading (event 12 with progress), or loaded and registered (event 1).
        /// </summary>
        public override void Execute()
        {
            base.Execute();

            if (m_waitingLoadSceneMapping.Count > 0)
            {
                // The keys are copied because requests are removed from the dictionary inside the
                // loop, which would break an enumeration over the live key collection.
                IList<string> sceneNames = new List<string>(m_waitingLoadSceneMapping.Keys);
                for (int i = 0; i < sceneNames.Count; ++i)
                {
                    string sceneName = sceneNames[i];
                    LoadSceneRequest request = (LoadSceneRequest)m_waitingLoadSceneMapping[sceneName];
                    // No AsyncOperation yet means the bundle is still on its way; such a request
                    // is left alone unless it has expired.
                    if (null == request.asyncOperation)
                    {
                        if (request.isExpired)
                        {
                            if (request.assetBundle)
                            {
                                ResourceManager.UnloadAssetBundle(request.assetBundle.name, false);
                                request.assetBundle = null;
                            }
                            m_waitingLoadSceneMapping.Remove(sceneName);
                            // 加载内容被清除，停止异步加载场景任务
                            AddEvent(3, request.sceneName);
                        }
                        continue;
                    }
                    if (request.asyncOperation.isDone)
                    {
                        // The bundle is released as soon as the additive load finishes, whether or
                        // not the request expired meanwhile, and the field is cleared so it is not
                        // released twice.
                        if (request.assetBundle)
                        {
                            ResourceManager.UnloadAssetBundle(request.assetBundle.name, false);
                            request.assetBundle = null;
                        }
                        // A request that expired while Unity was loading has already produced a
                        // scene, so that scene is unloaded again instead of being registered.
                        if (request.isExpired)
                        {
                            m_waitingLoadSceneMapping.Remove(sceneName);
                            // 加载内容被清除，停止异步加载场景任务
                            UnityEngine.SceneManagement.SceneManager.UnloadSceneAsync(request.sceneName);
                            AddEvent(3, request.sceneName);
                            continue;
                        }

                        // The scene is looked up by name because LoadSceneAsync returns only an
                        // AsyncOperation; this relies on the scene asset's name matching
                        // request.sceneName.
                        Scene scene = UnityEngine.SceneManagement.SceneManager.GetSceneByName(request.sceneName);
                        Debugger.Assert(scene.IsValid(), "检测到当前世界容器中不存在指定名称为‘{0}’的场景实例，异步加载场景成功后的回调查询操作失败！", request.sceneName);

                        // 加入到活跃场景列表【_NO_TICKABLE】
                        m_activeSceneMapping.Add(request.sceneName, scene);

                        // 将场景加入到激活场景容器的栈顶部
                        PushActivatedScene(request.sceneName);
                        // The first entry of the activation list becomes the active Unity scene,
                        // which is the newly loaded one only if the list was empty before.
                        ResetActivatedScene();

                        AddEvent(1, request.sceneName);

                        m_waitingLoadSceneMapping.Remove(sceneName);
                    }
                    else
                    {
                        // Progress is formatted with the invariant culture so the decimal
                        // separator is always a dot; for scene Town at 0.45 the payload is
                        // {"sceneName":"Town","progress":0.45}.
                        AddEvent(12, "{\"sceneName\":\"" + request.sceneName + "\",\"progress\":" + request.asyncOperation.progress.ToString(System.Globalization.CultureInfo.InvariantCulture) + "}");
                    }
                }
            }
        }

        /// <summary>
        /// Reports whether a request for the scene is already pending and, if so, clears its
        /// expired flag. A scene unloaded while still loading and then requested again therefore
        /// finishes loading instead of being dropped.
        /// </summary>
        private bool CheckSceneWasOnLoading(string sceneName)
        {
            if (m_waitingLoadSceneMapping.Count > 0)
            {
                IList<string> keys = new List<string>(m_waitingLoadSceneMapping.Keys);
                for (int i = 0; i < keys.Count; ++i)
                {
                    string key = keys[i];
                    LoadSceneRequest request = (LoadSceneRequest)m_waitingLoadSceneMapping[key];
                    if (request.sceneName == sceneName)
                    {
                        request.isExpired = false;
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Linear search over pending requests; the first match is returned, and null means no
        /// request waits for that resource ID.
        /// </summary>
        private LoadSceneRequest GetLoadSceneRequestByResourceId(int resourceID)
        {
            if (m_waitingLoadSceneMapping.Count > 0)
            {
                IList<string> keys = new List<string>(m_waitingLoadSceneMapping.Keys);
                for (int i = 0; i < keys.Count; ++i)
                {
                    string key = keys[i];
                    LoadSceneRequest request = (LoadSceneRequest)m_waitingLoadSceneMapping[key];
                    if (request.resourceID == resourceID)
                    {
                        return request;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Ignores the call when the scene is already loaded or already pending, so at most one
        /// request per scene name exists. Otherwise it records the request and starts the bundle
        /// load, passing this manager as the receiver of the result.
        /// </summary>
        public void LoadScene(int resourceID, string sceneName, string assetName)
        {
            if (m_activeSceneMapping.ContainsKey(sceneName))
            { return; }
            if (CheckSceneWasOnLoading(sceneName))
            {
                return;
            }
            // 增加加载里缓存
            LoadSceneRequest request = new LoadSceneRequest();
            request.sceneName = sceneName;
            request.assetName = assetName;
            request.resourceID = resourceID;
            request.isExpired = false;
            m_waitingLoadSceneMapping.Add(sceneName, request);

            ResourceManager.LoadBundleAsync(resourceID, assetName, this);
        }

        /// <summary>
        /// For a scene that is not loaded, every pending request with that name is expired and
        /// Execute finishes the cancellation. A loaded scene is unloaded at once, taken out of both
        /// lists, focus is recomputed and event 2 is raised.
        /// </summary>
        public void UnloadScene(string sceneName)
        {
            // 当前请求场景未激活时，标记为过期
            if (!m_activeSceneMapping.ContainsKey(sceneName))
            {
                IList<string> keys = new List<string>(m_waitingLoadSceneMapping.Keys);
                for (int i = 0; i < keys.Count; ++i)
                {
                    string key = keys[i];
                    LoadSceneRequest request = (LoadSceneRequest)m_waitingLoadSceneMapping[key];
                    if (request.sceneName == sceneName)
                    {
                        request.isExpired = true;
                    }
                }
                return;
            }

            UnityEngine.SceneManagement.SceneManager.UnloadSceneAsync(sceneName);
            m_activeSceneMapping.Remove(sceneName);

            RemoveActivatedScene(sceneName);
            ResetActivatedScene();

            // Unload Complete & Send Event To Controller
            AddEvent(2, sceneName);
        }

        public void CleanupAllScenes()
        {
            IList<string> keys = null;

            // Keys are copied since UnloadScene removes entries from the map being walked.
            keys = new List<string>(m_activeSceneMapping.Keys);
            for (int i = 0; i < keys.Count; ++i)
            {
                string key = keys[i];
                // The three base scenes are skipped here; OnDestroy unloads them separately.
                if ("VIEW" == key || "WORLD" == key || "MAIN" == key)
                {
                    continue;
                }
                UnloadScene(key);
            }

            keys = new List<string>(m_waitingLoadSceneMapping.Keys);
            for (int i = 0; i < keys.Count; ++i)
            {
                string key = keys[i];
                LoadSceneRequest request = (LoadSceneRequest)m_waitingLoadSceneMapping[key];
                // Pending requests are only flagged; Execute performs the actual cancellation on
                // its next pass.
                request.isExpired = true;
            }
        }

        ///////////////////////////////////////////////////////////
        // ViewScene
        private void LoadViewScene()
        {
        }

        private void UnloadViewScene()
        {
        }

        ///////////////////////////////////////////////////////////
        // WorldScene
        private void LoadWorldScene()
        {
            // WORLD is not loaded from an asset but created empty at runtime and registered like a
            // loaded scene, so FocusToWorld can select it.
            Scene worldScene = UnityEngine.SceneManagement.SceneManager.CreateScene("WORLD");
            Debugger.Assert(worldScene.IsValid(), "创建世界基础场景‘{0}’失败，请检查场景容器中是否已存在该场景！", "WORLD");

            // 加入到活跃场景列表【_NO_TICKABLE】
            m_activeSceneMapping.Add("WORLD", worldScene);
        }

        private void UnloadWorldScene()
        {
            UnityEngine.SceneManagement.SceneManager.UnloadSceneAsync("WORLD");
        }

        public string GetActiveScene()
        {
            // Returns whatever Unity reports as active, which may be a scene this manager does not
            // track.
            return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
        }

        /// <summary>
        /// Focus can switch only to scenes in the loaded map; the stored value is unboxed back to a
        /// Scene before being handed to Unity.
        /// </summary>
        public void SetActiveScene(string sceneName)
        {
            if (GetActiveScene() == sceneName)
            { return; }

            if (!m_activeSceneMapping.ContainsKey(sceneName))
            {
                Debugger.LogWarn("检测到当前场景容器中不存在名称为‘{0}’的场景实例，激活该场景对象失败！", sceneName);
                return;
            }
            var scene = (Scene)m_activeSceneMapping[sceneName];
            UnityEngine.SceneManagement.SceneManager.SetActiveScene(scene);
        }

        public void FocusToView()
        {
            SetActiveScene("VIEW");
        }

        public void FocusToWorld()
        {
            SetActiveScene("WORLD");
        }

        /// <summary>
        /// Takes from the front of the activation list, the same end ResetActivatedScene focuses;
        /// an empty list yields null.
        /// </summary>
        private string PopActivatedScene()
        {
            if (m_activatedSceneList.Count > 0)
            {
                var result = m_activatedSceneList[0];
                m_activatedSceneList.RemoveAt(0);
                return result;
            }
            return null;
        }

        /// <summary>
        /// Appends to the end of the activation list; a duplicate name is logged and ignored, which
        /// keeps names unique in it.
        /// </summary>
        private void PushActivatedScene(string sceneName)
        {
            if(m_activatedSceneList.Contains(sceneName))
            {
                Debugger.LogWarn("检测到当前激活场景列表中已存在名称为‘{0}’的场景实例，重复插入相同场景名称失败！", sceneName);
                return;
            }
            m_activatedSceneList.Add(sceneName);
        }

        /// <summary>
        /// Removes the first matching name and recomputes focus; a name not in the list leaves
        /// everything unchanged.
        /// </summary>
        private void RemoveActivatedScene(string sceneName)
        {
            if (!m_activatedSceneList.Contains(sceneName)) return;

            var count = m_activatedSceneList.Count;
            for (int i = 0; i < count; ++i)
            {
                if (sceneName == m_activatedSceneList[i])
                {
                    m_activatedSceneList.RemoveAt(i);
                    ResetActivatedScene();
                    break;
                }
            }
        }

        /// <summary>
        /// PushActivatedScene appends, so index 0 holds the earliest scene still loaded. With A and
        /// then B loaded, A stays active until it is unloaded, and then B takes over; an empty list
        /// falls back to MAIN.
        /// </summary>
        public void ResetActivatedScene()
        {
            // kFIFO：Focus->FirstScene->LastSceneName
            if (m_activatedSceneList.Count > 0)
            {
                var lastSceneName = m_activatedSceneList[0];
                this.SetActiveScene(lastSceneName);
            }
            else
            {
                this.SetActiveScene("MAIN");
            }
        }

        // 当前激活场景列表
        private IDictionary<string, object> m_activeSceneMapping = null;
        // 等待加载场景列表
        private IDictionary<string, object> m_waitingLoadSceneMapping = null;
        // 已经被激活的场景名称列表
        private IList<string> m_activatedSceneList = null;
    }
}
