/*
 * Owns the scene's main camera and creates game objects in either the view or the world scene.
 * Initialize builds the camera and a downward probe ray 100 units above the origin, and registers
 * the command that OnEventNotify forwards events to. Cleanup removes that command and destroys the
 * camera. Async object loads go to ResourceManager with this manager as the target, so results
 * come back through AddEvent.
 */
using System.Collections.Generic;
using UnityEngine;

namespace LorbeTro
{
    /// <summary>
    /// 对象管理器模块的实现抽象类
    /// </summary>
    public abstract class ObjectManager : Manager
    {
        /// <summary>
        /// Reused by GetGroundHeightOnTargetPosition, so each query only moves the origin instead
        /// of building a new ray.
        /// </summary>
        protected Ray m_surfaceVerticalRay;
        protected Vector3 m_surfaceVerticalPosition;
        public override bool Initialize(Facade facade)
        {
            if (!base.Initialize(facade)) return false;
            CreateMainCamera();
            // The probe height is fixed at 100 and only x and z change later, so every cast starts
            // at y = 100.
            m_surfaceVerticalPosition = Vector3.zero + Vector3.up * 100.0f;
            m_surfaceVerticalRay = new Ray(m_surfaceVerticalPosition, Vector3.down);
            RegisterCommand("NE.ObjectHandler.OnObjectWasAwakened", typeof(ObjectLoadedCommand));
            return true;
        }
        public override void Cleanup()
        {
            RemoveCommand("NE.ObjectHandler.OnObjectWasAwakened");
            DestroyMainCamera();
            base.Cleanup();
        }
        public override void Dump()
        { }
        protected override void OnLoaded()
        { }
        protected override void OnStart()
        { }
        protected override void OnDestroy()
        { }
        protected override void OnEventNotify(int eventID, object data)
        {
            KeyValuePair<int, object> kv = new KeyValuePair<int, object>(eventID, data);
            SendMessageCommand("NE.ObjectHandler.OnObjectWasAwakened", kv);
        }
        public void LoadObject(int objectID, string assetBundle, string assetName)
        { }
        public void LoadObjectAsync(int objectID, string assetBundle, string assetName, bool retain = false)
        {
            // Passing this makes ResourceManager report the result with AddEvent(objectID, asset)
            // on this manager.
            ResourceManager.LoadAssetsAsync(objectID, assetBundle, assetName, this, retain);
        }
        public void UnloadObject(int objectID)
        { }
        public GameObject CreateViewGameObject(string name)
        {
            // The object is created between the focus call and ResetActivatedScene because Unity
            // places a new GameObject in whichever scene is active at that moment.
            SceneManager.FocusToView();
            GameObject go = new GameObject(name);
            SceneManager.ResetActivatedScene();
            return go;
        }
        public GameObject CreateWorldGameObject(string name)
        {
            SceneManager.FocusToWorld();
            GameObject go = new GameObject(name);
            SceneManager.ResetActivatedScene();
            return go;
        }
        private GameObject CreateMainCamera()
        {
            // A second call returns the existing camera with a warning instead of creating
            // another.
            if (null != m_mainCamera)
            {
                Debugger.LogWarn("当前场景的主相机对象实例已被创建，不可重复构建主相机对象！");
                return m_mainCamera;
            }
            GameObject camera = CreateWorldGameObject("MainCamera");
            camera.tag = "MainCamera";
            camera.layer = 1;
            Transform trans = camera.transform;
            trans.position = Vector3.zero;
            trans.rotation = Quaternion.Euler(Vector3.zero);
            m_mainCameraComponent = camera.AddComponent<Camera>();
            this.m_mainCamera = camera;
            return m_mainCamera;
        }
        private void DestroyMainCamera()
        {
            if (null != m_mainCamera)
            {
                m_mainCameraComponent = null;
                Object.Destroy(m_mainCamera);
                m_mainCamera = null;
            }
        }
        /// <summary>
        /// 获取目标坐标点的垂线拉地表的高度
        /// </summary>
        public float GetGroundHeightOnTargetPosition(Vector3 position)
        {
            this.m_surfaceVerticalPosition.x = position.x;
            this.m_surfaceVerticalPosition.z = position.z;
            this.m_surfaceVerticalRay.origin = this.m_surfaceVerticalPosition;
            RaycastHit hitInfo;
            // The cast runs 200 units down from y = 100, so it finds surfaces between y = 100 and
            // y = -100. For position (5, 3, -2) the ray starts at (5, 100, -2), and a first hit
            // tagged Ground at y = 12 gives 12.
            if (Physics.Raycast(this.m_surfaceVerticalRay, out hitInfo, 200.0f))
            {
                if (hitInfo.collider.CompareTag("Ground"))
                {
                    return hitInfo.point.y;
                }
            }
            // Also returned when nothing is hit or the first hit is not tagged Ground, so this
            // cannot be told apart from a real ground height of 0.
            return 0.0f;
        }
        public GameObject MainCamera
        {
            get { return this.m_mainCamera; }
        }
        public Camera MainCameraComponent
        {
            get { return this.m_mainCameraComponent; }
        }
        protected GameObject m_mainCamera = null;
        protected Camera m_mainCameraComponent = null;
    }
}
