/*
 * Exposes Game.FairyLuaDelegateCopyHandler to Lua as a subclass of Game.FairyLuaDelegate. Register
 * binds the New constructor, the Call method, string conversion and a readable and writable
 * callback field to the static functions below. Each of those functions reads its arguments from
 * the Lua stack L and returns how many values it pushed back. Any exception they raise is turned
 * into a Lua error rather than escaping into native code.
 */
using System;
using LuaInterface;

public class Game_FairyLuaDelegateCopyHandlerWrap
{
	private static LuaCSFunction _m0;
	private static LuaCSFunction _m1;
	private static LuaCSFunction _m2;
	private static LuaCSFunction _m3;
	private static LuaCSFunction _m4;

	public Game_FairyLuaDelegateCopyHandlerWrap()
	{
	}

	/// <summary>
	/// The RegFunction and RegVar calls must sit between BeginClass and EndClass so that they
	/// attach to this class's Lua table; "New" is the name Lua scripts use to construct an instance
	/// from a function.
	/// </summary>
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(Game.FairyLuaDelegateCopyHandler), typeof(Game.FairyLuaDelegate));
		L.RegFunction("Call", Call);
		L.RegFunction("New", _CreateGame_FairyLuaDelegateCopyHandler);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		L.RegVar("callback", get_callback, set_callback);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateGame_FairyLuaDelegateCopyHandler(System.IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Exactly one argument is accepted, so both New() and New(f, x) go to the error
			// branch.
			if (count == 1)
			{
				// Argument 1 must be a Lua function; it becomes the function the new handler
				// wraps.
				LuaInterface.LuaFunction arg0 = ToLua.CheckLuaFunction(L, 1);
				Game.FairyLuaDelegateCopyHandler obj = new Game.FairyLuaDelegateCopyHandler(arg0);
				ToLua.PushObject(L, obj);
				// Returning 1 tells Lua that the single value just pushed, the new handler, is the
				// result.
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Game.FairyLuaDelegateCopyHandler.New");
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
			// Three stack slots are expected: the handler as self (as in obj:Call(field, text)),
			// the InputTextField and the string.
			ToLua.CheckArgsCount(L, 3);
			Game.FairyLuaDelegateCopyHandler obj = (Game.FairyLuaDelegateCopyHandler)ToLua.CheckObject<Game.FairyLuaDelegateCopyHandler>(L, 1);
			FairyGUI.InputTextField arg0 = (FairyGUI.InputTextField)ToLua.CheckObject<FairyGUI.InputTextField>(L, 2);
			System.String arg1 = ToLua.CheckString(L, 3);
			obj.Call(arg0, arg1);
			// Returning 0 means the Lua caller receives no values.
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
		// o is declared outside the try so the catch can pass whatever was read, possibly null, to
		// toluaL_exception along with the nil-index message.
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			// A wrong-typed self fails this cast, and a nil self makes the field read throw; both
			// end in the catch.
			Game.FairyLuaDelegateCopyHandler obj = (Game.FairyLuaDelegateCopyHandler)o;
			FairyGUI.InputTextField.CopyHandler ret = obj.callback;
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
			Game.FairyLuaDelegateCopyHandler obj = (Game.FairyLuaDelegateCopyHandler)o;
			// Unlike the getter, the new value is checked against the CopyHandler delegate type
			// before it replaces the stored callback.
			FairyGUI.InputTextField.CopyHandler arg0 = (FairyGUI.InputTextField.CopyHandler)ToLua.CheckDelegate<FairyGUI.InputTextField.CopyHandler>(L, 2);
			obj.callback = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index callback on a nil value");
		}
	}
}
