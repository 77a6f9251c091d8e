/*
 * Static helpers for C# and Lua that work on files, scene objects, shaders, the camera tween and
 * the NavMesh. Image loads run as a coroutine on the thread manager and answer through a callback.
 * Scene lookups start from an active object found by name, then walk all of its descendants,
 * hidden ones included. Some setters must run before the calls that read them: SetSceneRootObjName
 * before GetSceneRootObj, SetPlayerXRayShaderName before the shader swaps, and
 * GetSceneLightMapData before SetLightMapDataValue. CleanUp stops the tween, destroys the
 * temporary camera target and drops the light map snapshot.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityStandardAssets.ImageEffects;
using LorbeTro;
using LuaInterface;
using FairyGUI;
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Game
{
    /// <summary>
    /// 供C#与Lua调用的静态工具：文件、StreamingAssets中的图片、场景对象、材质与着色器、相机缓动和寻路.
    /// </summary>
    public class ExpressionHelper
    {
        /// <summary>
        /// CameraTweenToNum正在进行的缓动，结束或停止后为null
        /// </summary>
        public static Tweener CAMERA_ROTATE_TWEEN = null;

        /// <summary>
        /// 相机临时目标对象的名字
        /// </summary>
        public const string CAMERA_TEMP_TARGET = "CAMERA_TEMP_TARGET";

        /// <summary>
        /// 场景根对象的名字
        /// </summary>
        public static string SCENE_ROOT_NAME = null;

        /// <summary>
        /// Used both to add and to remove the rim material, so both calls find the same material.
        /// </summary>
        private const string RIM_MATERIAL_NAME = "RimMaterial";
        private const string RIM_SHADER_NAME = "Custom/RimLight";
        private const string SDK_TARGET_NAME = "SDK_TARGET";
        /// <summary>
        /// Default search radius for IsBlockPoint, in world units.
        /// </summary>
        private const float BLOCK_CHECK_RANGE = 0.1f;

        /// <summary>
        /// Both names stay null until SetPlayerXRayShaderName is called; ReplaceShader compares
        /// each material's shader name against them.
        /// </summary>
        private static string m_xRayShaderName = null;
        private static string m_matCapShaderName = null;
        /// <summary>
        /// Replaced by each GetSceneLightMapData call and set to null by CleanUp.
        /// </summary>
        private static SceneLightMapData m_sceneLightMapData = null;

        /// <summary>
        /// Every member is static, so an instance holds no state.
        /// </summary>
        public ExpressionHelper()
        {
            // do nothing.
        }

        #region 文件

        /// <summary>
        /// 文件的字节数，文件不存在时为0
        /// </summary>
        public static long GetFileSize(string path)
        {
            FileInfo info = new FileInfo(path);
            // FileInfo.Exists is also false when the path names a directory, so a directory gives
            // 0 as well.
            return info.Exists ? info.Length : 0;
        }

        /// <summary>
        /// 删除文件（不存在时什么也不做）
        /// </summary>
        public static void DeleteFile(string path)
        {
            FileUtil.SafeDeleteFile(path);
        }

        /// <summary>
        /// 删除路径上的文件，是目录时连同其内容一起删除
        /// </summary>
        public static void DeleteFileByPath(string path)
        {
            // Directories are checked first; the recursive flag lets a non-empty directory be
            // removed instead of throwing.
            if (Directory.Exists(path))
            {
                Directory.Delete(path, true);
            }
            else
            {
                DeleteFile(path);
            }
        }

        /// <summary>
        /// 复制文件并覆盖目标，目标目录不存在时先创建；源文件不存在时什么也不做，复制失败时记录错误后返回
        /// </summary>
        public static void CopyFile(string src, string dst)
        {
            // File.Exists is false for a directory, so a directory source is skipped as well.
            if (!File.Exists(src))
            {
                return;
            }
            try
            {
                FileUtil.SafeCopyFile(src, dst);
            }
            catch (Exception e)
            {
                // The error is logged and not rethrown, so the caller cannot tell that the copy
                // failed.
                Debug.LogError("CopyFile " + src + " -> " + dst + ": " + e.Message);
            }
        }

        /// <summary>
        /// 移动文件并覆盖目标，目标目录不存在时先创建；源文件不存在时什么也不做
        /// </summary>
        public static void MoveFileByPath(string src, string dst)
        {
            if (!File.Exists(src))
            {
                return;
            }
            // File.Move throws when the target directory is missing, so the directory is created
            // first.
            CreateFileDirectory(dst);
            // The overwrite flag replaces an existing target instead of throwing.
            File.Move(src, dst, true);
        }

        public static bool IsFileExists(string path)
        {
            return FileUtil.IsFileExists(path);
        }

        /// <summary>
        /// 创建文件所在的目录（已存在时什么也不做）
        /// </summary>
        public static void CreateFileDirectory(string path)
        {
            FileUtil.SafeCreateFileDirectory(path);
        }

        public static void WriteAllBytesToFile(string path, byte[] bytes)
        {
            // Creates the directory first; WriteAllBytes then replaces any existing file.
            CreateFileDirectory(path);
            File.WriteAllBytes(path, bytes);
        }

        /// <summary>
        /// 把已完成的WWW下载内容写到文件；未完成或出错时不写
        /// </summary>
        public static void WriteAllBytesToFileByWWW(string path, WWW www)
        {
            // A download that is still running has no complete bytes yet, so both unfinished and
            // failed downloads are refused.
            if (!www.isDone || !string.IsNullOrEmpty(www.error))
            {
                Debug.LogWarning("WWW未完成或出错，不写文件：" + path + " " + www.error);
                return;
            }
            WriteAllBytesToFile(path, www.bytes);
        }

        public static void WriteAllTextByPath(string path, string text)
        {
            CreateFileDirectory(path);
            // WriteAllText writes UTF-8 without a byte order mark and replaces any existing
            // content.
            File.WriteAllText(path, text);
        }

        /// <summary>
        /// 字符串（UTF-8）的MD5，32位小写十六进制
        /// </summary>
        public static string GetMD5Hash(string text)
        {
            // Convert.ToHexString gives uppercase hex, and the lowercase step makes the result
            // match GetFileMD5; the 16 hash bytes become 32 characters.
            return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(text))).ToLowerInvariant();
        }

        /// <summary>
        /// 文件内容的MD5，32位小写十六进制；文件不存在时为null
        /// </summary>
        public static string GetFileMD5(string path)
        {
            if (!File.Exists(path))
            {
                return null;
            }
            // Hashes the stream, so a large file is never read into memory all at once; the using
            // block closes it even if hashing throws.
            using (FileStream stream = File.OpenRead(path))
            {
                return Convert.ToHexString(MD5.HashData(stream)).ToLowerInvariant();
            }
        }

        /// <summary>
        /// 删除解压出来的数据目录，下次启动重新解压
        /// </summary>
        public static void DelExtractData()
        {
            GameConfigure.Instance.DelResourceDataPath();
        }

        /// <summary>
        /// 安装包中StreamingAssets目录的路径（可用File读取，也可作为WWW的地址）
        /// </summary>
        public static string GetPlatFormStreamingAssetsPath()
        {
            return Application.streamingAssetsPath;
        }

        #endregion

        #region StreamingAssets中的图片

        /// <summary>
        /// 在线程管理器上以协程读取StreamingAssets中的图片，完成后回调（读取失败时回调null）
        /// </summary>
        /// <param name="url">相对StreamingAssets的路径，例如"agentres/extract/extract_bg.png"</param>
        public static void GetAssetsFuiTextureByUrl(string url, Action<NTexture> callback)
        {
            // Returns at once; the callback runs later, after the coroutine finishes on the thread
            // manager.
            Facade.SharedInstance().ThreadManager.StartCoroutine(EGetAssetsFuiTextureByUrl(url, callback));
        }

        public static IEnumerator EGetAssetsFuiTextureByUrl(string url, Action<NTexture> callback)
        {
            // Path.Combine joins the relative url to the StreamingAssets path; a rooted url would
            // replace that path entirely.
            WWW www = new WWW(Path.Combine(GetPlatFormStreamingAssetsPath(), url));
            // The coroutine resumes only once the download has finished, successfully or not.
            yield return www;

            NTexture texture = null;
            // A texture is built only when there is no error and a texture exists; otherwise the
            // callback still runs, with null.
            if (string.IsNullOrEmpty(www.error) && null != www.texture)
            {
                texture = new NTexture(www.texture);
            }
            // A non-null callback runs exactly once per completed coroutine.
            if (null != callback)
            {
                callback(texture);
            }
        }

        /// <summary>
        /// GetAssetsFuiTextureByUrl的Lua形式：图片（或null）交给Lua函数
        /// </summary>
        public static void LuaGetAssetsFuiTextureByUrl(string url, LuaFunction func)
        {
            GetAssetsFuiTextureByUrl(url, LuaCallback(func));
        }

        /// <summary>
        /// Returns the enumerator without starting it, so the caller has to run it; the Lua
        /// function is disposed only when the enumerator reaches its callback.
        /// </summary>
        public static IEnumerator ELuaGetAssetsFuiTextureByUrl(string url, LuaFunction func)
        {
            return EGetAssetsFuiTextureByUrl(url, LuaCallback(func));
        }

        /// <summary>
        /// The returned callback calls the function and then disposes it, so each wrapper can be
        /// used only once.
        /// </summary>
        private static Action<NTexture> LuaCallback(LuaFunction func)
        {
            return texture =>
            {
                func.Call(texture);
                func.Dispose();
            };
        }

        #endregion

        #region 场景对象

        /// <summary>
        /// Must run before GetSceneRootObj, which looks up whatever name is stored here.
        /// </summary>
        public static void SetSceneRootObjName(string name)
        {
            SCENE_ROOT_NAME = name;
        }

        /// <summary>
        /// 名为SCENE_ROOT_NAME的场景根对象，没有时为null
        /// </summary>
        public static GameObject GetSceneRootObj()
        {
            return GetObjByName(SCENE_ROOT_NAME);
        }

        /// <summary>
        /// 场景中激活的同名对象，没有时为null
        /// </summary>
        public static GameObject GetObjByName(string name)
        {
            // GameObject.Find returns only active objects, and a name containing '/' is read as a
            // path.
            return GameObject.Find(name);
        }

        /// <summary>
        /// 名为parentName的对象下（含隐藏的）第一个名为childName的子孙对象，没有时为null
        /// </summary>
        public static GameObject GetChildObjByName(string parentName, string childName)
        {
            // The parent must be active to be found by name, but the matching child may be hidden;
            // the first match in depth-first order is returned.
            List<GameObject> found = FindChildren(GetObjByName(parentName), name => name == childName);
            return found.Count > 0 ? found[0] : null;
        }

        /// <summary>
        /// 显示或隐藏名为parentName的对象下所有名字等于name的子孙对象
        /// </summary>
        public static void SetObjsActiveByFullName(string parentName, string name, bool active)
        {
            SetObjsActive(GetObjByName(parentName), n => n == name, active);
        }

        /// <summary>
        /// 显示或隐藏parent下所有名字含有part的子孙对象
        /// </summary>
        public static void SetObjsActiveByContainName(GameObject parent, string part, bool active)
        {
            // string.Contains compares ordinally, so matching is case-sensitive.
            SetObjsActive(parent, n => n.Contains(part), active);
        }

        public static void SetObjsActiveByContainName(string parentName, string part, bool active)
        {
            SetObjsActiveByContainName(GetObjByName(parentName), part, active);
        }

        /// <summary>
        /// 显示或隐藏parent下所有名字以part开头的子孙对象
        /// </summary>
        public static void SetObjsActiveByBeginName(GameObject parent, string part, bool active)
        {
            SetObjsActive(parent, n => n.StartsWith(part), active);
        }

        public static void SetObjsActiveByBeginName(string parentName, string part, bool active)
        {
            SetObjsActiveByBeginName(GetObjByName(parentName), part, active);
        }

        /// <summary>
        /// The full list is built before any object is toggled, so hiding one match does not stop
        /// its hidden descendants from being toggled too.
        /// </summary>
        private static void SetObjsActive(GameObject parent, Predicate<string> match, bool active)
        {
            foreach (GameObject obj in FindChildren(parent, match))
            {
                obj.SetActive(active);
            }
        }

        /// <summary>
        /// parent下（含隐藏的）名字符合的子孙对象，parent为null时为空
        /// </summary>
        private static List<GameObject> FindChildren(GameObject parent, Predicate<string> match)
        {
            List<GameObject> found = new List<GameObject>();
            if (null != parent)
            {
                // Passing true includes inactive objects; the result also contains the parent's
                // own Transform, which the next check removes.
                foreach (Transform child in parent.GetComponentsInChildren<Transform>(true))
                {
                    if (child.gameObject != parent && match(child.name))
                    {
                        found.Add(child.gameObject);
                    }
                }
            }
            // Empty when the parent is missing, so callers given an unknown parent name change
            // nothing.
            return found;
        }

        /// <summary>
        /// 启用或停用对象及其子孙上的所有Animator
        /// </summary>
        public static void SetAnimatorEnable(GameObject obj, bool enable)
        {
            // Passing true also reaches Animators on hidden descendants.
            foreach (Animator animator in obj.GetComponentsInChildren<Animator>(true))
            {
                animator.enabled = enable;
            }
        }

        /// <summary>
        /// 启用对象及其子孙上的所有Animator，并从头播放当前状态
        /// </summary>
        public static void ObjectAllAnimatorPlay(GameObject obj)
        {
            foreach (Animator animator in obj.GetComponentsInChildren<Animator>(true))
            {
                // An Animator must be enabled to advance, so it is enabled before Play.
                animator.enabled = true;
                // Layer -1 with normalized time 0 restarts the state from its beginning.
                animator.Play(0, -1, 0f);
            }
        }

        /// <summary>
        /// 播放或停止对象及其子孙上的所有粒子系统
        /// </summary>
        public static void SetParticleSystemEnable(GameObject obj, bool enable)
        {
            // Every system found, including those on hidden descendants, is played or stopped
            // individually.
            foreach (ParticleSystem ps in obj.GetComponentsInChildren<ParticleSystem>(true))
            {
                if (enable)
                {
                    ps.Play();
                }
                else
                {
                    ps.Stop();
                }
            }
        }

        /// <summary>
        /// 技能对象：Animator与粒子系统一起开关
        /// </summary>
        public static void SetSkillAnimatorAndPs(GameObject obj, bool enable)
        {
            // Runs both switches on the same object tree.
            SetAnimatorEnable(obj, enable);
            SetParticleSystemEnable(obj, enable);
        }

        /// <summary>
        /// 记下当前场景的光照贴图并返回
        /// </summary>
        public static SceneLightMapData GetSceneLightMapData()
        {
            // A new instance each time, so a snapshot returned earlier is not changed by this
            // call.
            m_sceneLightMapData = new SceneLightMapData();
            m_sceneLightMapData.lightmaps = LightmapSettings.lightmaps;
            m_sceneLightMapData.lightmapsMode = LightmapSettings.lightmapsMode;
            return m_sceneLightMapData;
        }

        /// <summary>
        /// 把GetSceneLightMapData记下的光照贴图设回（没有记下时什么也不做）
        /// </summary>
        public static void SetLightMapDataValue()
        {
            // Does nothing before the first GetSceneLightMapData call and after CleanUp.
            if (null != m_sceneLightMapData)
            {
                LightmapSettings.lightmaps = m_sceneLightMapData.lightmaps;
                LightmapSettings.lightmapsMode = m_sceneLightMapData.lightmapsMode;
            }
        }

        #endregion

        #region 材质与着色器

        /// <summary>
        /// 玩家透视（XRay）效果用的着色器名和平时的MatCap着色器名
        /// </summary>
        public static void SetPlayerXRayShaderName(string xRayShaderName, string matCapShaderName)
        {
            // Must be set before ReplaceMatCapXRayEffectShader or RestoreMatCapShader; until then
            // both names are null.
            m_xRayShaderName = xRayShaderName;
            m_matCapShaderName = matCapShaderName;
        }

        /// <summary>
        /// 给对象的渲染器各加一个边缘光材质
        /// </summary>
        public static void AddRimMaterials(GameObject obj)
        {
            // Goes through the cast in GuiManager(), which throws InvalidCastException if the
            // facade holds a different GuiManager type.
            GuiManager().AddMaterials(obj, RIM_MATERIAL_NAME, RIM_SHADER_NAME);
        }

        /// <summary>
        /// 去掉AddRimMaterials加的边缘光材质
        /// </summary>
        public static void RemoveRimMaterials(GameObject obj)
        {
            GuiManager().RemoveMaterials(obj, RIM_MATERIAL_NAME);
        }

        /// <summary>
        /// 对象的材质中用MatCap着色器的换成XRay着色器（同ResetShader，改的是共享材质）
        /// </summary>
        public static void ReplaceMatCapXRayEffectShader(GameObject obj)
        {
            // Shared materials are changed, so every other object using the same material switches
            // too.
            ReplaceShader(obj, m_matCapShaderName, m_xRayShaderName);
        }

        /// <summary>
        /// 对象的材质中用XRay着色器的换回MatCap着色器
        /// </summary>
        public static void RestoreMatCapShader(GameObject obj)
        {
            ReplaceShader(obj, m_xRayShaderName, m_matCapShaderName);
        }

        private static void ReplaceShader(GameObject obj, string fromName, string toName)
        {
            // The target shader is fetched first; if it cannot be found, no material is touched.
            Shader shader = __GuiManager.GetShader(toName);
            if (null == shader)
            {
                return;
            }
            foreach (Renderer renderer in obj.GetComponentsInChildren<Renderer>(true))
            {
                foreach (Material material in renderer.sharedMaterials)
                {
                    // Null checks skip empty material slots; only materials whose current shader
                    // name equals fromName are switched.
                    if (null != material && null != material.shader && material.shader.name == fromName)
                    {
                        material.shader = shader;
                    }
                }
            }
        }

        private static __GuiManager GuiManager()
        {
            return (__GuiManager)SimpleFacade.Instance().GuiManager;
        }

        /// <summary>
        /// 关闭主相机上的后期特效
        /// </summary>
        public static void CloseMainCameraEffect()
        {
            // Overload for callers that only ever close the effects.
            CloseMainCameraEffect(true);
        }

        /// <summary>
        /// 关闭（true）或重新打开（false）主相机上的后期特效
        /// </summary>
        public static void CloseMainCameraEffect(bool isClose)
        {
            // Camera.main is the first enabled camera tagged MainCamera and is null when there is
            // none.
            Camera camera = Camera.main;
            if (null == camera)
            {
                return;
            }
            // Only effects on the camera's own object are switched, not those on its children.
            foreach (PostEffectsBase effect in camera.GetComponents<PostEffectsBase>())
            {
                effect.enabled = !isClose;
            }
        }

        /// <summary>
        /// 释放本类持有的东西：相机缓动、相机临时目标和记下的光照贴图
        /// </summary>
        public static void CleanUp()
        {
            // The tween is stopped before its target is destroyed.
            StopCameraTweenToNum();
            GameObject target = GameObject.Find(CAMERA_TEMP_TARGET);
            if (null != target)
            {
                // Destroy takes effect at the end of the frame, so a Find for this name in the
                // same frame can still return it.
                GameObject.Destroy(target);
            }
            m_sceneLightMapData = null;
        }

        /// <summary>
        /// 创建接收SDK回调消息的常驻对象（已有时什么也不做）
        /// </summary>
        public static void AddSdkTargetObj()
        {
            // Find sees only active objects, so an inactive object with this name is not counted.
            if (null == GameObject.Find(SDK_TARGET_NAME))
            {
                // DontDestroyOnLoad keeps the object alive across scene loads.
                GameObject.DontDestroyOnLoad(new GameObject(SDK_TARGET_NAME));
            }
        }

        #endregion

        #region 相机

        /// <summary>
        /// 在duration秒内把数值从from匀速变到to，每帧把当前值交给Lua函数；缓动存于CAMERA_ROTATE_TWEEN，结束后清空
        /// </summary>
        public static void CameraTweenToNum(float from, float to, float duration, LuaFunction func)
        {
            // Only one tween runs at a time; starting a new one kills the old one.
            StopCameraTweenToNum();
            // The local value is captured by the getter, the setter and OnUpdate, which all share
            // it.
            float value = from;
            // Linear easing: from 0 to 90 over 2 seconds gives 22.5 after 0.5 seconds.
            Tweener tween = DOTween.To(() => value, v => value = v, to, duration).SetEase(Ease.Linear);
            tween.OnUpdate(() => func.Call(value)).OnComplete(() =>
            {
                // The field is cleared only while it still holds this tween, so a newer tween
                // stored there is kept.
                if (CAMERA_ROTATE_TWEEN == tween)
                {
                    CAMERA_ROTATE_TWEEN = null;
                }
                // The function is disposed after the last update, so it must not be used again.
                func.Dispose();
            });
            CAMERA_ROTATE_TWEEN = tween;
        }

        public static void StopCameraTweenToNum()
        {
            if (null != CAMERA_ROTATE_TWEEN)
            {
                // Kill does not complete the tween, so its OnComplete does not run.
                CAMERA_ROTATE_TWEEN.Kill();
                CAMERA_ROTATE_TWEEN = null;
            }
        }

        /// <summary>
        /// 确保相机临时目标对象存在（没有时创建），再把它的Transform交给Lua函数
        /// </summary>
        public static void DoCheckCameraTmpTargetObj(LuaFunction func)
        {
            GameObject target = GameObject.Find(CAMERA_TEMP_TARGET);
            if (null == target)
            {
                // Created in the active scene without DontDestroyOnLoad, so a scene load removes
                // it.
                target = new GameObject(CAMERA_TEMP_TARGET);
            }
            func.Call(target.transform);
            // Disposed after a single call, so each Lua function serves one request.
            func.Dispose();
        }

        /// <summary>
        /// 相机临时目标对象的Transform，没有时为null
        /// </summary>
        public static Transform DoGetCameraTmpTargetObj()
        {
            // Find sees only active objects, so a hidden target gives null.
            GameObject target = GameObject.Find(CAMERA_TEMP_TARGET);
            return null == target ? null : target.transform;
        }

        #endregion

        #region 寻路

        public static NavMeshPath FindPathFromNaveMeshInfo(Vector3 from, Vector3 to)
        {
            NavMeshPath path = new NavMeshPath();
            // The bool result is ignored; success shows in the path's status and corners.
            NavMesh.CalculatePath(from, to, NavMesh.AllAreas, path);
            return path;
        }

        /// <summary>
        /// 路径的拐点（含起点和终点），找不到路时为空
        /// </summary>
        public static Vector3[] FindPathFromNaveMesh(Vector3 from, Vector3 to)
        {
            // A partial path still yields corners up to the nearest reachable point.
            return FindPathFromNaveMeshInfo(from, to).corners;
        }

        public static bool FindPathIsCanReach(Vector3 from, Vector3 to)
        {
            // A partial path counts as unreachable; only PathComplete returns true.
            return FindPathFromNaveMeshInfo(from, to).status == NavMeshPathStatus.PathComplete;
        }

        public static bool IsBlockPoint(Vector3 pos)
        {
            return IsBlockPoint(pos, BLOCK_CHECK_RANGE);
        }

        /// <summary>
        /// range内没有可走的点时为阻挡点
        /// </summary>
        public static bool IsBlockPoint(Vector3 pos, float range)
        {
            NavMeshHit hit;
            // SamplePosition searches for the nearest NavMesh point within range; with the default
            // range of 0.1, any point farther than that from the mesh counts as blocked.
            return !NavMesh.SamplePosition(pos, out hit, range, NavMesh.AllAreas);
        }

        /// <summary>
        /// 从pos朝target方向最远能走到的位置（见GetCanMoveMaxDistancePositionByDir）
        /// </summary>
        public static Vector3 GetCanMoveMaxDistancePosition(Vector3 pos, Vector3 target, float maxDistance, float step, float sampleRange = 1f, float minDistance = 0f, float offsetAngle = 0f)
        {
            // Only x and z of the target are used, so a height difference is ignored; a target
            // directly above or below pos gives a zero direction.
            return GetCanMoveMaxDistancePositionByDir(pos, target.x - pos.x, target.z - pos.z, maxDistance, step, sampleRange, minDistance, offsetAngle);
        }

        /// <summary>
        /// 从pos沿水平方向(dirX, dirZ)再转offsetAngle度，从maxDistance起每次近step地试，
        /// 取第一个离它sampleRange内有可走点、且能从pos直线走到的位置；走不到minDistance以外时为pos
        /// </summary>
        public static Vector3 GetCanMoveMaxDistancePositionByDir(Vector3 pos, float dirX, float dirZ, float maxDistance, float step, float sampleRange = 1f, float minDistance = 0f, float offsetAngle = 0f)
        {
            // A zero direction normalizes to zero, so every sample lands on pos; a positive angle
            // turns clockwise seen from above.
            Vector3 dir = Quaternion.Euler(0, offsetAngle, 0) * new Vector3(dirX, 0, dirZ).normalized;
            NavMeshHit hit, block;
            // With maxDistance 5, step 2 and minDistance 0, distances 5, 3 and 1 are tried; a step
            // of zero or less subtracts infinity, so only maxDistance is tried.
            for (float distance = maxDistance; distance > minDistance; distance -= step > 0 ? step : float.PositiveInfinity)
            {
                // NavMesh.Raycast returns true when the straight path is blocked, so a hit must
                // also be reachable in a straight line; the sampled NavMesh point is returned, not
                // the probe point.
                if (NavMesh.SamplePosition(pos + dir * distance, out hit, sampleRange, NavMesh.AllAreas) && !NavMesh.Raycast(pos, hit.position, out block, NavMesh.AllAreas))
                {
                    return hit.position;
                }
            }
            // Returning pos signals failure; callers detect it by comparing the result with pos.
            return pos;
        }

        /// <summary>
        /// 摇杆移动：先按摇杆方向试，走不动时左右交替每次多转angleStep度，最多各转tryCount次
        /// </summary>
        public static Vector3 GetJoyStickCanMoveMaxDistancePositionByDir(Vector3 pos, float dirX, float dirZ, float maxDistance, float step, float angleStep = 10f, float tryCount = 9f, float sampleRange = 1f, float minDistance = 0f, float offsetAngle = 0f)
        {
            // tryCount is truncated to an int; the default of 9 gives 2*9+1 = 19 attempts.
            for (int i = 0; i <= 2 * (int)tryCount; i++)
            {
                // Integer division pairs the turns: i = 0, 1, 2, 3, 4 gives offsets 0, +10, -10,
                // +20, -20 with the default step, ending at -90 when i = 18.
                float angle = offsetAngle + (i + 1) / 2 * angleStep * (i % 2 == 0 ? -1 : 1);
                Vector3 result = GetCanMoveMaxDistancePositionByDir(pos, dirX, dirZ, maxDistance, step, sampleRange, minDistance, angle);
                // Vector3 inequality in Unity is approximate, so a found point within about 1e-5
                // of pos is treated as no move.
                if (result != pos)
                {
                    return result;
                }
            }
            return pos;
        }

        /// <summary>
        /// 水平面上从正前方（z轴）顺时针转angle度的方向
        /// </summary>
        public static Vector3 GetOffsetDirByAngle(float angle)
        {
            // An angle of 90 gives (1, 0, 0), the +x direction.
            return Quaternion.Euler(0, angle, 0) * Vector3.forward;
        }

        #endregion
    }
}
