/*
 * Exposes Game.FairyLuaDelegateListItemRenderer to Lua as a subclass of Game.FairyLuaDelegate.
 * Register binds a constructor, a Call that forwards an integer index together with a GObject,
 * string conversion, and get/set access to the callback. Each bound function reads its inputs from
 * the Lua stack L and returns how many results it pushed. Any exception is converted into a Lua
 * error by toluaL_exception.
 */
using System;
using LuaInterface;

public class Game_FairyLuaDelegateListItemRendererWrap
{
	private static LuaCSFunction _m0;
	private static LuaCSFunction _m1;
	private static LuaCSFunction _m2;
	private static LuaCSFunction _m3;
	private static LuaCSFunction _m4;

	public Game_FairyLuaDelegateListItemRendererWrap()
	{
	}

	/// <summary>
	/// These registrations attach to the ListItemRenderer table opened by BeginClass, with
	/// FairyLuaDelegate named as the base class.
	/// </summary>
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(Game.FairyLuaDelegateListItemRenderer), typeof(Game.FairyLuaDelegate));
		L.RegFunction("Call", Call);
		L.RegFunction("New", _CreateGame_FairyLuaDelegateListItemRenderer);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		L.RegVar("callback", get_callback, set_callback);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateGame_FairyLuaDelegateListItemRenderer(System.IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// A single Lua function argument is the only accepted form of New; anything else
			// raises the ctor error.
			if (count == 1)
			{
				LuaInterface.LuaFunction arg0 = ToLua.CheckLuaFunction(L, 1);
				Game.FairyLuaDelegateListItemRenderer obj = new Game.FairyLuaDelegateListItemRenderer(arg0);
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Game.FairyLuaDelegateListItemRenderer.New");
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
			// Three slots are required, in this order: self, then the index number, then the
			// GObject.
			ToLua.CheckArgsCount(L, 3);
			Game.FairyLuaDelegateListItemRenderer obj = (Game.FairyLuaDelegateListItemRenderer)ToLua.CheckObject<Game.FairyLuaDelegateListItemRenderer>(L, 1);
			// The double from luaL_checknumber is truncated to int, so an index of 3.9 is passed
			// on as 3.
			System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			// A non-GObject third argument is rejected by CheckObject before Call runs.
			FairyGUI.GObject arg1 = (FairyGUI.GObject)ToLua.CheckObject<FairyGUI.GObject>(L, 3);
			obj.Call(arg0, arg1);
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
		// Declared outside the try so the catch has the possibly-null self for its nil-index
		// message.
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.FairyLuaDelegateListItemRenderer obj = (Game.FairyLuaDelegateListItemRenderer)o;
			// The current ListItemRenderer delegate is returned to Lua as one value.
			FairyGUI.ListItemRenderer ret = obj.callback;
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
			Game.FairyLuaDelegateListItemRenderer obj = (Game.FairyLuaDelegateListItemRenderer)o;
			// Only a value that passes the ListItemRenderer delegate check is assigned; a failed
			// check throws and is reported through the catch.
			FairyGUI.ListItemRenderer arg0 = (FairyGUI.ListItemRenderer)ToLua.CheckDelegate<FairyGUI.ListItemRenderer>(L, 2);
			obj.callback = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index callback on a nil value");
		}
	}
}
