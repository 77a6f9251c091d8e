/// <summary>
/// Exposes the static members of Game.ExpressionHelper to Lua through the LuaInterface (ToLua)
/// bridge. Register builds one Lua class table that maps each Lua-visible name to a static callback
/// in this class. Each callback reads its arguments off the Lua stack from index 1 upward, converts
/// them to C# types, calls the matching ExpressionHelper member and pushes any result back,
/// returning how many values it pushed. Where ExpressionHelper has optional parameters or
/// overloads, the callback picks a branch by argument count or argument types and supplies omitted
/// values itself. Every callback catches exceptions and hands them to toluaL_exception, so a C#
/// failure reaches Lua as a Lua error. The three static fields are reached through getter and
/// setter callbacks registered as variables.
/// </summary>
public class Game_ExpressionHelperWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// Every RegFunction and RegVar call between BeginClass and EndClass attaches to the
		// Game.ExpressionHelper table, so any new entry has to be added inside that pair. The
		// string given to each RegFunction is the name Lua code uses, and it need not match the C#
		// method name: "New" here maps to _CreateGame_ExpressionHelper.
		L.BeginClass(typeof(Game.ExpressionHelper), typeof(object), null);
		L.RegFunction("SetPlayerXRayShaderName", SetPlayerXRayShaderName);
		L.RegFunction("AddRimMaterials", AddRimMaterials);
		L.RegFunction("RemoveRimMaterials", RemoveRimMaterials);
		L.RegFunction("ReplaceMatCapXRayEffectShader", ReplaceMatCapXRayEffectShader);
		L.RegFunction("RestoreMatCapShader", RestoreMatCapShader);
		L.RegFunction("CameraTweenToNum", CameraTweenToNum);
		L.RegFunction("StopCameraTweenToNum", StopCameraTweenToNum);
		L.RegFunction("DoCheckCameraTmpTargetObj", DoCheckCameraTmpTargetObj);
		L.RegFunction("DoGetCameraTmpTargetObj", DoGetCameraTmpTargetObj);
		L.RegFunction("CloseMainCameraEffect", CloseMainCameraEffect);
		L.RegFunction("CleanUp", CleanUp);
		L.RegFunction("AddSdkTargetObj", AddSdkTargetObj);
		L.RegFunction("SetAnimatorEnable", SetAnimatorEnable);
		L.RegFunction("ObjectAllAnimatorPlay", ObjectAllAnimatorPlay);
		L.RegFunction("SetParticleSystemEnable", SetParticleSystemEnable);
		L.RegFunction("SetSkillAnimatorAndPs", SetSkillAnimatorAndPs);
		L.RegFunction("WriteAllBytesToFile", WriteAllBytesToFile);
		L.RegFunction("WriteAllBytesToFileByWWW", WriteAllBytesToFileByWWW);
		L.RegFunction("MoveFileByPath", MoveFileByPath);
		L.RegFunction("DeleteFileByPath", DeleteFileByPath);
		L.RegFunction("GetPlatFormStreamingAssetsPath", GetPlatFormStreamingAssetsPath);
		L.RegFunction("LuaGetAssetsFuiTextureByUrl", LuaGetAssetsFuiTextureByUrl);
		L.RegFunction("ELuaGetAssetsFuiTextureByUrl", ELuaGetAssetsFuiTextureByUrl);
		L.RegFunction("GetAssetsFuiTextureByUrl", GetAssetsFuiTextureByUrl);
		L.RegFunction("EGetAssetsFuiTextureByUrl", EGetAssetsFuiTextureByUrl);
		L.RegFunction("GetMD5Hash", GetMD5Hash);
		L.RegFunction("GetFileMD5", GetFileMD5);
		L.RegFunction("GetFileSize", GetFileSize);
		L.RegFunction("IsFileExists", IsFileExists);
		L.RegFunction("DeleteFile", DeleteFile);
		L.RegFunction("CopyFile", CopyFile);
		L.RegFunction("CreateFileDirectory", CreateFileDirectory);
		L.RegFunction("WriteAllTextByPath", WriteAllTextByPath);
		L.RegFunction("DelExtractData", DelExtractData);
		L.RegFunction("FindPathFromNaveMeshInfo", FindPathFromNaveMeshInfo);
		L.RegFunction("FindPathFromNaveMesh", FindPathFromNaveMesh);
		L.RegFunction("FindPathIsCanReach", FindPathIsCanReach);
		L.RegFunction("IsBlockPoint", IsBlockPoint);
		L.RegFunction("GetCanMoveMaxDistancePosition", GetCanMoveMaxDistancePosition);
		L.RegFunction("GetCanMoveMaxDistancePositionByDir", GetCanMoveMaxDistancePositionByDir);
		L.RegFunction("GetJoyStickCanMoveMaxDistancePositionByDir", GetJoyStickCanMoveMaxDistancePositionByDir);
		L.RegFunction("GetOffsetDirByAngle", GetOffsetDirByAngle);
		L.RegFunction("SetSceneRootObjName", SetSceneRootObjName);
		L.RegFunction("GetSceneRootObj", GetSceneRootObj);
		L.RegFunction("GetSceneLightMapData", GetSceneLightMapData);
		L.RegFunction("SetLightMapDataValue", SetLightMapDataValue);
		L.RegFunction("GetObjByName", GetObjByName);
		L.RegFunction("GetChildObjByName", GetChildObjByName);
		L.RegFunction("SetObjsActiveByFullName", SetObjsActiveByFullName);
		L.RegFunction("SetObjsActiveByContainName", SetObjsActiveByContainName);
		L.RegFunction("SetObjsActiveByBeginName", SetObjsActiveByBeginName);
		// New is the Lua-side constructor, and __tostring makes Lua's tostring() on an instance go
		// through ToLua.op_ToString instead of printing a raw userdata.
		L.RegFunction("New", _CreateGame_ExpressionHelper);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		// RegVar takes a getter and a setter callback. CAMERA_TEMP_TARGET gets null as its setter,
		// so Lua can read it but has no setter callback to write it, while CAMERA_ROTATE_TWEEN and
		// SCENE_ROOT_NAME can be both read and assigned.
		L.RegVar("CAMERA_ROTATE_TWEEN", get_CAMERA_ROTATE_TWEEN, set_CAMERA_ROTATE_TWEEN);
		L.RegVar("CAMERA_TEMP_TARGET", get_CAMERA_TEMP_TARGET, null);
		L.RegVar("SCENE_ROOT_NAME", get_SCENE_ROOT_NAME, set_SCENE_ROOT_NAME);
		L.EndClass();
	}

	/// <summary>
	/// The MonoPInvokeCallback attribute on each callback marks it as a static method that native
	/// Lua code calls through a function pointer, which ahead-of-time builds such as IL2CPP need.
	/// This constructor accepts no arguments: zero creates and pushes a new ExpressionHelper, and
	/// any other count ends in luaL_throw with a message naming the ctor.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateGame_ExpressionHelper(System.IntPtr L)
	{
		try
		{
			// At entry the stack holds only the call's arguments, so lua_gettop gives the argument
			// count used to choose a branch.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				Game.ExpressionHelper obj = new Game.ExpressionHelper();
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Game.ExpressionHelper.New");
			}
		}
		catch (System.Exception e)
		{
			// Any exception from the constructor or the push becomes a Lua error here; the same
			// catch ends every callback below.
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Requires exactly two arguments, both readable as strings; CheckArgsCount and CheckString
	/// raise a Lua error before ExpressionHelper is reached if either rule fails. The return value
	/// 0 tells Lua that no results were pushed.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetPlayerXRayShaderName(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			System.String arg0 = LuaInterface.ToLua.CheckString(L, 1);
			System.String arg1 = LuaInterface.ToLua.CheckString(L, 2);
			Game.ExpressionHelper.SetPlayerXRayShaderName(arg0, arg1);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// CheckObject with typeof(GameObject) verifies the type in slot 1 before the cast, so a wrong
	/// type fails as a Lua argument error rather than an invalid cast inside ExpressionHelper.
	/// RemoveRimMaterials below takes the same single GameObject.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int AddRimMaterials(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
			Game.ExpressionHelper.AddRimMaterials(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int RemoveRimMaterials(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
			Game.ExpressionHelper.RemoveRimMaterials(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// One GameObject argument, checked the same way as the rim material callbacks;
	/// RestoreMatCapShader below has the identical shape and pushes nothing either.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int ReplaceMatCapXRayEffectShader(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
			Game.ExpressionHelper.ReplaceMatCapXRayEffectShader(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int RestoreMatCapShader(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
			Game.ExpressionHelper.RestoreMatCapShader(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Exactly four arguments: three numbers, then a Lua function. luaL_checknumber returns a
	/// double that is narrowed to float, so a Lua value of 0.1 arrives as about 0.100000001 and
	/// very large or very precise values are rounded.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int CameraTweenToNum(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 4);
			System.Single arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
			System.Single arg1 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			System.Single arg2 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			// CheckLuaFunction wraps the Lua function in a LuaFunction object, which lets the C#
			// side keep the reference and call it after this callback has already returned.
			LuaInterface.LuaFunction arg3 = LuaInterface.ToLua.CheckLuaFunction(L, 4);
			Game.ExpressionHelper.CameraTweenToNum(arg0, arg1, arg2, arg3);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Takes no arguments; passing any makes CheckArgsCount raise an error instead of ignoring the
	/// extras.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int StopCameraTweenToNum(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			Game.ExpressionHelper.StopCameraTweenToNum();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// The single argument must be a Lua function, wrapped as a LuaFunction; this callback pushes
	/// no result of its own, so it returns 0.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int DoCheckCameraTmpTargetObj(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			LuaInterface.LuaFunction arg0 = LuaInterface.ToLua.CheckLuaFunction(L, 1);
			Game.ExpressionHelper.DoCheckCameraTmpTargetObj(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// No arguments; the Transform returned by ExpressionHelper is pushed with ToLua.Push, and 1 is
	/// returned for that one value.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int DoGetCameraTmpTargetObj(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			UnityEngine.Transform o = Game.ExpressionHelper.DoGetCameraTmpTargetObj();
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Picks between two forms of ExpressionHelper.CloseMainCameraEffect by argument count: zero
	/// calls the parameterless form, one argument must be a boolean and goes to the other form, and
	/// two or more end in luaL_throw.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int CloseMainCameraEffect(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				Game.ExpressionHelper.CloseMainCameraEffect();
				return 0;
			}
			else if (count == 1)
			{
				System.Boolean arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 1);
				Game.ExpressionHelper.CloseMainCameraEffect(arg0);
				return 0;
			}
			else
			{
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: Game.ExpressionHelper.CloseMainCameraEffect");
			}
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// No arguments and no result; extra arguments make CheckArgsCount raise an error.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int CleanUp(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			Game.ExpressionHelper.CleanUp();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Same zero-argument shape as CleanUp: nothing is read and nothing is pushed.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int AddSdkTargetObj(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			Game.ExpressionHelper.AddSdkTargetObj();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Slot 1 must be a GameObject and slot 2 a boolean, each checked before the call.
	/// SetParticleSystemEnable and SetSkillAnimatorAndPs below take the same GameObject-and-boolean
	/// pair in the same order.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetAnimatorEnable(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
			System.Boolean arg1 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			Game.ExpressionHelper.SetAnimatorEnable(arg0, arg1);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int ObjectAllAnimatorPlay(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
			Game.ExpressionHelper.ObjectAllAnimatorPlay(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetParticleSystemEnable(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
			System.Boolean arg1 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			Game.ExpressionHelper.SetParticleSystemEnable(arg0, arg1);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Exactly two arguments, in the same GameObject-then-boolean order as SetAnimatorEnable;
	/// swapping them in Lua fails the type checks.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetSkillAnimatorAndPs(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
			System.Boolean arg1 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			Game.ExpressionHelper.SetSkillAnimatorAndPs(arg0, arg1);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Slot 1 is read as a string and slot 2 through CheckByteBuffer into a byte[], which is handed
	/// to ExpressionHelper together with the string.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int WriteAllBytesToFile(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			System.String arg0 = LuaInterface.ToLua.CheckString(L, 1);
			byte[] arg1 = LuaInterface.ToLua.CheckByteBuffer(L, 2);
			Game.ExpressionHelper.WriteAllBytesToFile(arg0, arg1);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Slot 2 must be a UnityEngine.WWW object, checked by CheckObject; this callback passes it on
	/// as it is and does not itself check whether the request has finished.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int WriteAllBytesToFileByWWW(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			System.String arg0 = LuaInterface.ToLua.CheckString(L, 1);
			UnityEngine.WWW arg1 = (UnityEngine.WWW)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.WWW));
			Game.ExpressionHelper.WriteAllBytesToFileByWWW(arg0, arg1);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Two strings passed in stack order: slot 1 becomes the first parameter and slot 2 the second,
	/// so reversing them in Lua reverses them in the call.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int MoveFileByPath(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			System.String arg0 = LuaInterface.ToLua.CheckString(L, 1);
			System.String arg1 = LuaInterface.ToLua.CheckString(L, 2);
			Game.ExpressionHelper.MoveFileByPath(arg0, arg1);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// One string argument; this is registered separately from DeleteFile below and calls a
	/// different ExpressionHelper method, DeleteFileByPath.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int DeleteFileByPath(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			System.String arg0 = LuaInterface.ToLua.CheckString(L, 1);
			Game.ExpressionHelper.DeleteFileByPath(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// No arguments; lua_pushstring puts the returned C# string on the Lua stack as a Lua string,
	/// and 1 is returned for it.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetPlatFormStreamingAssetsPath(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			System.String o = Game.ExpressionHelper.GetPlatFormStreamingAssetsPath();
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Takes a string and a Lua function; unlike ELuaGetAssetsFuiTextureByUrl below, it pushes no
	/// result of its own and returns 0.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int LuaGetAssetsFuiTextureByUrl(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			System.String arg0 = LuaInterface.ToLua.CheckString(L, 1);
			LuaInterface.LuaFunction arg1 = LuaInterface.ToLua.CheckLuaFunction(L, 2);
			Game.ExpressionHelper.LuaGetAssetsFuiTextureByUrl(arg0, arg1);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Same arguments as LuaGetAssetsFuiTextureByUrl, but ExpressionHelper returns an IEnumerator
	/// that is pushed to Lua as an object. Nothing in this callback calls MoveNext on it, so
	/// stepping through it is left to whoever receives it.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int ELuaGetAssetsFuiTextureByUrl(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			System.String arg0 = LuaInterface.ToLua.CheckString(L, 1);
			LuaInterface.LuaFunction arg1 = LuaInterface.ToLua.CheckLuaFunction(L, 2);
			System.Collections.IEnumerator o = Game.ExpressionHelper.ELuaGetAssetsFuiTextureByUrl(arg0, arg1);
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// CheckDelegate turns the Lua function in slot 2 into a System.Action&lt;NTexture&gt;, so the
	/// C# side calls it like any delegate with an NTexture argument. EGetAssetsFuiTextureByUrl
	/// below takes the same pair but also returns an IEnumerator.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetAssetsFuiTextureByUrl(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			System.String arg0 = LuaInterface.ToLua.CheckString(L, 1);
			System.Action<FairyGUI.NTexture> arg1 = (System.Action<FairyGUI.NTexture>)LuaInterface.ToLua.CheckDelegate<System.Action<FairyGUI.NTexture>>(L, 2);
			Game.ExpressionHelper.GetAssetsFuiTextureByUrl(arg0, arg1);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Identical argument handling to GetAssetsFuiTextureByUrl; the only difference is that the
	/// returned IEnumerator is pushed, so Lua gets one result.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int EGetAssetsFuiTextureByUrl(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			System.String arg0 = LuaInterface.ToLua.CheckString(L, 1);
			System.Action<FairyGUI.NTexture> arg1 = (System.Action<FairyGUI.NTexture>)LuaInterface.ToLua.CheckDelegate<System.Action<FairyGUI.NTexture>>(L, 2);
			System.Collections.IEnumerator o = Game.ExpressionHelper.EGetAssetsFuiTextureByUrl(arg0, arg1);
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// One string in, one string out; how the hash is computed and formatted is decided inside
	/// ExpressionHelper, not in this callback.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetMD5Hash(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			System.String arg0 = LuaInterface.ToLua.CheckString(L, 1);
			System.String o = Game.ExpressionHelper.GetMD5Hash(arg0);
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Same string-in, string-out shape as GetMD5Hash, but it calls ExpressionHelper.GetFileMD5.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetFileMD5(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			System.String arg0 = LuaInterface.ToLua.CheckString(L, 1);
			System.String o = Game.ExpressionHelper.GetFileMD5(arg0);
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// The Int64 result is pushed with tolua_pushint64 rather than as a 32-bit value, so large
	/// sizes keep their range: 3,221,225,472 bytes, for example, exceeds Int32.MaxValue
	/// (2,147,483,647).
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetFileSize(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			System.String arg0 = LuaInterface.ToLua.CheckString(L, 1);
			System.Int64 o = Game.ExpressionHelper.GetFileSize(arg0);
			LuaInterface.LuaDLL.tolua_pushint64(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// lua_pushboolean converts the C# bool into a Lua boolean, so Lua receives true or false.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int IsFileExists(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			System.String arg0 = LuaInterface.ToLua.CheckString(L, 1);
			System.Boolean o = Game.ExpressionHelper.IsFileExists(arg0);
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Separate from DeleteFileByPath above even though both take one string; this one calls
	/// ExpressionHelper.DeleteFile.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int DeleteFile(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			System.String arg0 = LuaInterface.ToLua.CheckString(L, 1);
			Game.ExpressionHelper.DeleteFile(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Two strings in stack order, slot 1 first and slot 2 second, with no result pushed.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int CopyFile(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			System.String arg0 = LuaInterface.ToLua.CheckString(L, 1);
			System.String arg1 = LuaInterface.ToLua.CheckString(L, 2);
			Game.ExpressionHelper.CopyFile(arg0, arg1);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// One string argument, no result; any failure inside ExpressionHelper reaches Lua through the
	/// catch below.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int CreateFileDirectory(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			System.String arg0 = LuaInterface.ToLua.CheckString(L, 1);
			Game.ExpressionHelper.CreateFileDirectory(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Two strings in stack order, slot 1 and then slot 2, passed straight to WriteAllTextByPath.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int WriteAllTextByPath(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			System.String arg0 = LuaInterface.ToLua.CheckString(L, 1);
			System.String arg1 = LuaInterface.ToLua.CheckString(L, 2);
			Game.ExpressionHelper.WriteAllTextByPath(arg0, arg1);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Takes no arguments and pushes nothing; any argument passed raises an error.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int DelExtractData(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			Game.ExpressionHelper.DelExtractData();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Exactly two arguments. The Vector3 slots are read with ToVector3 instead of a Check* call,
	/// so this callback adds no type check of its own for them. The NavMeshPath result is pushed
	/// with PushSealed, the form used here for sealed types.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int FindPathFromNaveMeshInfo(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UnityEngine.Vector3 arg0 = LuaInterface.ToLua.ToVector3(L, 1);
			UnityEngine.Vector3 arg1 = LuaInterface.ToLua.ToVector3(L, 2);
			UnityEngine.AI.NavMeshPath o = Game.ExpressionHelper.FindPathFromNaveMeshInfo(arg0, arg1);
			LuaInterface.ToLua.PushSealed(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Same two Vector3 inputs as FindPathFromNaveMeshInfo, but the result is a Vector3 array,
	/// pushed to Lua as one value through ToLua.Push.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int FindPathFromNaveMesh(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UnityEngine.Vector3 arg0 = LuaInterface.ToLua.ToVector3(L, 1);
			UnityEngine.Vector3 arg1 = LuaInterface.ToLua.ToVector3(L, 2);
			UnityEngine.Vector3[] o = Game.ExpressionHelper.FindPathFromNaveMesh(arg0, arg1);
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Two Vector3 positions in, one Lua boolean out.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int FindPathIsCanReach(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UnityEngine.Vector3 arg0 = LuaInterface.ToLua.ToVector3(L, 1);
			UnityEngine.Vector3 arg1 = LuaInterface.ToLua.ToVector3(L, 2);
			System.Boolean o = Game.ExpressionHelper.FindPathIsCanReach(arg0, arg1);
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Picks an IsBlockPoint overload by argument count: one argument passes only the Vector3, two
	/// also pass slot 2 narrowed to float, and any other count ends in luaL_throw.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int IsBlockPoint(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				UnityEngine.Vector3 arg0 = LuaInterface.ToLua.ToVector3(L, 1);
				System.Boolean o = Game.ExpressionHelper.IsBlockPoint(arg0);
				LuaInterface.LuaDLL.lua_pushboolean(L, o);
				return 1;
			}
			else if (count == 2)
			{
				UnityEngine.Vector3 arg0 = LuaInterface.ToLua.ToVector3(L, 1);
				System.Single arg1 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
				System.Boolean o = Game.ExpressionHelper.IsBlockPoint(arg0, arg1);
				LuaInterface.LuaDLL.lua_pushboolean(L, o);
				return 1;
			}
			else
			{
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: Game.ExpressionHelper.IsBlockPoint");
			}
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Accepts four to seven arguments and always calls the seven-parameter ExpressionHelper
	/// method, filling the missing trailing values with the defaults 1, 0 and 0. With five
	/// arguments, for example, slot 5 becomes arg4 while arg5 and arg6 stay 0. Three or fewer, or
	/// eight or more, end in luaL_throw.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetCanMoveMaxDistancePosition(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 4)
			{
				UnityEngine.Vector3 arg0 = LuaInterface.ToLua.ToVector3(L, 1);
				UnityEngine.Vector3 arg1 = LuaInterface.ToLua.ToVector3(L, 2);
				System.Single arg2 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
				System.Single arg3 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
				// Four arguments supplied, so arg4 through arg6 all take their defaults: 1, 0 and
				// 0.
				System.Single arg4 = 1f;
				System.Single arg5 = 0f;
				System.Single arg6 = 0f;
				UnityEngine.Vector3 o = Game.ExpressionHelper.GetCanMoveMaxDistancePosition(arg0, arg1, arg2, arg3, arg4, arg5, arg6);
				LuaInterface.ToLua.Push(L, o);
				return 1;
			}
			else if (count == 5)
			{
				UnityEngine.Vector3 arg0 = LuaInterface.ToLua.ToVector3(L, 1);
				UnityEngine.Vector3 arg1 = LuaInterface.ToLua.ToVector3(L, 2);
				System.Single arg2 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
				System.Single arg3 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
				System.Single arg4 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 5);
				System.Single arg5 = 0f;
				System.Single arg6 = 0f;
				UnityEngine.Vector3 o = Game.ExpressionHelper.GetCanMoveMaxDistancePosition(arg0, arg1, arg2, arg3, arg4, arg5, arg6);
				LuaInterface.ToLua.Push(L, o);
				return 1;
			}
			else if (count == 6)
			{
				UnityEngine.Vector3 arg0 = LuaInterface.ToLua.ToVector3(L, 1);
				UnityEngine.Vector3 arg1 = LuaInterface.ToLua.ToVector3(L, 2);
				System.Single arg2 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
				System.Single arg3 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
				System.Single arg4 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 5);
				System.Single arg5 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 6);
				System.Single arg6 = 0f;
				UnityEngine.Vector3 o = Game.ExpressionHelper.GetCanMoveMaxDistancePosition(arg0, arg1, arg2, arg3, arg4, arg5, arg6);
				LuaInterface.ToLua.Push(L, o);
				return 1;
			}
			else if (count == 7)
			{
				UnityEngine.Vector3 arg0 = LuaInterface.ToLua.ToVector3(L, 1);
				UnityEngine.Vector3 arg1 = LuaInterface.ToLua.ToVector3(L, 2);
				System.Single arg2 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
				System.Single arg3 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
				System.Single arg4 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 5);
				System.Single arg5 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 6);
				System.Single arg6 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 7);
				UnityEngine.Vector3 o = Game.ExpressionHelper.GetCanMoveMaxDistancePosition(arg0, arg1, arg2, arg3, arg4, arg5, arg6);
				LuaInterface.ToLua.Push(L, o);
				return 1;
			}
			else
			{
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: Game.ExpressionHelper.GetCanMoveMaxDistancePosition");
			}
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Accepts five to eight arguments for the eight-parameter method; omitted trailing values
	/// default to arg5 = 1, arg6 = 0, arg7 = 0. A call with seven arguments, for example, reads
	/// slots 1 to 7 and sets only arg7 to 0.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetCanMoveMaxDistancePositionByDir(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 5)
			{
				UnityEngine.Vector3 arg0 = LuaInterface.ToLua.ToVector3(L, 1);
				System.Single arg1 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
				System.Single arg2 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
				System.Single arg3 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
				System.Single arg4 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 5);
				System.Single arg5 = 1f;
				System.Single arg6 = 0f;
				System.Single arg7 = 0f;
				UnityEngine.Vector3 o = Game.ExpressionHelper.GetCanMoveMaxDistancePositionByDir(arg0, arg1, arg2, arg3, arg4, arg5, arg6, arg7);
				LuaInterface.ToLua.Push(L, o);
				return 1;
			}
			else if (count == 6)
			{
				UnityEngine.Vector3 arg0 = LuaInterface.ToLua.ToVector3(L, 1);
				System.Single arg1 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
				System.Single arg2 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
				System.Single arg3 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
				System.Single arg4 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 5);
				System.Single arg5 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 6);
				System.Single arg6 = 0f;
				System.Single arg7 = 0f;
				UnityEngine.Vector3 o = Game.ExpressionHelper.GetCanMoveMaxDistancePositionByDir(arg0, arg1, arg2, arg3, arg4, arg5, arg6, arg7);
				LuaInterface.ToLua.Push(L, o);
				return 1;
			}
			else if (count == 7)
			{
				UnityEngine.Vector3 arg0 = LuaInterface.ToLua.ToVector3(L, 1);
				System.Single arg1 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
				System.Single arg2 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
				System.Single arg3 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
				System.Single arg4 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 5);
				System.Single arg5 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 6);
				System.Single arg6 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 7);
				System.Single arg7 = 0f;
				UnityEngine.Vector3 o = Game.ExpressionHelper.GetCanMoveMaxDistancePositionByDir(arg0, arg1, arg2, arg3, arg4, arg5, arg6, arg7);
				LuaInterface.ToLua.Push(L, o);
				return 1;
			}
			else if (count == 8)
			{
				UnityEngine.Vector3 arg0 = LuaInterface.ToLua.ToVector3(L, 1);
				System.Single arg1 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
				System.Single arg2 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
				System.Single arg3 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
				System.Single arg4 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 5);
				System.Single arg5 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 6);
				System.Single arg6 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 7);
				System.Single arg7 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 8);
				UnityEngine.Vector3 o = Game.ExpressionHelper.GetCanMoveMaxDistancePositionByDir(arg0, arg1, arg2, arg3, arg4, arg5, arg6, arg7);
				LuaInterface.ToLua.Push(L, o);
				return 1;
			}
			else
			{
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: Game.ExpressionHelper.GetCanMoveMaxDistancePositionByDir");
			}
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Accepts five to ten arguments for the ten-parameter method; omitted trailing values default
	/// to arg5 = 10, arg6 = 9, arg7 = 1, arg8 = 0 and arg9 = 0. With seven arguments, for example,
	/// slots 6 and 7 supply arg5 and arg6, and arg7, arg8 and arg9 become 1, 0 and 0.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetJoyStickCanMoveMaxDistancePositionByDir(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 5)
			{
				UnityEngine.Vector3 arg0 = LuaInterface.ToLua.ToVector3(L, 1);
				System.Single arg1 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
				System.Single arg2 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
				System.Single arg3 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
				System.Single arg4 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 5);
				// With only five arguments, every optional value takes its default; a Lua caller
				// has to pass earlier optional values to reach later ones, since positions can't
				// be skipped.
				System.Single arg5 = 10f;
				System.Single arg6 = 9f;
				System.Single arg7 = 1f;
				System.Single arg8 = 0f;
				System.Single arg9 = 0f;
				UnityEngine.Vector3 o = Game.ExpressionHelper.GetJoyStickCanMoveMaxDistancePositionByDir(arg0, arg1, arg2, arg3, arg4, arg5, arg6, arg7, arg8, arg9);
				LuaInterface.ToLua.Push(L, o);
				return 1;
			}
			else if (count == 6)
			{
				UnityEngine.Vector3 arg0 = LuaInterface.ToLua.ToVector3(L, 1);
				System.Single arg1 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
				System.Single arg2 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
				System.Single arg3 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
				System.Single arg4 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 5);
				System.Single arg5 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 6);
				System.Single arg6 = 9f;
				System.Single arg7 = 1f;
				System.Single arg8 = 0f;
				System.Single arg9 = 0f;
				UnityEngine.Vector3 o = Game.ExpressionHelper.GetJoyStickCanMoveMaxDistancePositionByDir(arg0, arg1, arg2, arg3, arg4, arg5, arg6, arg7, arg8, arg9);
				LuaInterface.ToLua.Push(L, o);
				return 1;
			}
			else if (count == 7)
			{
				UnityEngine.Vector3 arg0 = LuaInterface.ToLua.ToVector3(L, 1);
				System.Single arg1 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
				System.Single arg2 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
				System.Single arg3 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
				System.Single arg4 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 5);
				System.Single arg5 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 6);
				System.Single arg6 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 7);
				System.Single arg7 = 1f;
				System.Single arg8 = 0f;
				System.Single arg9 = 0f;
				UnityEngine.Vector3 o = Game.ExpressionHelper.GetJoyStickCanMoveMaxDistancePositionByDir(arg0, arg1, arg2, arg3, arg4, arg5, arg6, arg7, arg8, arg9);
				LuaInterface.ToLua.Push(L, o);
				return 1;
			}
			else if (count == 8)
			{
				UnityEngine.Vector3 arg0 = LuaInterface.ToLua.ToVector3(L, 1);
				System.Single arg1 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
				System.Single arg2 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
				System.Single arg3 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
				System.Single arg4 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 5);
				System.Single arg5 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 6);
				System.Single arg6 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 7);
				System.Single arg7 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 8);
				System.Single arg8 = 0f;
				System.Single arg9 = 0f;
				UnityEngine.Vector3 o = Game.ExpressionHelper.GetJoyStickCanMoveMaxDistancePositionByDir(arg0, arg1, arg2, arg3, arg4, arg5, arg6, arg7, arg8, arg9);
				LuaInterface.ToLua.Push(L, o);
				return 1;
			}
			else if (count == 9)
			{
				UnityEngine.Vector3 arg0 = LuaInterface.ToLua.ToVector3(L, 1);
				System.Single arg1 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
				System.Single arg2 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
				System.Single arg3 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
				System.Single arg4 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 5);
				System.Single arg5 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 6);
				System.Single arg6 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 7);
				System.Single arg7 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 8);
				System.Single arg8 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 9);
				System.Single arg9 = 0f;
				UnityEngine.Vector3 o = Game.ExpressionHelper.GetJoyStickCanMoveMaxDistancePositionByDir(arg0, arg1, arg2, arg3, arg4, arg5, arg6, arg7, arg8, arg9);
				LuaInterface.ToLua.Push(L, o);
				return 1;
			}
			else if (count == 10)
			{
				UnityEngine.Vector3 arg0 = LuaInterface.ToLua.ToVector3(L, 1);
				System.Single arg1 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
				System.Single arg2 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
				System.Single arg3 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
				System.Single arg4 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 5);
				System.Single arg5 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 6);
				System.Single arg6 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 7);
				System.Single arg7 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 8);
				System.Single arg8 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 9);
				System.Single arg9 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 10);
				UnityEngine.Vector3 o = Game.ExpressionHelper.GetJoyStickCanMoveMaxDistancePositionByDir(arg0, arg1, arg2, arg3, arg4, arg5, arg6, arg7, arg8, arg9);
				LuaInterface.ToLua.Push(L, o);
				return 1;
			}
			else
			{
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: Game.ExpressionHelper.GetJoyStickCanMoveMaxDistancePositionByDir");
			}
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// One number, narrowed to float, in; the Vector3 from ExpressionHelper is pushed back as one
	/// value.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetOffsetDirByAngle(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			System.Single arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
			UnityEngine.Vector3 o = Game.ExpressionHelper.GetOffsetDirByAngle(arg0);
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Calls ExpressionHelper.SetSceneRootObjName; assigning SCENE_ROOT_NAME from Lua goes through
	/// set_SCENE_ROOT_NAME instead, which writes the field directly without calling this method.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetSceneRootObjName(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			System.String arg0 = LuaInterface.ToLua.CheckString(L, 1);
			Game.ExpressionHelper.SetSceneRootObjName(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Pushes the returned GameObject with PushSealed; takes no arguments.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetSceneRootObj(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			UnityEngine.GameObject o = Game.ExpressionHelper.GetSceneRootObj();
			LuaInterface.ToLua.PushSealed(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// The SceneLightMapData result is pushed with ToLua.Push as one value.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetSceneLightMapData(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			SceneLightMapData o = Game.ExpressionHelper.GetSceneLightMapData();
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// No arguments and no result; exactly zero arguments are allowed.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetLightMapDataValue(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			Game.ExpressionHelper.SetLightMapDataValue();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// One name string in; the GameObject found by ExpressionHelper is pushed with PushSealed.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetObjByName(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			System.String arg0 = LuaInterface.ToLua.CheckString(L, 1);
			UnityEngine.GameObject o = Game.ExpressionHelper.GetObjByName(arg0);
			LuaInterface.ToLua.PushSealed(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Two strings passed to GetChildObjByName in stack order, slot 1 then slot 2.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetChildObjByName(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			System.String arg0 = LuaInterface.ToLua.CheckString(L, 1);
			System.String arg1 = LuaInterface.ToLua.CheckString(L, 2);
			UnityEngine.GameObject o = Game.ExpressionHelper.GetChildObjByName(arg0, arg1);
			LuaInterface.ToLua.PushSealed(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Requires exactly three arguments: two strings and a boolean, each checked by position.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetObjsActiveByFullName(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			System.String arg0 = LuaInterface.ToLua.CheckString(L, 1);
			System.String arg1 = LuaInterface.ToLua.CheckString(L, 2);
			System.Boolean arg2 = LuaInterface.LuaDLL.luaL_checkboolean(L, 3);
			Game.ExpressionHelper.SetObjsActiveByFullName(arg0, arg1, arg2);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Both overloads take three arguments, so count alone can't choose; TypeChecker.CheckTypes
	/// tests the stack from slot 1. The GameObject form is tried first, then the string form; a
	/// call that matches neither, including a wrong count, ends in luaL_throw.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetObjsActiveByContainName(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 3 && LuaInterface.TypeChecker.CheckTypes<UnityEngine.GameObject, System.String, System.Boolean>(L, 1))
			{
				// CheckTypes has already verified all three slots, so the unchecked To* readers
				// are enough here and no second check runs.
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.ToObject(L, 1);
				System.String arg1 = LuaInterface.ToLua.ToString(L, 2);
				System.Boolean arg2 = LuaInterface.LuaDLL.lua_toboolean(L, 3);
				Game.ExpressionHelper.SetObjsActiveByContainName(arg0, arg1, arg2);
				return 0;
			}
			else if (count == 3 && LuaInterface.TypeChecker.CheckTypes<System.String, System.String, System.Boolean>(L, 1))
			{
				System.String arg0 = LuaInterface.ToLua.ToString(L, 1);
				System.String arg1 = LuaInterface.ToLua.ToString(L, 2);
				System.Boolean arg2 = LuaInterface.LuaDLL.lua_toboolean(L, 3);
				Game.ExpressionHelper.SetObjsActiveByContainName(arg0, arg1, arg2);
				return 0;
			}
			else
			{
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: Game.ExpressionHelper.SetObjsActiveByContainName");
			}
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Same type-based dispatch as SetObjsActiveByContainName: the GameObject-first overload is
	/// tested before the string-first one, and anything else raises an error.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetObjsActiveByBeginName(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 3 && LuaInterface.TypeChecker.CheckTypes<UnityEngine.GameObject, System.String, System.Boolean>(L, 1))
			{
				// Types were confirmed by CheckTypes, so the plain To* readers are used without a
				// second check.
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaInterface.ToLua.ToObject(L, 1);
				System.String arg1 = LuaInterface.ToLua.ToString(L, 2);
				System.Boolean arg2 = LuaInterface.LuaDLL.lua_toboolean(L, 3);
				Game.ExpressionHelper.SetObjsActiveByBeginName(arg0, arg1, arg2);
				return 0;
			}
			else if (count == 3 && LuaInterface.TypeChecker.CheckTypes<System.String, System.String, System.Boolean>(L, 1))
			{
				System.String arg0 = LuaInterface.ToLua.ToString(L, 1);
				System.String arg1 = LuaInterface.ToLua.ToString(L, 2);
				System.Boolean arg2 = LuaInterface.LuaDLL.lua_toboolean(L, 3);
				Game.ExpressionHelper.SetObjsActiveByBeginName(arg0, arg1, arg2);
				return 0;
			}
			else
			{
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: Game.ExpressionHelper.SetObjsActiveByBeginName");
			}
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Getter for the CAMERA_ROTATE_TWEEN field; PushObject sends the current Tweener to Lua, and 1
	/// is returned for that value.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_CAMERA_ROTATE_TWEEN(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.PushObject(L, Game.ExpressionHelper.CAMERA_ROTATE_TWEEN);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Getter only: CAMERA_TEMP_TARGET was registered with a null setter, so this is the only
	/// access Lua has to it.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_CAMERA_TEMP_TARGET(System.IntPtr L)
	{
		try
		{
			LuaInterface.LuaDLL.lua_pushstring(L, Game.ExpressionHelper.CAMERA_TEMP_TARGET);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Pushes the current SCENE_ROOT_NAME string, including any value set earlier through
	/// set_SCENE_ROOT_NAME.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_SCENE_ROOT_NAME(System.IntPtr L)
	{
		try
		{
			LuaInterface.LuaDLL.lua_pushstring(L, Game.ExpressionHelper.SCENE_ROOT_NAME);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// For a variable assignment the new value sits at stack index 2, not 1, so the setters read
	/// slot 2. CheckObject&lt;Tweener&gt; rejects values of other types before the field is
	/// written.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_CAMERA_ROTATE_TWEEN(System.IntPtr L)
	{
		try
		{
			DG.Tweening.Tweener arg0 = (DG.Tweening.Tweener)LuaInterface.ToLua.CheckObject<DG.Tweening.Tweener>(L, 2);
			Game.ExpressionHelper.CAMERA_ROTATE_TWEEN = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Reads the assigned value from slot 2 as a string and stores it directly in the field,
	/// without going through SetSceneRootObjName.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_SCENE_ROOT_NAME(System.IntPtr L)
	{
		try
		{
			System.String arg0 = LuaInterface.ToLua.CheckString(L, 2);
			Game.ExpressionHelper.SCENE_ROOT_NAME = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
}
