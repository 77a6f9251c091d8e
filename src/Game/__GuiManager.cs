/*
 * Manages FairyGUI packages, icon textures, shaders and a UGUI effect canvas. Packages are counted
 * by name in recordlist: AddPackage loads a bundle on first use and RemovePackage unloads it when
 * the count returns to zero. An icon load either reuses an NTexture cached in _pool or queues a
 * LoadItem in _items. In the second case, coroutines open the bundle, shared by file path through
 * mTextureAbRefDic, load the texture, and report back through OnEventNotify, which pools the
 * texture, runs the callback and dequeues the item. The shader bundle also arrives through
 * OnEventNotify under shader_resourceid, and GetShader checks it before Shader.Find.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System;
using FairyGUI;
using LuaInterface;
using UnityEngine.UI;

namespace Game
{
	public sealed class __GuiManager : LorbeTro.GuiManager {
		private Button mButton ;
		/// <summary>
		/// Keyed by the full bundle file path. An entry exists while loads from that file are
		/// pending, and is removed when its reference count reaches zero or the file fails to open.
		/// </summary>
		public Dictionary<string, TextureAbRef> mTextureAbRefDic = new Dictionary<string, TextureAbRef> ();
		//保存已载入包的信息
		private Dictionary<string, int> recordlist = new Dictionary<string, int>();
		//正在异步载入的图标
		private List<LoadItem> _items = new List<LoadItem>();
		//已经完成载入的图标
		private Hashtable _pool = new Hashtable();
		//循环检查时间
		public const int POOL_CHECK_TIME = 30;
		//缓存池最大值
		public const int MAX_POOL_SIZE = 10;
		/// <summary>
		/// Event id that OnEventNotify treats as the shader bundle reply. It is set by
		/// LoadBundleShader and reset to zero by UnloadAssetBundleShader.
		/// </summary>
		private int shader_resourceid;
		/// <summary>
		/// Static so the static GetShader can read it; every material change in this class goes
		/// through GetShader.
		/// </summary>
		private static AssetBundle shader_assetBundle = null;
		private GameObject ugui_root;
		/// <summary>
		/// Ratio of screen pixels to GRoot logical width, set once when the effect root is created.
		/// For example, a screen 1080 wide with GRoot width 720 gives 1.5.
		/// </summary>
		private float s_x;
		/// <summary>
		/// Same ratio for height. SetEeffectParent applies it only to the y position.
		/// </summary>
		private float s_y;

		public __GuiManager() : base() {
		}

		protected override void OnLoaded() {

		}

		protected override void OnStart() {
			// Both sizes are ints, so the division truncates and is below 1 only in portrait. For
			// example, 720/1280 gives 0, which selects MatchWidth, while 1280/720 gives 1, which
			// uses the default match mode.
			if (UnityEngine.Screen.width / UnityEngine.Screen.height < 1) {
				GRoot.inst.SetContentScaleFactor (LorbeTro.Environment.DESIGN_RESOLUTION_WIDTH, LorbeTro.Environment.DESIGN_RESOLUTION_HEIGHT, UIContentScaler.ScreenMatchMode.MatchWidth);
			} else {
				GRoot.inst.SetContentScaleFactor (LorbeTro.Environment.DESIGN_RESOLUTION_WIDTH, LorbeTro.Environment.DESIGN_RESOLUTION_HEIGHT);
			}
			 //loading扫光层级为最上层
			CreateUguiEeffectRoot(30000);
		}

		/// <summary>
		/// Makes FairyGUI create ExGLoader for loader components. It also starts the pool sweep,
		/// which repeats for as long as this component runs coroutines.
		/// </summary>
		void Awake() {
			UIObjectFactory.SetLoaderExtension(typeof(ExGLoader));
			StartCoroutine(this.FreeIdleIcons());
		}

		protected override void OnDestroy() {
		}

		//Resouce下的事件回掉
		protected override void OnEventNotify(int eventID, object data) {
			//加载着色器
			if (eventID == shader_resourceid) {
				// A null reply keeps any earlier shader bundle, but the event is still consumed by
				// the return below.
				if (data!=null) {
					shader_assetBundle = (AssetBundle)data;
				}
				return;
			}
			// Positive ids go to pending icon loads. Several items can share an id (the number
			// before the first slash of the url), so each reply goes to the first matching item in
			// queue order. Zero and negative ids are ignored.
			if (eventID > 0) {
				LoadItem item = null;
				foreach (LoadItem loaditem in _items)
				{
					if (eventID == loaditem.resourceid)
					{
						NTexture texture = null;
						// When the url is already pooled, the texture in the reply is not used and
						// the pooled NTexture is shared.
						if(_pool.ContainsKey(loaditem.url))  {
							texture = (NTexture)_pool[loaditem.url];

						} else  {
							if (data == null || ((object[])data)[0] == null)
							{
								// A failed item leaves the pending list too, so the next reply for
								// its id goes to the item that is still waiting.
								loaditem.onFail(loaditem.url);
								item = loaditem;
								break;
							}
							// The reply is an object array with the texture at index 0, as built
							// by DoLoadTextureAsyncByAbRef.
							Texture2D tex = (Texture2D)((object[])data)[0];

							texture = new NTexture(tex);
							_pool[loaditem.url]=texture;
						}

						// One reference per delivered success; FreeIdleIcons disposes only entries
						// whose count is zero.
						texture.refCount++;
						loaditem.onSuccess(texture, loaditem.url);
						item = loaditem;
						break;
					}
				}
				//已成功载入，则删除item,也不要删除_pool中的资源
				if(item != null){
					// Removed after the loop, because changing _items while it is being enumerated
					// would throw.
					_items.Remove(item);
				}
				return;
			}
		}

		//指定包中创建实例
		public GObject CreateObject(string packageName, string componentPath) {
			// Each call adds one package reference, so each call needs its own RemovePackage
			// before the package can be released.
			AddPackage(packageName);
			return UIPackage.CreateObject(packageName, componentPath);
		}

		//指定包中异步创建示例
		public void CreateObjectAsync(string packageName, string componentPath,bool isPanel, LuaFunction luaFunction) {
			// Only panel requests add a reference to recordlist; other requests leave the counts
			// unchanged.
			if(isPanel){
				AddPackage (packageName);
			}
			UIPackage.CreateObjectAsync(packageName, componentPath, (GObject result) => {
				// The Lua function is disposed after its one call, so it cannot be reused for
				// another request.
				luaFunction.Call<GObject>(result);
				luaFunction.Dispose();
			});
		}

		//载入UI资源包 packageName : 资源名称，eg:HomePanel
		public void AddPackage(string packageName) {
			if(!recordlist.ContainsKey(packageName)){
				recordlist[packageName]=0;
			}
			// The bundle is loaded only when the count is zero. If the load returns null, the
			// count is still incremented, so no retry happens until the name has been removed back
			// to zero. For example, two AddPackage calls do one load and leave a count of 2.
			if(recordlist[packageName]==0){
				AssetBundle abd = ResourceManager.LoadBundleFromFile(packageName);
				if (abd){
					UIPackage.AddPackage(abd);
				}
			}
			recordlist [packageName] = recordlist [packageName] + 1;
		}

		//移除UI资源包packageName,引用为0时移除句柄
		public void RemovePackage(string packageName) {
			// Unknown names are ignored. At zero the name leaves recordlist, so extra calls do
			// nothing and the next AddPackage loads the bundle again.
			if(recordlist.ContainsKey(packageName)){
				recordlist[packageName] = recordlist[packageName] - 1;
				if(recordlist[packageName]==0){
					if(UIPackage.GetByName(packageName)!=null){
						UIPackage.RemovePackage (packageName);
					}
					recordlist.Remove (packageName);
				}
			}
		}

		//移除所有的已经加载的UI资源包
		public void RemoveAllPackage() {
			// Every recorded package is removed whatever its count, so later RemovePackage calls
			// find no entry.
			foreach (KeyValuePair<string, int> items in recordlist) {
				if(UIPackage.GetByName(items.Key)!=null){
					
					UIPackage.RemovePackage (items.Key);
				}
			}
			recordlist.Clear ();
		}

		//创建遮罩层，灰色
		public GGraph CreateMask(float alpha) {
			GGraph mask = new GGraph();
			// Rectangle with zero line width, filled black at the given alpha, sized to GRoot when
			// called; later size changes do not resize it.
			mask.DrawRect(GRoot.inst.width, GRoot.inst.height, 0, Color.black, new Color(0, 0, 0, alpha));
			return mask;
		}
		//获得设备型号
		public string GetDeviceModel() {
			return SystemInfo.deviceModel;
		}
		//获得设备名称
		public string GetDeviceName() {
			return SystemInfo.deviceName;
		}
		//获得设备唯一识别码
		public string GetDeviceUniqueIdentifier() {
			return SystemInfo.deviceUniqueIdentifier;
		}
		//获得网卡MAC地址
		public string GetMac() {
			string macAddress = string.Empty;
			NetworkInterface[] nis = NetworkInterface.GetAllNetworkInterfaces();
			foreach (var ni in nis) {
				// Loopback interfaces are skipped. An interface described as "en0" wins; otherwise
				// the first interface with a non-empty address is taken. With none, the result is
				// an empty string.
				if (ni.NetworkInterfaceType == NetworkInterfaceType.Loopback) {
					continue;
				}
				if (ni.Description == "en0") {
					macAddress = ni.GetPhysicalAddress().ToString();
					break;
				} else {
					if (ni.GetPhysicalAddress().ToString() != string.Empty) {
						macAddress = ni.GetPhysicalAddress().ToString();
						break;
					}
				}
			}
			
			// Inserts a colon after every second character except the last. "A1B2C3" becomes
			// "A1:B2:C3", and an odd-length "ABC" becomes "AB:C".
			string rtAddress = string.Empty;
			for (int i = 0; i < macAddress.Length; i++) {
				rtAddress += macAddress[i];
				if (i % 2 == 1 && i < macAddress.Length - 1) {
					rtAddress += ":";
				}
			}
			return rtAddress;
		}
		//载入图标 url eg:4/item_icon.ank/1ic50000
		public void LoadIcon(string url, LoadCompleteCallback onSuccess, LoadErrorCallback onFail){//本地加载
			// On a cache hit the count grows and onSuccess runs synchronously; a null onSuccess is
			// allowed here.
			if(_pool.ContainsKey(url)){
				NTexture texture = (NTexture) _pool[url];
				texture.refCount=texture.refCount+1;
				if(onSuccess !=null){
					onSuccess(texture,url);
				}
				return;
			}
			//下面部分从AB包中异步加载图标
			LoadItem item=new LoadItem();
			item.url = url;
			// Using the example url, the split gives resourceid 4, bundle "item_icon.ank" and
			// asset "1ic50000".
			string[] values = url.Split('/');//4/item_icon.ank/1ic50000
			// A url not of the form id/bundle/asset calls the fail path before the item is queued.
			if (values.Length != 3 || !int.TryParse(values[0], out item.resourceid)) {
				onFail(url);
				return;
			}
			item.asset_bundle = values[1];
			item.asset_name = values[2];
			item.onSuccess = onSuccess;
			item.onFail = onFail;
			// The item is queued before the coroutine starts. StartCoroutine runs synchronously up
			// to the first yield, and the early failure paths call OnEventNotify before any yield,
			// so the item must already be findable.
			_items.Add(item);
			StartCoroutine(DoLoadTextureAsync(item.resourceid,item.asset_bundle, item.asset_name));
		}

		//协程异步载入ab包 (abrequest.assetBundle 获得Ab资源)
		public IEnumerator DoLoadTextureAsync(int resourceID, string assetBundle, string assetNames) {
			// A null real path is reported as a failure at once, before any yield.
			assetBundle = SimpleFacade.Instance().ResourceManager.GetRealAssetPath(assetBundle);
			if(assetBundle == null){OnEventNotify(resourceID, null); yield break;}

			string url = LorbeTro.Resource.DATA_PATH + "/" + assetBundle;
			// On Android the installed-content fallback is not tried, so a missing data-path file
			// fails at the next check.
			if(!ExpressionHelper.IsFileExists(url) && Application.platform != RuntimePlatform.Android){
				//如果沙盒中数据不存在则读取安装包目录
				url = LorbeTro.Resource.APPLICATION_CONTENT_PATH +"/"+assetBundle;
			}
			if (!ExpressionHelper.IsFileExists(url)) {OnEventNotify(resourceID, null); yield break;}

			//如果引用中已有这个图片
			if (mTextureAbRefDic.ContainsKey (url)) {
				mTextureAbRefDic [url].RefAdd ();
				//不论加载完成没，都直接加入
				if (mTextureAbRefDic [url].mLoading) {
					mTextureAbRefDic [url].mCallBackList.Add (new TextureAbCallBack (resourceID, assetNames));
				} else {
					StartCoroutine (DoLoadTextureAsyncByAbRef (mTextureAbRefDic [url], resourceID, assetNames));
				}
				yield break;
			}

			// The entry is registered before the yield, so requests for the same file made during
			// the open join its callback list and do not open the file a second time.
			mTextureAbRefDic.Add (url, new TextureAbRef (url));
			mTextureAbRefDic [url].mCallBackList.Add (new TextureAbCallBack (resourceID, assetNames));
			AssetBundleCreateRequest download = AssetBundle.LoadFromFileAsync(url);
			yield return download;
			AssetBundle bundle = download.assetBundle;
			// On a failed load every request waiting on the ref is notified and the ref is dropped,
			// so the next request opens the file again.
			if(null == bundle){
				TextureAbRef failed = mTextureAbRefDic [url];
				mTextureAbRefDic.Remove (url);
				foreach (TextureAbCallBack callBack in failed.mCallBackList)
					OnEventNotify(callBack.mResourceID, null);
				yield break;
			}

			//ab载入成功
			mTextureAbRefDic [url].ChangeStatus (bundle, false);
			//把回调列表都抛出
			for(int i=0;i<mTextureAbRefDic [url].mCallBackList.Count;i++){
				StartCoroutine (DoLoadTextureAsyncByAbRef (mTextureAbRefDic [url], mTextureAbRefDic [url].mCallBackList [i].mResourceID, mTextureAbRefDic [url].mCallBackList [i].mAssetNames));
			}
			mTextureAbRefDic [url].mCallBackList.Clear ();
		}

		//协程异步载入texture
		public IEnumerator DoLoadTextureAsyncByAbRef(TextureAbRef abRef, int resourceID, string assetNames) {
			// A missing bundle reports failure without changing the reference count.
			if(abRef == null || null == abRef.mAb){OnEventNotify(resourceID, null); yield break;}
			AssetBundleRequest assetRequest = abRef.mAb.LoadAssetAsync(assetNames, typeof(Texture2D));
			yield return assetRequest;

			//引用次数-1
			if (abRef != null) {
				// Balances the RefAdd taken for this request, after the asset load finishes.
				abRef.RefDel ();
			}

			if(null == assetRequest.asset){
				OnEventNotify(resourceID, null); 
			}else{
				// Wrapped in an object array because OnEventNotify reads the texture from index 0.
				List<UnityEngine.Object> atmp = new List<UnityEngine.Object>();
				atmp.Add (assetRequest.asset);
				OnEventNotify(resourceID, atmp.ToArray());
			}

			// When the last request finishes, the bundle is removed and unloaded with false, which
			// frees the bundle but keeps the textures already loaded from it. The ContainsKey
			// check keeps a second finisher from unloading it again.
			if (abRef != null && abRef.mRefCount <= 0) {
				if (mTextureAbRefDic.ContainsKey (abRef.mUrl)) {
					mTextureAbRefDic.Remove (abRef.mUrl);
					abRef.mAb.Unload (false);
					abRef.mAb = null;
					abRef = null;
				}
			}
		}

		//加载贴图同步方法，会因为资源不存在卡顿，中断主程序，请不要在globalgame以外的地方调用
		public Texture2D LoadTexture2DSync(string assetBundle, string assetNames) {
			AssetBundle ab = SimpleFacade.Instance().ResourceManager.LoadBundleFromFile(assetBundle);
			if(null == ab){return null;}
			Texture2D texture = ab.LoadAsset<Texture2D>(assetNames);
			// Unload(false) keeps the loaded texture usable after the bundle is released.
			ab.Unload(false);
			return texture;
		}

		//加载贴图同步方法，会因为资源不存在卡顿，中断主程序，请不要在globalgame以外的地方调用
		public Texture2D[] LoadTexture2DsSync(string assetBundle, string[] assetNames) {
			AssetBundle ab = SimpleFacade.Instance().ResourceManager.LoadBundleFromFile(assetBundle);
			if(null == ab){return null;}
			List<Texture2D> textures = new List<Texture2D>();
			Texture2D texture = null;
			for(int i = 0; i < assetNames.Length; i ++){
				texture = ab.LoadAsset<Texture2D>(assetNames[i]);
				// Loading stops at the first missing asset, so the result can be shorter than
				// assetNames. For example, names [a, b, c] with b missing give [a].
				if(texture == null){break;}
				textures.Add(texture);
			}
			ab.Unload(false);
			return textures.ToArray();
		}

		//加载贴图同步方法，会因为资源不存在卡顿，中断主程序，请不要在globalgame以外的地方调用
		public NTexture LoadFairyTextureSync(string assetBundle, string assetNames) {
			AssetBundle ab = SimpleFacade.Instance().ResourceManager.LoadBundleFromFile(assetBundle);
			if(null == ab){return null;}
			Texture2D texture = ab.LoadAsset<Texture2D>(assetNames);
			ab.Unload(false);
			if (null != texture) {return new NTexture(texture);}
			return null;
		}

		//加载贴图同步方法，会因为资源不存在卡顿，中断主程序，请不要在globalgame以外的地方调用
		public NTexture[] LoadFairyTexturesSync(string assetBundle, string[] assetNames) {
			AssetBundle ab = SimpleFacade.Instance().ResourceManager.LoadBundleFromFile(assetBundle);
			if(null == ab){return null;}
			List<NTexture> textures = new List<NTexture>();
			Texture2D texture = null;
			for(int i = 0; i < assetNames.Length; i ++){
				texture = ab.LoadAsset<Texture2D>(assetNames[i]);
				// Same early stop as the Texture2D version; each loaded texture is wrapped in its
				// own new NTexture.
				if(texture == null){break;}
				textures.Add(new NTexture(texture));
			}
			ab.Unload(false);
			return textures.ToArray();
		}
		//清理图片
		public void cleanAllIcon() {
			
			// Keys are collected first because the Hashtable cannot change during enumeration.
			// Every texture is disposed whatever its refCount.
			ArrayList arrayList = new ArrayList();
			foreach (DictionaryEntry item in _pool)
			{
				string url = (string)item.Key;
				NTexture texture = (NTexture)item.Value;
				arrayList.Add(url);
				texture.Dispose();
			}
			if (arrayList != null)
			{
				foreach (string url in arrayList)
				{
					_pool.Remove(url);
				}
			}
		}
		//清理
		private IEnumerator FreeIdleIcons() {
			while (true)
			{
				yield return new WaitForSeconds(POOL_CHECK_TIME);
				// A sweep runs only above MAX_POOL_SIZE entries and then disposes every entry at
				// refCount zero, without stopping at the limit. For example, 15 entries with 12
				// unreferenced leave 3.
				int cnt = _pool.Count;
				if (cnt > MAX_POOL_SIZE)
				{
					ArrayList arrayList = null;

					foreach (DictionaryEntry item in _pool)
					{
						string url = (string)item.Key;
						NTexture texture = (NTexture)item.Value;
						if (texture.refCount == 0) {
							if (arrayList == null)
								arrayList = new ArrayList();
							arrayList.Add(url);
						    texture.Dispose();
						    cnt--;
							if (cnt <= 0)
								break;
						}
					}
					if (arrayList != null)
					{
						foreach (string url in arrayList)
						{
							_pool.Remove(url);
						}
					}
				}
			}
		}
		/// <summary>
		/// shader程序块加载与卸载、替换
		/// </summary>
		/// <param name="resourceid">资源Id</param>
		/// <param name="assetbundle">AB包名</param>
		public void LoadBundleShader(int resourceid,string assetbundle) {
			// The id is stored before the request so that the completion reaching OnEventNotify
			// through this receiver is recognised as the shader bundle.
			this.shader_resourceid = resourceid;
			SimpleFacade.Instance().ResourceManager.LoadBundleAsync(resourceid,assetbundle,this);
		}
		//卸载Shader Ab包
		public void UnloadAssetBundleShader(string assetbundle) {
			SimpleFacade.Instance().ResourceManager.UnloadAssetBundle(assetbundle,true);
			// Clears the static bundle so GetShader falls back to Shader.Find.
			this.shader_resourceid = 0;
			shader_assetBundle = null;
		}
		//把游戏内的对象替换到AB包内的shader
		public void ResetShader(UnityEngine.Object obj) {
			List<UnityEngine.Material> materials = new List<UnityEngine.Material>();
			materials.Clear();
			// Only a Material or a GameObject is handled; any other object changes nothing. Shared
			// materials are edited, so every user of those materials is affected.
			if (obj is UnityEngine.Material) {
				UnityEngine.Material material = obj as UnityEngine.Material;
				materials.Add(material);
			}else if (obj is GameObject) {
				GameObject go=obj as GameObject;
				Renderer[] mrs = go.GetComponentsInChildren<Renderer>();
				if (mrs != null) {
					foreach(Renderer mr in mrs){
						UnityEngine.Material[] mts=mr.sharedMaterials;
						foreach(UnityEngine.Material mt in mts){
							materials.Add(mt);
						}
					}
				}
			}
			for (int i=0;i<materials.Count;i++) {
				UnityEngine.Material material = materials[i];
				if (null == material) {
					continue;
				}

				string shaderName = material.shader.name;
				// The replacement is found by the same shader name; when none is found, the
				// material keeps its shader.
				Shader new_shader = GetShader (shaderName);
				if (new_shader != null) {
					material.shader= new_shader;
				}
			}
		}

		//Shader实例化
		public static Shader GetShader(string shaderName) {
			Shader shader = null;
			if (shader_assetBundle != null) {
				// All assets are loaded on every call. Non-shader assets throw on the cast and are
				// skipped, and Shader.Find is used when the bundle is absent or has no match.
				UnityEngine.Object[] objs = shader_assetBundle.LoadAllAssets();
				for (int i=0;i<objs.Length; i++) {
					try {
						UnityEngine.Shader item = (UnityEngine.Shader)objs[i];
						if (item.name.Equals(shaderName)) {
							shader = item;
							break;
						}
					}catch {
						continue;
					}
				}
			}

			if (shader == null) {
				shader=UnityEngine.Shader.Find(shaderName);
			}

			return shader;
		}

		//改变3D物体材质
		public static void ChangeMaterials(GameObject obj,string materials_name) {
			Renderer[] render=obj.GetComponentsInChildren<Renderer>();
			for (int i=0;i<render.Length;i++) {
				// Loaded from Resources for each renderer; every renderer gets the same material,
				// or null if it is not found.
				Material material= (Material)Resources.Load(materials_name,typeof(Material));
				render [i].sharedMaterial=material;
			}
		}

		//给游戏对象挂上材质
		public void AddMaterials(GameObject obj,string material_name,string shader_name) {
			Renderer[] mrs=obj.GetComponentsInChildren<Renderer>();
			foreach (Renderer mr in mrs) {
				// Disabled renderers get no material, so a later RemoveMaterials skips them as
				// well.
				if (!mr.enabled)
				{
					continue;
				}

				// Appends one new material per renderer. RemoveMaterials undoes this only while
				// that material is still last in the list.
				Material m=new Material (GetShader(shader_name));
				m.name=material_name;
				List<Material> materials = new List<Material>(mr.sharedMaterials);
				materials.Add(m);
				mr.sharedMaterials = materials.ToArray();
			}
		}

		//丢弃游戏对象材质
		public void RemoveMaterials(GameObject obj,string material_name) {
			Renderer[] mrs=obj.GetComponentsInChildren<Renderer>();
			foreach (Renderer mr in mrs) {
				if (!mr.enabled)
				{
					continue;
				}
				List<Material> materials = new List<Material>(mr.sharedMaterials);
				// Only the last material is compared. For example, [base, glow] with "glow"
				// becomes [base], while [glow, base] is left unchanged.
				if (materials.Count > 0 && string.Equals(materials [materials.Count-1].name,material_name)) {
					materials.RemoveAt (materials.Count - 1);
				}
				mr.sharedMaterials = materials.ToArray();
			}

		}

		/// <summary>
		/// 创建一个面片
		/// </summary>
		/// <param name="panel_name">面片的名字叫什么.</param>
		/// <param name="material_name">材质的名字叫什么.</param>
		/// <param name="shader_name">材质里面着色器叫什么名字.</param>
		/// <returns></returns>
		public GameObject CreatePanel(string panel_name,string material_name,string shader_name){
			// Builds a 1 by 1 quad centred on the origin in the XY plane. The two clockwise
			// triangles share the diagonal from vertex 0 to vertex 2.
			float width = 1.0f;//平面宽度
			float height = 1.0f;//平面高度
			//新建一个网格
			Mesh mesh = new Mesh();
			mesh.name = "ScriptedMesh";
			//设置这个网格的顶点，顶点的坐标是本地坐标
			mesh.vertices = new Vector3[4] {
				new Vector3(-width/2,-height/2,0),//左下
				new Vector3(-width/2,height/2,0),//左上
				new Vector3(width/2,height/2,0),//右上
				new Vector3(width/2,-height/2,0)//右下
			};
			//设置uv
			mesh.uv = new Vector2[4]{
				new Vector2(0,0),
				new Vector2(0,1),
				new Vector2(1,1),
				new Vector2(1,0),
			};
			//顶点绘制顺序
			mesh.triangles = new int[6] { 0, 1, 2, 0, 2, 3 };

			GameObject panel = new GameObject("panel");
			//把网格赋值给网格过滤器
			panel.AddComponent<MeshFilter>();
			panel.GetComponent<MeshFilter>().mesh = mesh;
			//添加网格渲染器，并且赋上材质
			panel.AddComponent<MeshRenderer>(); 

			//重新赋值材质
			Material material=new Material (GetShader(shader_name));
			material.name=material_name;
			panel.GetComponent<MeshRenderer>().sharedMaterial = material;
			//设置正面
			mesh.RecalculateNormals();
			//设置边界
			mesh.RecalculateBounds();
			return panel;
		}
		//创建ugui特效容器,eg:loadingEffect
		public GameObject CreateUguiEeffectRoot(int _layer=0) {
			// Created once. Later calls return the existing root and ignore _layer, so the sorting
			// order set by OnStart stays.
			if (null == ugui_root) {
				ugui_root=new GameObject("UGUI_EFFECT_ROOT");
				ugui_root.AddComponent<Canvas>();
				ugui_root.GetComponent<Canvas>().sortingOrder=_layer;
				GameObject.DontDestroyOnLoad(ugui_root.gameObject);
				ugui_root.GetComponent<RectTransform>().pivot=new Vector2(0,1);
				ugui_root.GetComponent<RectTransform>().sizeDelta=new Vector2(UnityEngine.Screen.width,UnityEngine.Screen.height);
				ugui_root.transform.localPosition=Vector3.zero;
				// The canvas takes the FairyGUI stage scale so that effects line up with the UI.
				ugui_root.transform.localScale= new Vector3(Stage.inst.scale.x,Stage.inst.scale.y,0);
				ugui_root.layer=LayerMask.NameToLayer("UI");
				ugui_root.transform.SetAsFirstSibling();
				// Computed from the GRoot size at creation and never updated afterwards.
				s_x= UnityEngine.Screen.width/GRoot.inst.width;
				s_y= UnityEngine.Screen.height/GRoot.inst.height;
			}
			return ugui_root;
		}

		//销毁对象
		public void DestroyUguiEeffectRoot() {
			if (null != ugui_root) {
				UnityEngine.Object.Destroy(ugui_root);
				ugui_root = null ;
			}
		}

		//挂载特效到ugui特效管理器
		public GameObject SetEeffectParent(GameObject _effect,Vector3 pos,Vector3 rot,Vector3 scale) {
			// Without a root, the effect is returned unchanged and is not parented.
			if (null != ugui_root) {
				RectTransform rt=_effect.GetComponent<RectTransform>();
				if (rt!=null) {
					_effect.GetComponent<RectTransform>().anchorMin=new Vector2(0,1);
					_effect.GetComponent<RectTransform>().anchorMax=new Vector2(0,1);
				}
				// The canvas order is added to the renderers' own orders only when the effect is
				// not under the root yet, so parenting it again keeps the same orders.
				int order = _effect.transform.parent == ugui_root.transform ? 0 : ugui_root.GetComponent<Canvas>().sortingOrder;
				//挂对象
				_effect.transform.SetParent(ugui_root.transform);
				//设置缩放
				_effect.transform.localScale=new Vector3(scale.x*s_x,scale.y*s_x,scale.z*s_x);	
				//设定角度
				_effect.transform.localEulerAngles=rot;
				//设定位置
				_effect.transform.localPosition = new Vector3(pos.x*s_x, pos.y*s_y, pos.z) ;
				//设置3d特效层级，只处理3d粒子特效对象
				ParticleSystem[] ps=_effect.GetComponentsInChildren<ParticleSystem>();
				for (int i = 0; i < ps.Length; i++) {
					if (ps[i]!=null) {
						ps[i].GetComponent<Renderer>().sortingOrder=ps[i].GetComponent<Renderer>().sortingOrder+order;
					}
				}

				MeshRenderer[] mrs=_effect.GetComponentsInChildren<MeshRenderer>();
				for (int i = 0; i < mrs.Length; i++){
					if (mrs[i]!=null) {
						mrs[i].sortingOrder=mrs[i].sortingOrder+order;
					}
				}
			}
			return _effect;
		}
		public void SetMaterial(GameObject obj,UnityEngine.Object ab_data) {
			// A null ab_data changes nothing; any other object is cast to Material for every child
			// renderer.
			if(ab_data!=null){
				Material material=(Material)ab_data;
				Renderer[] renders= obj.GetComponentsInChildren<Renderer>();
				for (int i=0;i<renders.Length;i++){
					renders [i].sharedMaterial=material;
				}
			}
		}
	}
}//namespace
