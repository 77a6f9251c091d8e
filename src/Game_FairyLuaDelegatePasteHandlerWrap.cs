/*
 * Exposes Game.FairyLuaDelegatePasteHandler to Lua as a subclass of Game.FairyLuaDelegate.
 * Register binds New, Call, __tostring and the callback accessors to the static functions below.
 * Call forwards an InputTextField and returns nothing, which distinguishes it from the copy
 * variant that also passes a string. Each function returns its pushed-value count and turns
 * exceptions into Lua errors.
 */
using System;
using LuaInterface;

public class Game_FairyLuaDelegatePasteHandlerWrap
{
	private static LuaCSFunction _m0;
	private static LuaCSFunction _m1;
	private static LuaCSFunction _m2;
	private static LuaCSFunction _m3;
	private static LuaCSFunction _m4;

	public Game_FairyLuaDelegatePasteHandlerWrap()
	{
	}

	/// <summary>
	/// Members are registered on the PasteHandler class table between BeginClass and EndClass.
	/// </summary>
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(Game.FairyLuaDelegatePasteHandler), typeof(Game.FairyLuaDelegate));
		L.RegFunction("Call", Call);
		L.RegFunction("New", _CreateGame_FairyLuaDelegatePasteHandler);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		L.RegVar("callback", get_callback, set_callback);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateGame_FairyLuaDelegatePasteHandler(System.IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Only one argument is valid for New; any other count raises the invalid-arguments
			// error.
			if (count == 1)
			{
				// The argument is validated as a Lua function and handed to the PasteHandler
				// constructor.
				LuaInterface.LuaFunction arg0 = ToLua.CheckLuaFunction(L, 1);
				Game.FairyLuaDelegatePasteHandler obj = new Game.FairyLuaDelegatePasteHandler(arg0);
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Game.FairyLuaDelegatePasteHandler.New");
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
			// Two slots are expected: the handler as self and the InputTextField.
			ToLua.CheckArgsCount(L, 2);
			Game.FairyLuaDelegatePasteHandler obj = (Game.FairyLuaDelegatePasteHandler)ToLua.CheckObject<Game.FairyLuaDelegatePasteHandler>(L, 1);
			FairyGUI.InputTextField arg0 = (FairyGUI.InputTextField)ToLua.CheckObject<FairyGUI.InputTextField>(L, 2);
			obj.Call(arg0);
			// Returning 0 leaves no values for the Lua caller.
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
		// Kept outside the try so that the catch can pass a possibly-null self to
		// toluaL_exception.
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.FairyLuaDelegatePasteHandler obj = (Game.FairyLuaDelegatePasteHandler)o;
			// Reads the current PasteHandler delegate and pushes it to Lua.
			FairyGUI.InputTextField.PasteHandler ret = obj.callback;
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
			Game.FairyLuaDelegatePasteHandler obj = (Game.FairyLuaDelegatePasteHandler)o;
			// The value must pass the InputTextField.PasteHandler delegate check, otherwise the
			// assignment is skipped and the catch reports the error.
			FairyGUI.InputTextField.PasteHandler arg0 = (FairyGUI.InputTextField.PasteHandler)ToLua.CheckDelegate<FairyGUI.InputTextField.PasteHandler>(L, 2);
			obj.callback = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index callback on a nil value");
		}
	}
}
