/*
 * Loads asset bundles and their assets, counting uses so a bundle and its dependencies are
 * unloaded only when no caller still holds them. Load methods queue a LoadRequest and raise the
 * counts at once. Execute starts one queued request at a time through OnLoadAsset, which opens the
 * bundle and any missing manifest dependencies before running the request's OnLoad. Results reach
 * a target manager through AddEvent, and UnloadAssetBundle gives a use back. Startup must have
 * read the manifest first, because loading and counting both query it for dependencies.
 */
using UnityEngine;
using ICSharpCode.SharpZipLib.Zip;

using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace LorbeTro
{
	public abstract class ResourceManager : Manager
	{
		#region properties
		/// <summary>
		/// Read in Startup from the bundle named StreamingAssets; every dependency lookup goes
		/// through it.
		/// </summary>
		private AssetBundleManifest m_assetBundleManifest = null;

		/// <summary>
		/// Requests added by the load methods and not yet started, served first in, first out.
		/// </summary>
		private List<LoadRequest> m_waitingRequestList = null;
		/// <summary>
		/// Holds the single request in progress; Execute starts another only when this is empty,
		/// and OnLoadAsset removes it when done.
		/// </summary>
		private List<LoadRequest> m_doingRequestList = null;
		/// <summary>
		/// Maps a bundle name to its number of outstanding uses; a name is removed rather than kept
		/// at zero.
		/// </summary>
		private Dictionary<string, int> m_referencedMapping = null;
		/// <summary>
		/// Bundles currently open, keyed by normalized name such as "ui/main.unity3d".
		/// </summary>
		private IDictionary<string, AssetBundle> m_loadAssetMapping = null;
		#endregion

		#region public methods
		public override bool Initialize(Facade facade)
		{
			if (!base.Initialize(facade))
				return false;

			m_waitingRequestList = new List<LoadRequest>();
			m_doingRequestList = new List<LoadRequest>();
			m_referencedMapping = new Dictionary<string, int>();
			m_loadAssetMapping = new Dictionary<string, AssetBundle>();

			RegisterCommand("NE.ResourceHandler.OnResourceWasAwakened", typeof(ResourceLoadedCommand));
			Downloader.Instance().AddLoadedResourceHandler(new Downloader.OnLoadedResourceHandler(DownloadRecourceLoadedHandler));
			return true;
		}

		/// <summary>
		/// Runs the upload on a worker thread and moves both callbacks back to the main thread.
		/// There UploadResourceHandler passes type 1 for the first callback and type 2 for the
		/// second to Lua, together with resourceID and the message.
		/// </summary>
		public void UploadFile(int resourceID, string filePath, string url, string saveName, string postParams = "")
		{
			HttpUploader temp = new HttpUploader
            {
				fileNamePath = filePath,
				url = url,
				saveName = saveName,
				postParams = postParams
			};

            Facade.SharedInstance().ThreadManager.RunAsync(delegate
            {
				temp.Upload(delegate (string msg)
				{
					Facade.SharedInstance().ThreadManager.QueueOnMainThread(() => UploadResourceHandler(1, resourceID, msg));
				}, delegate (string msg)
				{
					Facade.SharedInstance().ThreadManager.QueueOnMainThread(() => UploadResourceHandler(2, resourceID, msg));
				});
			});
		}

		public override void Cleanup()
		{
			// A new delegate for the same method compares equal to the one added in Initialize,
			// since delegate equality is by target and method.
			Downloader.Instance().RemoveLoadedResourceHandler(new Downloader.OnLoadedResourceHandler(DownloadRecourceLoadedHandler));

			RemoveCommand("NE.ResourceHandler.OnResourceWasAwakened");

			foreach (AssetBundle ab in m_loadAssetMapping.Values)
				ab.Unload(false);
			m_loadAssetMapping.Clear();
			m_loadAssetMapping = null;
			m_referencedMapping.Clear();
			m_referencedMapping = null;
			m_doingRequestList.Clear();
			m_doingRequestList = null;
			m_waitingRequestList.Clear();
			m_waitingRequestList = null;

			base.Cleanup();
		}

		public void UploadResourceHandler(int type, int resourceID, string msg)
		{
			Facade.LuaManager.CallFunction("NE.UploadHandler.OnUploadWasAwakened", type, resourceID, msg);
		}

		public void DownloadRecourceLoadedHandler(Downloader.LOADED_TYPE type, int resourceID, string msg)
		{
			Facade.LuaManager.CallFunction("NE.DownloadHandler.OnDownloadWasAwakened", (int)type, resourceID, msg);
		}
		#endregion

		#region protected methods
		/// <summary>
		/// Looks for the manifest bundle in DATA_PATH first and, except on Android, falls back to
		/// the application content path; if neither file exists the manifest stays null.
		/// </summary>
		public override void Startup()
		{
			string newAssetBundlePath = Resource.DATA_PATH + "/StreamingAssets";
			if (!FileUtil.IsFileExists(newAssetBundlePath))
			{
				if (Application.platform != RuntimePlatform.Android)
				{
					newAssetBundlePath = Resource.APPLICATION_CONTENT_PATH + "/StreamingAssets";
				}
			}

			if (File.Exists(newAssetBundlePath))
			{
				AssetBundle assetBundle = AssetBundle.LoadFromFile(newAssetBundlePath);
				m_assetBundleManifest = assetBundle.LoadAsset<AssetBundleManifest>("AssetBundleManifest");
				// The manifest object stays usable after its bundle is unloaded with false.
				assetBundle.Unload(false);
			}
		}

		public override void Shutdown()
		{
			m_assetBundleManifest = null;
		}

		public override void Execute()
		{
			base.Execute();

			// Requests run strictly one at a time: a new one starts only after OnLoadAsset has
			// removed the previous one.
			if (m_doingRequestList.Count <= 0 && m_waitingRequestList.Count > 0)
			{
				LoadRequest request = m_waitingRequestList[0];
				m_waitingRequestList.RemoveAt(0);
				m_doingRequestList.Add(request);
				StartCoroutine(OnLoadAsset(request.assetBundle, request.assetType));
			}
		}

		public override void Dump()
		{
		}

		protected override void OnLoaded()
		{
			Debugger.LogDebug("ResourceManager OnLoaded");
		}

		protected override void OnStart()
		{
		}

		protected override void OnDestroy()
		{
			Debugger.LogDebug("ResourceManager OnDestroy");
		}

		protected override void OnEventNotify(int eventID, object data)
		{
			KeyValuePair<int, object> kp = new KeyValuePair<int, object>(eventID, data);
			SendMessageCommand("NE.ResourceHandler.OnResourceWasAwakened", kp);
		}
		#endregion

		#region private methods
		/// <summary>
		/// Normalizes a bundle name for lookups and file paths. Any name other than exactly
		/// StreamingAssets is lower-cased and given a .unity3d suffix, so "UI/Main" becomes
		/// "ui/main.unity3d" and "ui/main.unity3d" stays the same.
		/// </summary>
		public string GetRealAssetPath(string assetBundle)
		{
			if (assetBundle.Equals("StreamingAssets"))
			{
				return assetBundle;
			}

			assetBundle = assetBundle.ToLower();
			if (!assetBundle.EndsWith(".unity3d"))
			{
				assetBundle = assetBundle + ".unity3d";
			}
			
			return assetBundle;
		}

		/// <summary>
		/// Returns the bundle only when it and every dependency the manifest lists are already
		/// open; a null result makes OnLoadAsset open the missing ones.
		/// </summary>
		private AssetBundle GetLoadedAssetBundle(string assetBundle)
		{
			AssetBundle ab = null;
			if (!m_loadAssetMapping.TryGetValue(assetBundle, out ab))
				return null;

			string[] names = m_assetBundleManifest.GetAllDependencies(assetBundle);
			for (int j = 0; j < names.Length; ++j)
			{
				string name = names[j];
				AssetBundle tempAb;
				m_loadAssetMapping.TryGetValue(name, out tempAb);
				if (null == tempAb)
				{
					return null;
				}
			}

			return ab;
		}

		[NoToExport]
		public void LoadAsset<T>(string assetBundle, string[] assetNames, Action<UnityEngine.Object[]> action = null) where T : UnityEngine.Object
		{
			assetBundle = GetRealAssetPath(assetBundle);
			if (null == assetBundle)
			{
				if (null != action)
					action(null);
				return;
			}

			LoadAssetRequest request = new LoadAssetRequest();
            request.assetType = typeof(T);
            request.assetBundle = assetBundle;
			request.assetNames = assetNames;
			request.sharpFunction = action;
			// Counts are taken when the request is queued, not when it loads, so an
			// UnloadAssetBundle issued before the load finishes already lowers them.
			m_waitingRequestList.Add(request);


			AssetBundleReferencedRecord(assetBundle);
		}

        /// <summary>
        /// Works on m_doingRequestList[0], the request Execute just moved there; assetBundle and
        /// type come from that same request.
        /// </summary>
        private IEnumerator OnLoadAsset(string assetBundle, Type type)
        {
            AssetBundle ab = GetLoadedAssetBundle(assetBundle);
            if (null == ab)
            {
                yield return StartCoroutine(OnLoadAssetBundle(assetBundle, type));
            }

            LoadRequest request = m_doingRequestList[0];
            // Queried again after loading. It is still null if the bundle or a dependency could
            // not be opened, and the request's OnLoad then reports the failure through its
            // callback.
            ab = GetLoadedAssetBundle(assetBundle);
            yield return request.OnLoad(ab);

            // Removing the request lets the next Execute start the following one.
            m_doingRequestList.RemoveAt(0);
        }

        /// <summary>
        /// Opens the missing dependencies first, each through a nested call that opens its own, and
        /// then the bundle itself.
        /// </summary>
        private IEnumerator OnLoadAssetBundle(string assetBundle, Type type)
        {
            string filePath = Resource.DATA_PATH + "/" + assetBundle;
            string[] names = m_assetBundleManifest.GetAllDependencies(assetBundle);
            if (names.Length > 0)
            {
                for (int j = 0; j < names.Length; j++)
                {
                    string name = names[j];
                    AssetBundle tempAb = null;
                    if (!m_loadAssetMapping.TryGetValue(name, out tempAb))
                        yield return StartCoroutine(OnLoadAssetBundle(name, type));
                }
            }

            // Same lookup as Startup: DATA_PATH first, then the content path except on Android.
            if (!FileUtil.IsFileExists(filePath))
            {
                if (Application.platform != RuntimePlatform.Android)
                {
                    filePath = Resource.APPLICATION_CONTENT_PATH + "/" + assetBundle;
                }
            }

            if (FileUtil.IsFileExists(filePath))
            {
                AssetBundleCreateRequest request = AssetBundle.LoadFromFileAsync(filePath);
                yield return request;

                var ab = request.assetBundle;
                // Only a bundle that opened is recorded; a failed one leaves no entry, so
                // GetLoadedAssetBundle keeps returning null for it.
                if (null != ab)
                    m_loadAssetMapping.Add(assetBundle, ab);
            }
        }

		/// <summary>
		/// Synchronous load that bypasses the queue, the reference counts and m_loadAssetMapping.
		/// The name is not lower-cased, and the caller must unload the returned bundle.
		/// </summary>
		public AssetBundle LoadBundleFromFile(string assetBundle)
		{
			if (!assetBundle.EndsWith(".unity3d"))
			{
				assetBundle = assetBundle + ".unity3d";
			}

			string filePath = Resource.DATA_PATH + "/" + assetBundle;
			if (!FileUtil.IsFileExists(filePath))
			{
				if (Application.platform != RuntimePlatform.Android)
				{
					filePath = Resource.APPLICATION_CONTENT_PATH + "/" + assetBundle;
				}
			}
			
			if (FileUtil.IsFileExists(filePath))
			{
				AssetBundle ab = AssetBundle.LoadFromFile(filePath);
				return ab;
			}
			return null;
		}

        public void LoadBundleAsync(int resourceID, string assetBundle, Manager manager)
        {
            assetBundle = GetRealAssetPath(assetBundle);

            LoadAssetBundleRequest request = new LoadAssetBundleRequest();
            request.assetType = null;
            request.assetBundle = assetBundle;
            // The target manager receives the bundle, or null on failure; on failure the use
            // recorded below is released again.
            request.sharpFunction = (ab) =>
            {
                manager.AddEvent(resourceID, ab);
                if (null == ab)
                {
                    UnloadAssetBundle(assetBundle);
                }
            };
            m_waitingRequestList.Add(request);

            AssetBundleReferencedRecord(assetBundle);
        }

        #region 单个assetbundle进行引用计数
        //只是自身assetbundle进行引用计数(用于assetbundle的主动卸载)
        private void UnloadAssetBundleInternal(string assetBundle, bool isThrough)
        {
            //自身引用计数减1，等于0卸载自身assetbundle
            AssetBundleReferencedUnRecordInternal(assetBundle);
            // The bundle's own entry is read, so it unloads even when a dependency failed to load.
            AssetBundle ab;
            if (!m_loadAssetMapping.TryGetValue(assetBundle, out ab)) return;

            if (!m_referencedMapping.ContainsKey(assetBundle))
            {
                ab.Unload(isThrough);
                m_loadAssetMapping.Remove(assetBundle);
            }
        }

        //卸载依赖关系
        private void UnloadAssetDependence(string assetBundle, bool isThrough)
        {
            // Each dependency goes through the full UnloadAssetBundle, so its own dependencies are
            // released too.
            string[] names = m_assetBundleManifest.GetAllDependencies(assetBundle);
            for (int i = 0; i < names.Length; i++)
            {
                string name = names[i];
                UnloadAssetBundle(name, isThrough);
            }
        }

        /// <summary>
        /// Releases one use of a bundle and then of each dependency; a bundle whose count is still
        /// above zero stays open.
        /// </summary>
        public void UnloadAssetBundle(string assetBundle, bool isThrough = false)
        {
            assetBundle = GetRealAssetPath(assetBundle);
            UnloadAssetBundleInternal(assetBundle, isThrough);
            UnloadAssetDependence(assetBundle, isThrough);
        }

        private void AssetBundleReferencedRecordInternal(string assetBundle)
        {
            //添加自身到引用列表
            if (m_referencedMapping.ContainsKey(assetBundle))
            {
                // For example, two queued loads of the same bundle leave its count at 2.
                m_referencedMapping[assetBundle]++;
            }
            else
            {
                m_referencedMapping[assetBundle] = 1;
            }
        }

        private void AssetBundleReferencedRecordDependence(string assetBundle)
        {
            //检测是否有依赖文件
            string[] names = m_assetBundleManifest.GetAllDependencies(assetBundle);
            for (int i = 0; i < names.Length; i++)
            {
                string name = names[i];
                AssetBundleReferencedRecord(name);
            }
        }

        //引用计数(含自身assetbundle和它依赖的assetbundle)
        private void AssetBundleReferencedRecord(string assetBundle)
        {
            AssetBundleReferencedRecordInternal(assetBundle);
            AssetBundleReferencedRecordDependence(assetBundle);
        }

        /// <summary>
        /// For example, a count of 3 becomes 2, a count of 1 removes the entry, and an unknown name
        /// only logs an error.
        /// </summary>
        private void AssetBundleReferencedUnRecordInternal(string assetBundle)
        {
            if (m_referencedMapping.ContainsKey(assetBundle))
            {
                int count = m_referencedMapping[assetBundle];
                count--;
                if (count <= 0)
                {
                    m_referencedMapping.Remove(assetBundle);
                }
                else
                {
                    m_referencedMapping[assetBundle] = count;
                }
            }
            else
            {
                Debugger.LogError("AssetBundle {0} not be recorded!!!", assetBundle);
            }
       }

        private void AssetBundleReferencedUnRecordDependence(string assetBundle)
        {
            string[] names = m_assetBundleManifest.GetAllDependencies(assetBundle);
            for (int i = 0; i < names.Length; i++)
            {
                string name = names[i];
                AssetBundleReferencedUnRecordInternal(name);
            }
        }

        /// <summary>
        /// Lowers the counts of the bundle and its dependency list without unloading anything.
        /// </summary>
        private void AssetBundleReferencedUnRecord(string assetBundle)
        {
            AssetBundleReferencedUnRecordInternal(assetBundle);
            AssetBundleReferencedUnRecordDependence(assetBundle);
        }
        #endregion

		public void LoadAssets(int resourceID, string assetBundle, string assetName) {

		}

		/// <summary>
		/// Loads one GameObject and reports it with AddEvent(resourceID, object), either to manager
		/// or to this manager when manager is null; failures report null.
		/// </summary>
		public void LoadAssetsAsync(int resourceID, string assetBundle, string assetName, Manager manager = null, bool retain = false)
		{
			string[] names = new string[] { assetName };

			// In DEBUG_MODE the asset is first tried from Resources, with underscores in the
			// bundle name turned into folders: bundle "ui_main" and asset "Panel" give
			// "ui/main/Panel". If that finds nothing, the bundle path below is used.
			if (Environment.DEBUG_MODE)
			{
				List<UnityEngine.Object> lstObj = new List<UnityEngine.Object>();
				string tempPath = assetBundle.Replace('_', '/');
				for (int i = 0; i < names.Length; ++i)
				{
					string tempPath2 = tempPath + "/" + names[i];
					UnityEngine.Object ga = Resources.Load<GameObject>(tempPath2);
					if (ga)
					{
						lstObj.Add(ga);
					}
					else
					{
						break;
					}
				}

				if (lstObj.Count > 0)
				{
					if (null != manager)
						manager.AddEvent(resourceID, lstObj[0]);
					else
						AddEvent(resourceID, lstObj[0]);
					return;
				}
			}


			LoadAsset<GameObject>(assetBundle, names, (UnityEngine.Object[] objs) =>
				{
					if (null != manager)
					{
						if (objs != null && objs.Length > 0)
						{
							manager.AddEvent(resourceID, objs[0]);
						}
						else
						{
							manager.AddEvent(resourceID, null);
						}
					}
					else
					{
						if (objs != null && objs.Length > 0)
						{
							AddEvent(resourceID, objs[0]);
						}
						else
						{
							AddEvent(resourceID, null);
						}
					}
					
					
					// Unless retain is set, the use counted by LoadAsset is released as soon as
					// the result is delivered.
					if (!retain)
						UnloadAssetBundle(assetBundle);
				});
		}

		/// <summary>
		/// Same flow as LoadAssetsAsync, but any object type is accepted instead of only
		/// GameObject.
		/// </summary>
		public void LoadObjectsAsync(int resourceID, string assetBundle, string assetName, Manager manager = null, bool retain = false)
		{
			string[] names = new string[] { assetName };

			if (Environment.DEBUG_MODE)
			{
				List<UnityEngine.Object> lstObj = new List<UnityEngine.Object>();
				string tempPath = assetBundle.Replace('_', '/');
				for (int i = 0; i < names.Length; ++i)
				{
					string tempPath2 = tempPath + "/" + names[i];
					UnityEngine.Object ga = Resources.Load<UnityEngine.Object>(tempPath2);
					if (ga)
					{
						lstObj.Add(ga);
					}
					else
					{
						break;
					}
				}

				if (lstObj.Count > 0)
				{
					if (null != manager)
						manager.AddEvent(resourceID, lstObj[0]);
					else
						AddEvent(resourceID, lstObj[0]);
					return;
				}
			}


			LoadAsset<UnityEngine.Object>(assetBundle, names, (UnityEngine.Object[] objs) =>
			{
				if (null != manager)
				{
					if (objs != null && objs.Length > 0)
					{
						manager.AddEvent(resourceID, objs[0]);
					}
					else
					{
						manager.AddEvent(resourceID, null);
					}
				}
				else
				{
					if (objs != null && objs.Length > 0)
					{
						AddEvent(resourceID, objs[0]);
					}
					else
					{
						AddEvent(resourceID, null);
					}
				}
					

				if (!retain)
					UnloadAssetBundle(assetBundle);
			});
		}

		/// <summary>
		/// Delivers the whole array rather than the first element, including null entries for names
		/// that were not found.
		/// </summary>
		public void LoadTextureAsync(int resourceID, string assetBundle, string[] assetNames, Manager manager = null, bool retain = false)
		{
			if (Environment.DEBUG_MODE)
			{
					List<UnityEngine.Object> lstObj = new List<UnityEngine.Object>();
					string tempPath = assetBundle.Replace('_', '/');
					for (int i = 0; i < assetNames.Length; ++i)
					{
						string tempPath2 = tempPath + "/" + assetNames[i];
						UnityEngine.Object ga = Resources.Load<Texture2D>(tempPath2);
						if (ga)
						{
							lstObj.Add(ga);
						}
						else
						{
							// Stops at the first missing texture, and whatever was found before it
							// is still delivered. With names a, b and c where b is missing, only a
							// is delivered and the bundle path is skipped.
							break;
						}
					}

					if (lstObj.Count > 0)
					{
						if (null != manager)
							manager.AddEvent(resourceID, lstObj.ToArray());
						else
							AddEvent(resourceID, lstObj.ToArray());
						return;
					}
			}
					

			LoadAsset<Texture2D>(assetBundle, assetNames, (UnityEngine.Object[] objs) =>
				{
					if (null != manager)
						manager.AddEvent(resourceID, objs);
					else
						AddEvent(resourceID, objs);
					if (!retain)
						UnloadAssetBundle(assetBundle);
				});
		}

		/// <summary>
		/// manager must be non-null here. In DEBUG_MODE only the bundle name becomes the Resources
		/// path and assetName is ignored, so "sfx_click" loads "sfx/click".
		/// </summary>
		public void LoadAudioClipAsync(int resourceID, string assetBundle, string assetName, Manager manager, bool retain = false)
		{
			if (Environment.DEBUG_MODE)
			{
				string path = assetBundle.Replace('_', '/');
				UnityEngine.Object ga = Resources.Load(path, typeof(AudioClip));
				if (null != ga)
				{
					manager.AddEvent(resourceID, ga);
					return;
				}
			}

			string[] names = new string[] { assetName };

			LoadAsset<AudioClip>(assetBundle, names, (UnityEngine.Object[] objs) =>
				{
					if (objs != null && objs.Length > 0)
					{
						manager.AddEvent(resourceID, objs[0]);
					}
					else
					{
						manager.AddEvent(resourceID, null);
					}
					
					if (!retain)
						UnloadAssetBundle(assetBundle);
				});
		}

		public AudioClip LoadAudioClip(string assetBundle, string assetName)
		{
			AudioClip ga = null;
			if (Environment.DEBUG_MODE)
			{
				string path = assetBundle.Replace('_', '/');
				ga = Resources.Load(path, typeof(AudioClip)) as AudioClip;
				if (null != ga)
				{
					return ga;
				}
			}

			// Opens the bundle directly, takes the clip and unloads the bundle with false so the
			// clip stays valid; no reference counting is involved.
			AssetBundle assetbundle = LoadBundleFromFile(assetBundle);
			if (null == assetbundle)
				return null;

			ga = assetbundle.LoadAsset<AudioClip>(assetName);

			assetbundle.Unload(false);
			return ga;
		}

		public void UnloadAssets(int resourceID)
		{
		}
		#endregion
	}

	/// <summary>
	/// Plain data holder for one scene load: the ids and names involved, the opened bundle and the
	/// pending AsyncOperation.
	/// </summary>
	class LoadSceneRequest
	{
		public int resourceID;
		public string sceneName;
		public string assetName;
		public AssetBundle assetBundle;
        public bool isExpired;
		public AsyncOperation asyncOperation;
	}
}
