/*
 * Exposes Game.FairyLuaDelegateEventCallback1 to Lua as a subclass of Game.FairyLuaDelegate.
 * Register maps New, Call, __tostring and the callback field onto the static functions below. Each
 * function reads its arguments from the Lua stack, pushes any result, and reports the number of
 * pushed values to Lua. Exceptions are converted into Lua errors by toluaL_exception.
 */
using System;
using LuaInterface;

public class Game_FairyLuaDelegateEventCallback1Wrap
{
	private static LuaCSFunction _m0;
	private static LuaCSFunction _m1;
	private static LuaCSFunction _m2;
	private static LuaCSFunction _m3;
	private static LuaCSFunction _m4;

	public Game_FairyLuaDelegateEventCallback1Wrap()
	{
	}

	/// <summary>
	/// Registrations are valid only inside the BeginClass/EndClass pair; naming FairyLuaDelegate as
	/// the base class lets Lua find members inherited from it.
	/// </summary>
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(Game.FairyLuaDelegateEventCallback1), typeof(Game.FairyLuaDelegate));
		L.RegFunction("Call", Call);
		L.RegFunction("New", _CreateGame_FairyLuaDelegateEventCallback1);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		L.RegVar("callback", get_callback, set_callback);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateGame_FairyLuaDelegateEventCallback1(System.IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Any argument count other than one skips construction and raises the "invalid
			// arguments" error.
			if (count == 1)
			{
				// The one argument must be a Lua function, which the new EventCallback1 wrapper
				// holds.
				LuaInterface.LuaFunction arg0 = ToLua.CheckLuaFunction(L, 1);
				Game.FairyLuaDelegateEventCallback1 obj = new Game.FairyLuaDelegateEventCallback1(arg0);
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Game.FairyLuaDelegateEventCallback1.New");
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
			// Two slots are required: the wrapper as self and the EventContext to forward.
			ToLua.CheckArgsCount(L, 2);
			Game.FairyLuaDelegateEventCallback1 obj = (Game.FairyLuaDelegateEventCallback1)ToLua.CheckObject<Game.FairyLuaDelegateEventCallback1>(L, 1);
			// CheckObject rejects a value that is not an EventContext, so Call never runs with the
			// wrong argument type.
			FairyGUI.EventContext arg0 = (FairyGUI.EventContext)ToLua.CheckObject<FairyGUI.EventContext>(L, 2);
			obj.Call(arg0);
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
		// Declared before the try so the catch still has the possibly-null self when it builds the
		// nil-index error message.
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.FairyLuaDelegateEventCallback1 obj = (Game.FairyLuaDelegateEventCallback1)o;
			// The stored EventCallback1 delegate is pushed back to Lua unchanged.
			FairyGUI.EventCallback1 ret = obj.callback;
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
			Game.FairyLuaDelegateEventCallback1 obj = (Game.FairyLuaDelegateEventCallback1)o;
			// The assigned value is validated as an EventCallback1 delegate; a value that fails
			// the check throws, and the catch reports it as a Lua error.
			FairyGUI.EventCallback1 arg0 = (FairyGUI.EventCallback1)ToLua.CheckDelegate<FairyGUI.EventCallback1>(L, 2);
			obj.callback = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index callback on a nil value");
		}
	}
}
