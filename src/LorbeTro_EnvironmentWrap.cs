/*
 * Exposes the static configuration on LorbeTro.Environment to Lua through the ToLua binding layer.
 * Register builds one class table and attaches five functions, a __tostring metamethod and
 * twenty-two static members as Lua variables. Eleven of these variables are read-only and eleven
 * can also be assigned. Each callback reads its arguments from fixed Lua stack positions, converts
 * them to managed types, then calls or assigns the static member and pushes any result. The
 * wrapper holds no state of its own, so every read from Lua returns whatever LorbeTro.Environment
 * holds at that moment.
 */
using System;
using LuaInterface;
using UnityEngine;

/// <summary>
/// Lua binding for LorbeTro.Environment. Every callback returns the number of values it pushed
/// onto the Lua stack. It catches managed exceptions and re-raises them as Lua errors through
/// toluaL_exception, so a C# exception never unwinds across the native boundary.
/// </summary>
public class LorbeTro_EnvironmentWrap
{
	/// <summary>
	/// BeginClass opens the class table and names object as its base type. Every RegFunction and
	/// RegVar after it attaches to that open table, so all registrations must sit before EndClass
	/// closes it.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(global::LorbeTro.Environment), typeof(object));
		L.RegFunction("SetProperty", new LuaCSFunction(SetProperty));
		L.RegFunction("CleanupGlobalEnv", new LuaCSFunction(CleanupGlobalEnv));
		L.RegFunction("SetGlobalEnv", new LuaCSFunction(SetGlobalEnv));
		L.RegFunction("GetGlobalEnv", new LuaCSFunction(GetGlobalEnv));
		// The Lua name "New" maps to the constructor callback, which accepts only a call with no
		// arguments.
		L.RegFunction("New", new LuaCSFunction(_CreateLorbeTro_Environment));
		// Converts instances to strings with ToLua's generic helper, since this wrapper defines no
		// formatting of its own.
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		// A null setter gives this variable and the ten after it a getter only, so Lua code can
		// read them but this wrapper provides no way to assign them.
		L.RegVar("EDITOR_MODE", new LuaCSFunction(get_EDITOR_MODE), null);
		L.RegVar("DEBUG_MODE", new LuaCSFunction(get_DEBUG_MODE), null);
		L.RegVar("CRYPT_MODE", new LuaCSFunction(get_CRYPT_MODE), null);
		L.RegVar("UPDATE_MODE", new LuaCSFunction(get_UPDATE_MODE), null);
		L.RegVar("PROPERTIES_MODE", new LuaCSFunction(get_PROPERTIES_MODE), null);
		L.RegVar("LUA_BUNDLE_MODE", new LuaCSFunction(get_LUA_BUNDLE_MODE), null);
		L.RegVar("FRAME_RATE", new LuaCSFunction(get_FRAME_RATE), null);
		L.RegVar("ANIMATION_INTERVAL", new LuaCSFunction(get_ANIMATION_INTERVAL), null);
		L.RegVar("APPLICATION_NAME", new LuaCSFunction(get_APPLICATION_NAME), null);
		L.RegVar("DESIGN_RESOLUTION_WIDTH", new LuaCSFunction(get_DESIGN_RESOLUTION_WIDTH), null);
		L.RegVar("DESIGN_RESOLUTION_HEIGHT", new LuaCSFunction(get_DESIGN_RESOLUTION_HEIGHT), null);
		// From here to EndClass, each variable gets both a getter and a setter. The setters take
		// strings or numbers, matching the type that the getter pushes.
		L.RegVar("RESOURCE_AUTHENTICATION_URL", new LuaCSFunction(get_RESOURCE_AUTHENTICATION_URL), new LuaCSFunction(set_RESOURCE_AUTHENTICATION_URL));
		L.RegVar("LOGIN_SERVER_ADDRESS", new LuaCSFunction(get_LOGIN_SERVER_ADDRESS), new LuaCSFunction(set_LOGIN_SERVER_ADDRESS));
		L.RegVar("LOGIN_SERVER_PORT", new LuaCSFunction(get_LOGIN_SERVER_PORT), new LuaCSFunction(set_LOGIN_SERVER_PORT));
		L.RegVar("GAME_SERVER_ADDRESS", new LuaCSFunction(get_GAME_SERVER_ADDRESS), new LuaCSFunction(set_GAME_SERVER_ADDRESS));
		L.RegVar("GAME_SERVER_PORT", new LuaCSFunction(get_GAME_SERVER_PORT), new LuaCSFunction(set_GAME_SERVER_PORT));
		L.RegVar("CHANNEL_ID", new LuaCSFunction(get_CHANNEL_ID), new LuaCSFunction(set_CHANNEL_ID));
		L.RegVar("CHANNEL_GROUP_NAME", new LuaCSFunction(get_CHANNEL_GROUP_NAME), new LuaCSFunction(set_CHANNEL_GROUP_NAME));
		L.RegVar("CHANNEL_PLATFORM_ID", new LuaCSFunction(get_CHANNEL_PLATFORM_ID), new LuaCSFunction(set_CHANNEL_PLATFORM_ID));
		L.RegVar("CHANNEL_NAME", new LuaCSFunction(get_CHANNEL_NAME), new LuaCSFunction(set_CHANNEL_NAME));
		L.RegVar("LOCAL_VERSION", new LuaCSFunction(get_LOCAL_VERSION), new LuaCSFunction(set_LOCAL_VERSION));
		L.RegVar("APP_VERSION", new LuaCSFunction(get_APP_VERSION), new LuaCSFunction(set_APP_VERSION));
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateLorbeTro_Environment(IntPtr L)
	{
		int result;
		try
		{
			// lua_gettop returns the number of arguments on the stack. Only the zero-argument form
			// builds an object, so a call such as Environment.New(1) takes the else branch and
			// raises an error.
			int count = LuaDLL.lua_gettop(L);
			if (count == 0)
			{
				global::LorbeTro.Environment obj = new global::LorbeTro.Environment();
				// Pushes the new instance onto the stack as the single return value that result =
				// 1 reports.
				ToLua.PushSealed<global::LorbeTro.Environment>(L, obj);
				result = 1;
			}
			else
			{
				result = LuaDLL.luaL_throw(L, "invalid arguments to ctor method: LorbeTro.Environment.New");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetProperty(IntPtr L)
	{
		int result;
		try
		{
			int count = LuaDLL.lua_gettop(L);
			// Resolves the overload by the types of the arguments at positions 1 and 2. The
			// FIELD_NAME form is tried before the string-key form. If there are not exactly two
			// arguments, or if neither type check passes, the call falls through to the error
			// branch.
			if (count == 2 && TypeChecker.CheckTypes<LorbeTro.Environment.FIELD_NAME, object>(L, 1))
			{
				// The first argument has already passed the FIELD_NAME check, so the cast from the
				// object returned by ToObject is expected to succeed.
				LorbeTro.Environment.FIELD_NAME n = (LorbeTro.Environment.FIELD_NAME)ToLua.ToObject(L, 1);
				// ToVarObject converts the second argument to a managed object based on its Lua
				// type. No check is made here on what kind of value it is.
				object v = ToLua.ToVarObject(L, 2);
				LorbeTro.Environment.SetProperty(n, v);
				// Returns zero because SetProperty pushes nothing back to Lua.
				result = 0;
			}
			else if (count == 2 && TypeChecker.CheckTypes<string, object>(L, 1))
			{
				// This branch passes the name as a plain string, where the branch above passes a
				// typed FIELD_NAME.
				string key = ToLua.ToString(L, 1);
				object v = ToLua.ToVarObject(L, 2);
				LorbeTro.Environment.SetProperty(key, v);
				result = 0;
			}
			else
			{
				result = LuaDLL.luaL_throw(L, "invalid arguments to method: LorbeTro.Environment.SetProperty");
			}
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CleanupGlobalEnv(IntPtr L)
	{
		int result;
		try
		{
			// CheckArgsCount makes the call fail if any argument is passed.
			ToLua.CheckArgsCount(L, 0);
			LorbeTro.Environment.CleanupGlobalEnv();
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetGlobalEnv(IntPtr L)
	{
		int result;
		try
		{
			// Requires exactly two arguments, and CheckString then requires both the key and the
			// value to be strings before SetGlobalEnv runs.
			ToLua.CheckArgsCount(L, 2);
			string key = ToLua.CheckString(L, 1);
			string value = ToLua.CheckString(L, 2);
			LorbeTro.Environment.SetGlobalEnv(key, value);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetGlobalEnv(IntPtr L)
	{
		int result;
		try
		{
			// Takes exactly one string key and returns one string, the value that GetGlobalEnv
			// produces for that key.
			ToLua.CheckArgsCount(L, 1);
			string key = ToLua.CheckString(L, 1);
			string o = LorbeTro.Environment.GetGlobalEnv(key);
			// The string returned by GetGlobalEnv is pushed as is, so Lua receives whatever that
			// method produced for the key.
			LuaDLL.lua_pushstring(L, o);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_EDITOR_MODE(IntPtr L)
	{
		int result;
		try
		{
			// This getter and the five after it push booleans. The value is read on each access,
			// so a change made on the C# side shows up on the next read from Lua.
			LuaDLL.lua_pushboolean(L, global::LorbeTro.Environment.EDITOR_MODE);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_DEBUG_MODE(IntPtr L)
	{
		int result;
		try
		{
			LuaDLL.lua_pushboolean(L, global::LorbeTro.Environment.DEBUG_MODE);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_CRYPT_MODE(IntPtr L)
	{
		int result;
		try
		{
			LuaDLL.lua_pushboolean(L, global::LorbeTro.Environment.CRYPT_MODE);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_UPDATE_MODE(IntPtr L)
	{
		int result;
		try
		{
			LuaDLL.lua_pushboolean(L, global::LorbeTro.Environment.UPDATE_MODE);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_PROPERTIES_MODE(IntPtr L)
	{
		int result;
		try
		{
			LuaDLL.lua_pushboolean(L, global::LorbeTro.Environment.PROPERTIES_MODE);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_LUA_BUNDLE_MODE(IntPtr L)
	{
		int result;
		try
		{
			LuaDLL.lua_pushboolean(L, global::LorbeTro.Environment.LUA_BUNDLE_MODE);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_FRAME_RATE(IntPtr L)
	{
		int result;
		try
		{
			// Cast to long to match the parameter of lua_pushinteger, so Lua receives an integer.
			LuaDLL.lua_pushinteger(L, (long)global::LorbeTro.Environment.FRAME_RATE);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ANIMATION_INTERVAL(IntPtr L)
	{
		int result;
		try
		{
			// Pushed with lua_pushnumber after a cast to double, so Lua sees a floating-point
			// number even if the interval is a whole value.
			LuaDLL.lua_pushnumber(L, (double)global::LorbeTro.Environment.ANIMATION_INTERVAL);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_APPLICATION_NAME(IntPtr L)
	{
		int result;
		try
		{
			// String getters push the current reference on each access and do not cache it.
			LuaDLL.lua_pushstring(L, global::LorbeTro.Environment.APPLICATION_NAME);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_DESIGN_RESOLUTION_WIDTH(IntPtr L)
	{
		int result;
		try
		{
			// The design width and height are pushed as integers in the same way as FRAME_RATE.
			LuaDLL.lua_pushinteger(L, (long)global::LorbeTro.Environment.DESIGN_RESOLUTION_WIDTH);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_DESIGN_RESOLUTION_HEIGHT(IntPtr L)
	{
		int result;
		try
		{
			LuaDLL.lua_pushinteger(L, (long)global::LorbeTro.Environment.DESIGN_RESOLUTION_HEIGHT);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_RESOURCE_AUTHENTICATION_URL(IntPtr L)
	{
		int result;
		try
		{
			// First of the writable variables. Its getter reads the same static field that
			// set_RESOURCE_AUTHENTICATION_URL assigns.
			LuaDLL.lua_pushstring(L, global::LorbeTro.Environment.RESOURCE_AUTHENTICATION_URL);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_LOGIN_SERVER_ADDRESS(IntPtr L)
	{
		int result;
		try
		{
			LuaDLL.lua_pushstring(L, global::LorbeTro.Environment.LOGIN_SERVER_ADDRESS);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_LOGIN_SERVER_PORT(IntPtr L)
	{
		int result;
		try
		{
			// Port and id getters cast to long for lua_pushinteger. Their setters take the value
			// back with an int cast.
			LuaDLL.lua_pushinteger(L, (long)global::LorbeTro.Environment.LOGIN_SERVER_PORT);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_GAME_SERVER_ADDRESS(IntPtr L)
	{
		int result;
		try
		{
			LuaDLL.lua_pushstring(L, global::LorbeTro.Environment.GAME_SERVER_ADDRESS);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_GAME_SERVER_PORT(IntPtr L)
	{
		int result;
		try
		{
			LuaDLL.lua_pushinteger(L, (long)global::LorbeTro.Environment.GAME_SERVER_PORT);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_CHANNEL_ID(IntPtr L)
	{
		int result;
		try
		{
			// CHANNEL_ID is pushed as an integer, unlike CHANNEL_NAME and CHANNEL_GROUP_NAME,
			// which are pushed as strings.
			LuaDLL.lua_pushinteger(L, (long)global::LorbeTro.Environment.CHANNEL_ID);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_CHANNEL_GROUP_NAME(IntPtr L)
	{
		int result;
		try
		{
			LuaDLL.lua_pushstring(L, global::LorbeTro.Environment.CHANNEL_GROUP_NAME);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_CHANNEL_PLATFORM_ID(IntPtr L)
	{
		int result;
		try
		{
			// CHANNEL_PLATFORM_ID is pushed as an integer, like CHANNEL_ID.
			LuaDLL.lua_pushinteger(L, (long)global::LorbeTro.Environment.CHANNEL_PLATFORM_ID);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_CHANNEL_NAME(IntPtr L)
	{
		int result;
		try
		{
			LuaDLL.lua_pushstring(L, global::LorbeTro.Environment.CHANNEL_NAME);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_LOCAL_VERSION(IntPtr L)
	{
		int result;
		try
		{
			// LOCAL_VERSION and APP_VERSION are both pushed as strings, not numbers.
			LuaDLL.lua_pushstring(L, global::LorbeTro.Environment.LOCAL_VERSION);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_APP_VERSION(IntPtr L)
	{
		int result;
		try
		{
			LuaDLL.lua_pushstring(L, global::LorbeTro.Environment.APP_VERSION);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_RESOURCE_AUTHENTICATION_URL(IntPtr L)
	{
		int result;
		try
		{
			// A setter reads the assigned value from stack position 2 and never reads position 1.
			// CheckString makes the assignment fail if the value is not accepted as a string.
			string arg0 = ToLua.CheckString(L, 2);
			global::LorbeTro.Environment.RESOURCE_AUTHENTICATION_URL = arg0;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_LOGIN_SERVER_ADDRESS(IntPtr L)
	{
		int result;
		try
		{
			// Assigns the address directly, with no check on its format.
			string arg0 = ToLua.CheckString(L, 2);
			global::LorbeTro.Environment.LOGIN_SERVER_ADDRESS = arg0;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_LOGIN_SERVER_PORT(IntPtr L)
	{
		int result;
		try
		{
			// luaL_checknumber returns a double, and the int cast truncates toward zero. For
			// example, assigning 8080.9 stores 8080 and assigning -1.5 stores -1. A value that is
			// not a number fails the check before any assignment happens.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			global::LorbeTro.Environment.LOGIN_SERVER_PORT = arg0;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_GAME_SERVER_ADDRESS(IntPtr L)
	{
		int result;
		try
		{
			// Follows the same pattern as set_LOGIN_SERVER_ADDRESS, with the value taken from
			// stack position 2.
			string arg0 = ToLua.CheckString(L, 2);
			global::LorbeTro.Environment.GAME_SERVER_ADDRESS = arg0;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_GAME_SERVER_PORT(IntPtr L)
	{
		int result;
		try
		{
			// Truncated to int in the same way as LOGIN_SERVER_PORT, so 7000.6 becomes 7000.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			global::LorbeTro.Environment.GAME_SERVER_PORT = arg0;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_CHANNEL_ID(IntPtr L)
	{
		int result;
		try
		{
			// The channel id goes through the same double-to-int truncation before it is stored.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			global::LorbeTro.Environment.CHANNEL_ID = arg0;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_CHANNEL_GROUP_NAME(IntPtr L)
	{
		int result;
		try
		{
			// String setters store the checked string as is, with no trimming or validation.
			string arg0 = ToLua.CheckString(L, 2);
			global::LorbeTro.Environment.CHANNEL_GROUP_NAME = arg0;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_CHANNEL_PLATFORM_ID(IntPtr L)
	{
		int result;
		try
		{
			// The same numeric path as the other id and port setters: check that the value is a
			// number, truncate it to int, then assign.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			global::LorbeTro.Environment.CHANNEL_PLATFORM_ID = arg0;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_CHANNEL_NAME(IntPtr L)
	{
		int result;
		try
		{
			// Stores the channel name that get_CHANNEL_NAME pushes back as a string.
			string arg0 = ToLua.CheckString(L, 2);
			global::LorbeTro.Environment.CHANNEL_NAME = arg0;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_LOCAL_VERSION(IntPtr L)
	{
		int result;
		try
		{
			// The version is kept as a string, so a Lua number assigned here goes through
			// CheckString's conversion rules rather than the integer path.
			string arg0 = ToLua.CheckString(L, 2);
			global::LorbeTro.Environment.LOCAL_VERSION = arg0;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_APP_VERSION(IntPtr L)
	{
		int result;
		try
		{
			// Last setter. Like the others, it returns zero because an assignment pushes no values
			// onto the stack.
			string arg0 = ToLua.CheckString(L, 2);
			global::LorbeTro.Environment.APP_VERSION = arg0;
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}
}
