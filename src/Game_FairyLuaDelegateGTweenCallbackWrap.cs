/*
 * Exposes Game.FairyLuaDelegateGTweenCallback to Lua as a subclass of Game.FairyLuaDelegate. This
 * is the variant whose Call takes no payload, only the wrapper itself. Register binds New, Call,
 * __tostring and the callback accessor pair to the static functions below. Each function reads
 * from the Lua stack L and returns the number of values it pushed, converting exceptions into Lua
 * errors.
 */
using System;
using LuaInterface;

public class Game_FairyLuaDelegateGTweenCallbackWrap
{
	private static LuaCSFunction _m0;
	private static LuaCSFunction _m1;
	private static LuaCSFunction _m2;
	private static LuaCSFunction _m3;
	private static LuaCSFunction _m4;

	public Game_FairyLuaDelegateGTweenCallbackWrap()
	{
	}

	/// <summary>
	/// BeginClass and EndClass bracket the registrations, so every name here lands on the
	/// GTweenCallback wrapper's table.
	/// </summary>
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(Game.FairyLuaDelegateGTweenCallback), typeof(Game.FairyLuaDelegate));
		L.RegFunction("Call", Call);
		L.RegFunction("New", _CreateGame_FairyLuaDelegateGTweenCallback);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		L.RegVar("callback", get_callback, set_callback);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateGame_FairyLuaDelegateGTweenCallback(System.IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Construction needs exactly one argument; other counts go to the error branch.
			if (count == 1)
			{
				// That argument has to be a Lua function, which becomes the callback target.
				LuaInterface.LuaFunction arg0 = ToLua.CheckLuaFunction(L, 1);
				Game.FairyLuaDelegateGTweenCallback obj = new Game.FairyLuaDelegateGTweenCallback(arg0);
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Game.FairyLuaDelegateGTweenCallback.New");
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
			// Only self is expected, so a count of 1 is required; passing any extra argument makes
			// the check fail.
			ToLua.CheckArgsCount(L, 1);
			Game.FairyLuaDelegateGTweenCallback obj = (Game.FairyLuaDelegateGTweenCallback)ToLua.CheckObject<Game.FairyLuaDelegateGTweenCallback>(L, 1);
			// Forwards with no arguments and pushes nothing back.
			obj.Call();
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
		// Holds the self value for the catch block, which reports a nil self with the index
		// message.
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.FairyLuaDelegateGTweenCallback obj = (Game.FairyLuaDelegateGTweenCallback)o;
			// Returns the wrapper's current GTweenCallback delegate to Lua.
			FairyGUI.GTweenCallback ret = obj.callback;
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
			Game.FairyLuaDelegateGTweenCallback obj = (Game.FairyLuaDelegateGTweenCallback)o;
			// Assignment requires a value that passes the GTweenCallback delegate check; anything
			// else throws and is reported through the catch.
			FairyGUI.GTweenCallback arg0 = (FairyGUI.GTweenCallback)ToLua.CheckDelegate<FairyGUI.GTweenCallback>(L, 2);
			obj.callback = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index callback on a nil value");
		}
	}
}
