/*
 * Bridges Unity's MonoBehaviour lifecycle to a SimpleFacade. Awake fetches the facade and the main
 * camera. Update turns a left-button press, drag or release on a Ground-tagged collider into a
 * world point for the TouchManager, then ticks the facade; LateUpdate ticks it again. Startup must
 * run after Awake: it starts the facade, registers the NE.Director command names and creates the
 * two per-frame messages. Before Startup and after Shutdown those messages are null and no
 * per-frame command is sent. CheckAppVersion loads the StreamingAssets version text into
 * GameConfigure, reconciles versions, then calls Prepared to start resource extraction.
 */
using System.Collections;
using UnityEngine;
using LuaInterface;
using LorbeTro;
using Debugger = LorbeTro.Debugger;
using Environment = LorbeTro.Environment;
using Resource = LorbeTro.Resource;

namespace Game
{

    public abstract class Engine: MonoBehaviour
    {

        public delegate void OnPreparedInitializedHandler();


        /// <summary>
        /// Subscribers come only through AddPreparedInitializedHandler; OnPreparedInitialized
        /// invokes the field directly, which throws NullReferenceException if nothing has
        /// subscribed.
        /// </summary>
        private event OnPreparedInitializedHandler m_preparedInitializedHandler;
        /// <summary>
        /// Cached in Awake; Camera.main is null when no enabled camera is tagged MainCamera, so
        /// MouseTouchedToWorld looks it up again on demand.
        /// </summary>
        private Camera m_mainCamera;


        protected SimpleFacade m_facade = null;
        /// <summary>
        /// Created in Startup and cleared in Shutdown; Update and LateUpdate send these only while
        /// non-null, resending the same instance every frame.
        /// </summary>
        protected IMessage m_updateMessage = null;
        protected IMessage m_lateUpdateMessage = null;

        protected Engine()
        {
        }

        protected virtual void Awake()
        {
            m_facade = SimpleFacade.Instance();
            m_mainCamera = Camera.main;
            Debugger.Assert(null != m_facade);
        }

		protected virtual void Start(){

		}

        /// <summary>
        /// Casts a ray from the main camera through the screen point for at most 200 units and
        /// succeeds only if the nearest hit has the Ground tag; a nearer collider with another tag
        /// blocks the ground, and every failing case leaves worldPosition at Vector3.zero.
        /// </summary>
        private bool MouseTouchedToWorld(Vector3 mousePosition, out Vector3 worldPosition)
        {
            worldPosition = Vector3.zero;

            if (null == m_mainCamera)
                m_mainCamera = Camera.main;

            if (null == m_mainCamera)
                return false;

            Ray ray = m_mainCamera.ScreenPointToRay(mousePosition);

            RaycastHit hit;

            if (Physics.Raycast(ray, out hit, 200f))
            {
                if (hit.collider.CompareTag("Ground"))
                {
                    worldPosition = hit.point;
                    return true;
                }

                
            }
            return false;
        }

        System.Array mKeyCodeArray;

        /// <summary>
        /// 是否是键盘代码
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        bool IsKeyboardCode(KeyCode code)
        {

            // In Unity's KeyCode enum the keyboard keys lie at or below Menu and the mouse and
            // joystick codes lie above it, so one comparison splits them.
            if (code <= KeyCode.Menu)
            {
                return true;
            }    

            return false;

        }


        protected virtual void Update()
        {
            // Input.anyKey includes mouse buttons, so held-mouse moves are only seen while a
            // button or key is down; the release frame, when nothing is held, is let in too.
            if (Input.anyKey || Input.GetMouseButtonUp(0))
            {
                TouchManager touchManager = m_facade.TouchManager;

                // Pointer events over FairyGUI are left to the UI, so a click on a UI element does
                // not also reach the world.
                if (!FairyGUI.Stage.isTouchOnUI)
                {
                    // Only one branch runs per frame, press first, so a frame with both down and
                    // up reports just the press; a move is reported only while the button is held
                    // and was not newly pressed or released.
                    if (Input.GetMouseButtonDown(0))
                    {
                        Vector3 mouseDownWorldPosition;
                        if (MouseTouchedToWorld(Input.mousePosition, out mouseDownWorldPosition))
                            touchManager.MouseButtonPressed(mouseDownWorldPosition);
                    }
                    else if (Input.GetMouseButtonUp(0))
                    {
                        Vector3 mouseUpWorldPosition;
                        if (MouseTouchedToWorld(Input.mousePosition, out mouseUpWorldPosition))
                            touchManager.MouseButtonReleased(mouseUpWorldPosition);
                    }
                    else
                    {
                        Vector3 mouseMoveWorldPosition;
                        if (Input.GetMouseButton(0) && MouseTouchedToWorld(Input.mousePosition, out mouseMoveWorldPosition))
                            touchManager.MouseButtonMoved(mouseMoveWorldPosition);
                    }
                }
            }

            m_facade.Update();

            if (null != m_updateMessage)
                m_facade.SendMessageCommand(m_updateMessage);
        }

        protected virtual void LateUpdate()
        {

            m_facade.LateUpdate();

            if (null != m_lateUpdateMessage)
                m_facade.SendMessageCommand(m_lateUpdateMessage);

        }

        protected virtual void OnDestroy()
        {
            m_facade = null;
            SimpleFacade.Destroy();
        }

        private void OnPreparedInitialized()
        {
            m_preparedInitializedHandler();
        }

        public void AddPreparedInitializedHandler(OnPreparedInitializedHandler handler)
        {
            m_preparedInitializedHandler += handler;
        }

        /// <summary>
        /// Hands off to Archiver.CheckExtractResource; CheckAppVersion calls this on both its error
        /// and success paths.
        /// </summary>
        public void Prepared()
        {
            Archiver archiver = Archiver.Instance();
            archiver.CheckExtractResource();
        }

        /// <summary>
        /// Coroutine, so it must be run with StartCoroutine. On a load error the stored text is
        /// emptied, which makes ReadVersionTxt leave the StreamingAssets source out; either way
        /// versions are reconciled with the unpack check on before Prepared runs.
        /// </summary>
        public IEnumerator CheckAppVersion() {

            var www = new WWW(GameConfigure.Instance.GetAssetStreamsVersionFilePath());

            yield return www;

            if (!string.IsNullOrEmpty(www.error))
            {
                GameConfigure.Instance.mAssetStreamsVersionText = string.Empty;
                www.Dispose();
                GameConfigure.Instance.ReadVersionTxt(true);
                Prepared();
                yield break;
            }

            if (www.isDone)
            {
                GameConfigure.Instance.mAssetStreamsVersionText = www.text;
                www.Dispose();
                GameConfigure.Instance.ReadVersionTxt(true);
                Prepared();
            }
            
        }



        public void Startup()
        {
            // The facade is started before any command is registered or message sent.
            m_facade.Startup();
            

            m_facade.RegisterCommand("NE.Director.OnStartup", typeof(StartupCommand));
            m_facade.RegisterCommand("NE.Director.OnShutdown", typeof(ShutdownCommand));
            m_facade.RegisterCommand("NE.Director.OnApplicationDidFinishLaunching", typeof(FinishLaunchingCommand));
            m_facade.RegisterCommand("NE.Director.OnApplicationDidEnterBackground", typeof(EnterBackgroundCommand));
            m_facade.RegisterCommand("NE.Director.OnApplicationWillEnterForeground", typeof(EnterForegroundCommand));
            m_facade.RegisterCommand("NE.Director.OnUpdate", typeof(UpdateCommand));
            m_facade.RegisterCommand("NE.Director.OnLateUpdate", typeof(LateUpdateCommand));

            m_updateMessage = new Message("NE.Director.OnUpdate");
            m_lateUpdateMessage = new Message("NE.Director.OnLateUpdate");
            
            m_facade.SendMessageCommand("NE.Director.OnStartup", null);
            m_facade.SendMessageCommand("NE.Director.OnApplicationDidFinishLaunching", null);
        }



        public void Shutdown()
        {
            // OnShutdown is sent while its command is still registered; the messages are then
            // nulled so no per-frame command is sent for names about to be removed, and the facade
            // shuts down last.
            m_facade.SendMessageCommand("NE.Director.OnShutdown", null);

            m_updateMessage = null;
            m_lateUpdateMessage = null;

            m_facade.RemoveCommand("NE.Director.OnStartup");
            m_facade.RemoveCommand("NE.Director.OnShutdown");
            m_facade.RemoveCommand("NE.Director.OnApplicationDidFinishLaunching");
            m_facade.RemoveCommand("NE.Director.OnApplicationDidEnterBackground");
            m_facade.RemoveCommand("NE.Director.OnApplicationWillEnterForeground");
            m_facade.RemoveCommand("NE.Director.OnUpdate");
            m_facade.RemoveCommand("NE.Director.OnLateUpdate");



            m_facade.Shutdown();
        }





    }
}
