/*
 * Exposes Game.FairyLuaDelegateGTweenCallback1 to Lua as a subclass of Game.FairyLuaDelegate.
 * Register binds a constructor taking one Lua function, a Call that forwards a GTweener, string
 * conversion, and get/set access to the callback delegate. Each bound function works on the Lua
 * stack L and returns the number of results it pushed. Errors in any of them are caught and
 * rethrown into Lua.
 */
using System;
using LuaInterface;

public class Game_FairyLuaDelegateGTweenCallback1Wrap
{
	private static LuaCSFunction _m0;
	private static LuaCSFunction _m1;
	private static LuaCSFunction _m2;
	private static LuaCSFunction _m3;
	private static LuaCSFunction _m4;

	public Game_FairyLuaDelegateGTweenCallback1Wrap()
	{
	}

	/// <summary>
	/// New, Call, __tostring and the callback accessors are registered in the class table opened by
	/// BeginClass and sealed by EndClass.
	/// </summary>
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(Game.FairyLuaDelegateGTweenCallback1), typeof(Game.FairyLuaDelegate));
		L.RegFunction("Call", Call);
		L.RegFunction("New", _CreateGame_FairyLuaDelegateGTweenCallback1);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		L.RegVar("callback", get_callback, set_callback);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateGame_FairyLuaDelegateGTweenCallback1(System.IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Only a single argument is valid; for example, calling New with no function falls
			// through to luaL_throw.
			if (count == 1)
			{
				// The argument is checked to be a Lua function before it is passed to the
				// constructor.
				LuaInterface.LuaFunction arg0 = ToLua.CheckLuaFunction(L, 1);
				Game.FairyLuaDelegateGTweenCallback1 obj = new Game.FairyLuaDelegateGTweenCallback1(arg0);
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Game.FairyLuaDelegateGTweenCallback1.New");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Call(System.IntPtr L)
	{
		try
		{
			// Requires self plus one GTweener, two slots in all.
			ToLua.CheckArgsCount(L, 2);
			Game.FairyLuaDelegateGTweenCallback1 obj = (Game.FairyLuaDelegateGTweenCallback1)ToLua.CheckObject<Game.FairyLuaDelegateGTweenCallback1>(L, 1);
			FairyGUI.GTweener arg0 = (FairyGUI.GTweener)ToLua.CheckObject<FairyGUI.GTweener>(L, 2);
			obj.Call(arg0);
			// No value is pushed, so the Lua call yields nothing.
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_callback(System.IntPtr L)
	{
		// Kept outside the try block so toluaL_exception can receive the self value, which may be
		// null, for its nil-index message.
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.FairyLuaDelegateGTweenCallback1 obj = (Game.FairyLuaDelegateGTweenCallback1)o;
			// The current GTweenCallback1 delegate is read from the wrapper and pushed to Lua.
			FairyGUI.GTweenCallback1 ret = obj.callback;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index callback on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_callback(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.FairyLuaDelegateGTweenCallback1 obj = (Game.FairyLuaDelegateGTweenCallback1)o;
			// The new value must pass the GTweenCallback1 delegate check before the assignment
			// happens.
			FairyGUI.GTweenCallback1 arg0 = (FairyGUI.GTweenCallback1)ToLua.CheckDelegate<FairyGUI.GTweenCallback1>(L, 2);
			obj.callback = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index callback on a nil value");
		}
	}
}
