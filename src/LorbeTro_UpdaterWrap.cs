/// <summary>
/// Lua binding for LorbeTro.Updater. Every entry point follows the tolua calling convention: it
/// reads its arguments from the Lua stack, returns the number of values it pushed, and turns any
/// managed exception into a Lua error through toluaL_exception, so no .NET exception crosses into
/// native Lua code.
/// </summary>
public class LorbeTro_UpdaterWrap
{
	/// <summary>
	/// Builds the Lua-side class table for LorbeTro.Updater. Methods, the constructor, a tostring
	/// metamethod, field accessors and two delegate factories are registered between one BeginClass
	/// and one EndClass call. Each registration binds a Lua name to one of the static callbacks
	/// below. Renaming a string here renames it for every Lua script, while renaming only the C#
	/// method stops this method from compiling.
	/// </summary>
	public static void Register(LuaInterface.LuaState L)
	{
		// Opens the class scope with System.Object as base and a null third argument. Every
		// RegFunction and RegVar that follows attaches to this class until EndClass, so
		// registrations must stay between the two calls.
		L.BeginClass(typeof(LorbeTro.Updater), typeof(System.Object), null);
		L.RegFunction("RemoveOptUpdateAssetsFile", RemoveOptUpdateAssetsFile);
		L.RegFunction("RemoveNeedUpdateAssetsFile", RemoveNeedUpdateAssetsFile);
		L.RegFunction("SaveVersionFile", SaveVersionFile);
		L.RegFunction("LoadNeedUpdateAssetsList", LoadNeedUpdateAssetsList);
		L.RegFunction("SaveNeedUpdateList", SaveNeedUpdateList);
		L.RegFunction("LoadUpdatedAssetsList", LoadUpdatedAssetsList);
		L.RegFunction("SaveUpdatedAssetsList", SaveUpdatedAssetsList);
		L.RegFunction("Instance", Instance);
		L.RegFunction("Destroy", Destroy);
		L.RegFunction("InitDownload", InitDownload);
		L.RegFunction("DownloadToString", DownloadToString);
		L.RegFunction("Pause", Pause);
		L.RegFunction("GetNeedDownloadInfo", GetNeedDownloadInfo);
		L.RegFunction("Start", Start);
		L.RegFunction("Continue", Continue);
		L.RegFunction("Stop", Stop);
		L.RegFunction("AddDownloadResourceHandler", AddDownloadResourceHandler);
		L.RegFunction("RemoveDownloadResourceHandler", RemoveDownloadResourceHandler);
		L.RegFunction("IEDownloadAssets", IEDownloadAssets);
		L.RegFunction("Init", Init);
		L.RegFunction("PrepareDownloadNeedUpdateAssets", PrepareDownloadNeedUpdateAssets);
		L.RegFunction("ReindexCacheFiles", ReindexCacheFiles);
		L.RegFunction("IECheckResVersionCode", IECheckResVersionCode);
		// "New" is the Lua constructor name, so scripts write LorbeTro.Updater.New() to reach the
		// zero-argument ctor wrapper.
		L.RegFunction("New", _CreateLorbeTro_Updater);
		// __tostring is a metamethod, so tostring(updater) in Lua goes to the shared
		// ToLua.op_ToString rather than to a wrapper in this class.
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		// Each RegVar pairs a getter with a setter. Reading updater.local_res_version in Lua calls
		// the getter with the object at stack slot 1. Assigning to it calls the setter with the
		// object at slot 1 and the new value at slot 2.
		L.RegVar("local_res_version", get_local_res_version, set_local_res_version);
		L.RegVar("local_app_version", get_local_app_version, set_local_app_version);
		L.RegVar("downloaded_lvl", get_downloaded_lvl, set_downloaded_lvl);
		L.RegVar("local_version_path", get_local_version_path, set_local_version_path);
		L.RegVar("downloadedSize", get_downloadedSize, set_downloadedSize);
		L.RegVar("totalNeedDownloadSize", get_totalNeedDownloadSize, set_totalNeedDownloadSize);
		L.RegVar("downloadIndex", get_downloadIndex, set_downloadIndex);
		L.RegVar("run_status", get_run_status, set_run_status);
		// The two delegate types are registered as functions on the class. Lua code can call
		// LorbeTro.Updater.OnDownloadEventHandler(fn) to wrap a Lua function as a .NET delegate
		// before passing it to a method that takes that delegate type.
		L.RegFunction("OnDownloadEventHandler", LorbeTro_Updater_OnDownloadEventHandler);
		L.RegFunction("OnUpdateEventHandler", LorbeTro_Updater_OnUpdateEventHandler);
		// Closes the class scope opened by BeginClass; anything registered after this line would
		// not belong to LorbeTro.Updater.
		L.EndClass();
	}

	/// <summary>
	/// Lua constructor that accepts only an empty argument list. With no arguments it builds a new
	/// Updater, pushes it and returns 1. Any argument at all, for example LorbeTro.Updater.New(1),
	/// takes the luaL_throw branch and raises an error that names the ctor.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateLorbeTro_Updater(System.IntPtr L)
	{
		try
		{
			// lua_gettop gives the number of arguments on the stack, which is how the overload is
			// chosen; only the zero-count case exists.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				LorbeTro.Updater obj = new LorbeTro.Updater();
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: LorbeTro.Updater.New");
			}
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Instance-method wrapper whose expected count of 1 is the receiver alone. Lua must call it as
	/// updater:RemoveOptUpdateAssetsFile(); a dot call without self gives a count of 0 and fails
	/// the check. It pushes nothing and returns 0.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int RemoveOptUpdateAssetsFile(System.IntPtr L)
	{
		try
		{
			// CheckArgsCount runs before CheckObject, so a wrong argument count is reported before
			// the type of argument 1 is looked at.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			// If slot 1 holds something other than an Updater, CheckObject raises a type error
			// instead of letting the call go ahead.
			LorbeTro.Updater obj = (LorbeTro.Updater)LuaInterface.ToLua.CheckObject<LorbeTro.Updater>(L, 1);
			obj.RemoveOptUpdateAssetsFile();
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Same shape as RemoveOptUpdateAssetsFile: the receiver is the only argument and no values are
	/// returned.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int RemoveNeedUpdateAssetsFile(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			LorbeTro.Updater obj = (LorbeTro.Updater)LuaInterface.ToLua.CheckObject<LorbeTro.Updater>(L, 1);
			obj.RemoveNeedUpdateAssetsFile();
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Receiver-only wrapper; it returns 0 because SaveVersionFile returns void.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SaveVersionFile(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			LorbeTro.Updater obj = (LorbeTro.Updater)LuaInterface.ToLua.CheckObject<LorbeTro.Updater>(L, 1);
			obj.SaveVersionFile();
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Receiver-only wrapper for LoadNeedUpdateAssetsList; it pushes no results.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int LoadNeedUpdateAssetsList(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			LorbeTro.Updater obj = (LorbeTro.Updater)LuaInterface.ToLua.CheckObject<LorbeTro.Updater>(L, 1);
			obj.LoadNeedUpdateAssetsList();
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Receiver-only wrapper for SaveNeedUpdateList with no results.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SaveNeedUpdateList(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			LorbeTro.Updater obj = (LorbeTro.Updater)LuaInterface.ToLua.CheckObject<LorbeTro.Updater>(L, 1);
			obj.SaveNeedUpdateList();
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Receiver-only wrapper for LoadUpdatedAssetsList with no results.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int LoadUpdatedAssetsList(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			LorbeTro.Updater obj = (LorbeTro.Updater)LuaInterface.ToLua.CheckObject<LorbeTro.Updater>(L, 1);
			obj.LoadUpdatedAssetsList();
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Receiver-only wrapper for SaveUpdatedAssetsList with no results.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SaveUpdatedAssetsList(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			LorbeTro.Updater obj = (LorbeTro.Updater)LuaInterface.ToLua.CheckObject<LorbeTro.Updater>(L, 1);
			obj.SaveUpdatedAssetsList();
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Static accessor, so CheckArgsCount(L, 0) means Lua calls it with a dot:
	/// LorbeTro.Updater.Instance(). A colon call would add a receiver, make the count 1 and fail.
	/// The returned object is pushed as the single result.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Instance(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			LorbeTro.Updater o = LorbeTro.Updater.Instance();
			// PushObject wraps the returned Updater as userdata with this class's metatable, so
			// the methods and fields registered above are reachable on it.
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Static like Instance: it is called with a dot and no arguments, and it returns nothing.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Destroy(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			LorbeTro.Updater.Destroy();
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Receiver-only wrapper for InitDownload with no results.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int InitDownload(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			LorbeTro.Updater obj = (LorbeTro.Updater)LuaInterface.ToLua.CheckObject<LorbeTro.Updater>(L, 1);
			obj.InitDownload();
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Receiver-only call that returns one value. The string from DownloadToString is pushed as a
	/// Lua string, and the count of 1 tells Lua to take it.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int DownloadToString(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			LorbeTro.Updater obj = (LorbeTro.Updater)LuaInterface.ToLua.CheckObject<LorbeTro.Updater>(L, 1);
			string o = obj.DownloadToString();
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Receiver-only wrapper for Pause with no results.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Pause(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			LorbeTro.Updater obj = (LorbeTro.Updater)LuaInterface.ToLua.CheckObject<LorbeTro.Updater>(L, 1);
			obj.Pause();
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Takes two arguments: the receiver at slot 1 and a number at slot 2. luaL_checknumber returns
	/// a double that is cast to int, so a Lua value of 2.9 is passed as 2, and a non-number raises
	/// an error. The resulting string is pushed as the one result.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetNeedDownloadInfo(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LorbeTro.Updater obj = (LorbeTro.Updater)LuaInterface.ToLua.CheckObject<LorbeTro.Updater>(L, 1);
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			string o = obj.GetNeedDownloadInfo(arg0);
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Handles its argument like GetNeedDownloadInfo: the number at slot 2 is truncated toward
	/// zero, so updater:Start(-1.5) passes -1. Nothing is pushed back.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Start(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LorbeTro.Updater obj = (LorbeTro.Updater)LuaInterface.ToLua.CheckObject<LorbeTro.Updater>(L, 1);
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.Start(arg0);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Receiver-only wrapper for Continue with no results.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Continue(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			LorbeTro.Updater obj = (LorbeTro.Updater)LuaInterface.ToLua.CheckObject<LorbeTro.Updater>(L, 1);
			obj.Continue();
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Receiver-only wrapper for Stop with no results.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Stop(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			LorbeTro.Updater obj = (LorbeTro.Updater)LuaInterface.ToLua.CheckObject<LorbeTro.Updater>(L, 1);
			obj.Stop();
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Argument 2 must be convertible to OnDownloadEventHandler by CheckDelegate, for example a
	/// delegate made with the OnDownloadEventHandler factory registered above. Anything else raises
	/// an error before AddDownloadResourceHandler is called.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int AddDownloadResourceHandler(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LorbeTro.Updater obj = (LorbeTro.Updater)LuaInterface.ToLua.CheckObject<LorbeTro.Updater>(L, 1);
			LorbeTro.Updater.OnDownloadEventHandler arg0 = (LorbeTro.Updater.OnDownloadEventHandler)LuaInterface.ToLua.CheckDelegate<LorbeTro.Updater.OnDownloadEventHandler>(L, 2);
			obj.AddDownloadResourceHandler(arg0);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Mirror of AddDownloadResourceHandler with the same argument checks; which handler is removed
	/// is decided by Updater.RemoveDownloadResourceHandler.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int RemoveDownloadResourceHandler(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LorbeTro.Updater obj = (LorbeTro.Updater)LuaInterface.ToLua.CheckObject<LorbeTro.Updater>(L, 1);
			LorbeTro.Updater.OnDownloadEventHandler arg0 = (LorbeTro.Updater.OnDownloadEventHandler)LuaInterface.ToLua.CheckDelegate<LorbeTro.Updater.OnDownloadEventHandler>(L, 2);
			obj.RemoveDownloadResourceHandler(arg0);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Pushes the IEnumerator returned by IEDownloadAssets as the one result. This wrapper never
	/// calls MoveNext, so advancing the enumerator is left to the Lua caller or to whatever it
	/// hands the object to.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int IEDownloadAssets(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			LorbeTro.Updater obj = (LorbeTro.Updater)LuaInterface.ToLua.CheckObject<LorbeTro.Updater>(L, 1);
			System.Collections.IEnumerator o = obj.IEDownloadAssets();
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Receiver-only wrapper for Init with no results.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Init(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			LorbeTro.Updater obj = (LorbeTro.Updater)LuaInterface.ToLua.CheckObject<LorbeTro.Updater>(L, 1);
			obj.Init();
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// The number at slot 2 is truncated to int as in Start, so 4.7 is passed as 4; nothing is
	/// returned.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int PrepareDownloadNeedUpdateAssets(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LorbeTro.Updater obj = (LorbeTro.Updater)LuaInterface.ToLua.CheckObject<LorbeTro.Updater>(L, 1);
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.PrepareDownloadNeedUpdateAssets(arg0);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Receiver-only wrapper for ReindexCacheFiles with no results.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int ReindexCacheFiles(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			LorbeTro.Updater obj = (LorbeTro.Updater)LuaInterface.ToLua.CheckObject<LorbeTro.Updater>(L, 1);
			obj.ReindexCacheFiles();
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Combines the two patterns above. Slot 2 must convert to OnUpdateEventHandler, and the
	/// returned IEnumerator is pushed without being advanced as the single result.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int IECheckResVersionCode(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LorbeTro.Updater obj = (LorbeTro.Updater)LuaInterface.ToLua.CheckObject<LorbeTro.Updater>(L, 1);
			LorbeTro.Updater.OnUpdateEventHandler arg0 = (LorbeTro.Updater.OnUpdateEventHandler)LuaInterface.ToLua.CheckDelegate<LorbeTro.Updater.OnUpdateEventHandler>(L, 2);
			System.Collections.IEnumerator o = obj.IECheckResVersionCode(arg0);
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Field getter run when Lua reads updater.local_res_version. o is declared before the try so
	/// the catch can hand the receiver to toluaL_exception, together with a message naming the
	/// field for the case where the receiver was nil.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_local_res_version(System.IntPtr L)
	{
		object o = null;

		try
		{
			// ToObject does no type check. A receiver of the wrong type fails at the cast below,
			// and a nil receiver fails when the field is read; both paths end in the catch.
			o = LuaInterface.ToLua.ToObject(L, 1);
			LorbeTro.Updater obj = (LorbeTro.Updater)o;
			// Int fields are pushed as integers; the long byte counts downloadedSize and
			// totalNeedDownloadSize are pushed whole with tolua_pushint64, so sizes above 2 GB
			// don't wrap.
			int ret = (int)obj.local_res_version;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index local_res_version on a nil value");
		}
	}

	/// <summary>
	/// Same pattern as get_local_res_version: the field is cast to int and pushed with
	/// lua_pushinteger.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_local_app_version(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LorbeTro.Updater obj = (LorbeTro.Updater)o;
			int ret = (int)obj.local_app_version;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index local_app_version on a nil value");
		}
	}

	/// <summary>
	/// Same int getter pattern for downloaded_lvl.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_downloaded_lvl(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LorbeTro.Updater obj = (LorbeTro.Updater)o;
			int ret = (int)obj.downloaded_lvl;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index downloaded_lvl on a nil value");
		}
	}

	/// <summary>
	/// String field pushed with lua_pushstring; otherwise it works like the int getters.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_local_version_path(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LorbeTro.Updater obj = (LorbeTro.Updater)o;
			string ret = obj.local_version_path;
			LuaInterface.LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index local_version_path on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_downloadedSize(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LorbeTro.Updater obj = (LorbeTro.Updater)o;
			long ret = obj.downloadedSize;
			LuaInterface.LuaDLL.tolua_pushint64(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index downloadedSize on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_totalNeedDownloadSize(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LorbeTro.Updater obj = (LorbeTro.Updater)o;
			long ret = obj.totalNeedDownloadSize;
			LuaInterface.LuaDLL.tolua_pushint64(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index totalNeedDownloadSize on a nil value");
		}
	}

	/// <summary>
	/// Same int getter pattern for downloadIndex.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_downloadIndex(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LorbeTro.Updater obj = (LorbeTro.Updater)o;
			int ret = (int)obj.downloadIndex;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index downloadIndex on a nil value");
		}
	}

	/// <summary>
	/// Same int getter pattern for run_status; the value reaches Lua as a plain integer.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_run_status(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LorbeTro.Updater obj = (LorbeTro.Updater)o;
			int ret = (int)obj.run_status;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index run_status on a nil value");
		}
	}

	/// <summary>
	/// Field setter run when Lua assigns updater.local_res_version = v, with the receiver at slot 1
	/// and the new value at slot 2. luaL_checknumber raises an error for a non-number, and the
	/// double is cast to int, so 7.8 is stored as 7. It returns 0 because an assignment yields
	/// nothing.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_local_res_version(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LorbeTro.Updater obj = (LorbeTro.Updater)o;
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.local_res_version = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index local_res_version on a nil value");
		}
	}

	/// <summary>
	/// Numeric setter with the same receiver and value handling as set_local_res_version.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_local_app_version(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LorbeTro.Updater obj = (LorbeTro.Updater)o;
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.local_app_version = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index local_app_version on a nil value");
		}
	}

	/// <summary>
	/// Numeric setter for downloaded_lvl; the value is truncated to int before assignment.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_downloaded_lvl(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LorbeTro.Updater obj = (LorbeTro.Updater)o;
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.downloaded_lvl = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index downloaded_lvl on a nil value");
		}
	}

	/// <summary>
	/// String setter that reads slot 2 with ToLua.CheckString instead of luaL_checknumber; the rest
	/// follows the numeric setters.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_local_version_path(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LorbeTro.Updater obj = (LorbeTro.Updater)o;
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			obj.local_version_path = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index local_version_path on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_downloadedSize(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LorbeTro.Updater obj = (LorbeTro.Updater)o;
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.downloadedSize = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index downloadedSize on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_totalNeedDownloadSize(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LorbeTro.Updater obj = (LorbeTro.Updater)o;
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.totalNeedDownloadSize = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index totalNeedDownloadSize on a nil value");
		}
	}

	/// <summary>
	/// Numeric setter for downloadIndex; the value is truncated to int before assignment.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_downloadIndex(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LorbeTro.Updater obj = (LorbeTro.Updater)o;
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.downloadIndex = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index downloadIndex on a nil value");
		}
	}

	/// <summary>
	/// Numeric setter for run_status, following the same truncation as set_local_res_version.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_run_status(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LorbeTro.Updater obj = (LorbeTro.Updater)o;
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.run_status = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index run_status on a nil value");
		}
	}

	/// <summary>
	/// Factory that turns a Lua function into an OnDownloadEventHandler delegate, with slot 1
	/// required to be a function. With exactly one argument the delegate calls the function
	/// plainly. With two or more, slot 2 must be a table that DelegateTraits binds as self, as in
	/// OnDownloadEventHandler(obj.onDownload, obj). Arguments past slot 2 are not read, and either
	/// branch pushes one delegate.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int LorbeTro_Updater_OnDownloadEventHandler(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);
			// The function check runs before the count test, so a call with no arguments fails
			// here rather than reaching either branch.
			LuaInterface.LuaFunction func = LuaInterface.ToLua.CheckLuaFunction(L, 1);

			if (count == 1)
			{
				System.Delegate objOut = LuaInterface.DelegateTraits<LorbeTro.Updater.OnDownloadEventHandler>.Create(func);
				LuaInterface.ToLua.Push(L, objOut);
			}
			else
			{
				LuaInterface.LuaTable self = LuaInterface.ToLua.CheckLuaTable(L, 2);
				System.Delegate objOut = LuaInterface.DelegateTraits<LorbeTro.Updater.OnDownloadEventHandler>.Create(func, self);
				LuaInterface.ToLua.Push(L, objOut);
			}

			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Same factory for OnUpdateEventHandler, the type IECheckResVersionCode expects. The
	/// one-argument form and the function-plus-self-table form behave as in the download handler
	/// factory.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int LorbeTro_Updater_OnUpdateEventHandler(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);
			LuaInterface.LuaFunction func = LuaInterface.ToLua.CheckLuaFunction(L, 1);

			if (count == 1)
			{
				System.Delegate objOut = LuaInterface.DelegateTraits<LorbeTro.Updater.OnUpdateEventHandler>.Create(func);
				LuaInterface.ToLua.Push(L, objOut);
			}
			else
			{
				// In the two-argument form slot 2 must be a table; CheckLuaTable raises an error
				// for anything else, including nil.
				LuaInterface.LuaTable self = LuaInterface.ToLua.CheckLuaTable(L, 2);
				System.Delegate objOut = LuaInterface.DelegateTraits<LorbeTro.Updater.OnUpdateEventHandler>.Create(func, self);
				LuaInterface.ToLua.Push(L, objOut);
			}

			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
}
