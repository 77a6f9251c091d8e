/*
 * Exposes Game.FairyLuaDelegateListItemProvider to Lua as a subclass of Game.FairyLuaDelegate.
 * Unlike the other delegate wrappers, its Call returns a value: it takes an integer index and
 * hands back a string. Register binds New, Call, __tostring and the callback accessors to the
 * static functions below, each of which reports its pushed-value count to Lua. Exceptions in any
 * of them become Lua errors.
 */
using System;
using LuaInterface;

public class Game_FairyLuaDelegateListItemProviderWrap
{
	private static LuaCSFunction _m0;
	private static LuaCSFunction _m1;
	private static LuaCSFunction _m2;
	private static LuaCSFunction _m3;
	private static LuaCSFunction _m4;

	public Game_FairyLuaDelegateListItemProviderWrap()
	{
	}

	/// <summary>
	/// All members registered before EndClass belong to the ListItemProvider class table.
	/// </summary>
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(Game.FairyLuaDelegateListItemProvider), typeof(Game.FairyLuaDelegate));
		L.RegFunction("Call", Call);
		L.RegFunction("New", _CreateGame_FairyLuaDelegateListItemProvider);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		L.RegVar("callback", get_callback, set_callback);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateGame_FairyLuaDelegateListItemProvider(System.IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Exactly one argument, the Lua function, is required to build the wrapper.
			if (count == 1)
			{
				LuaInterface.LuaFunction arg0 = ToLua.CheckLuaFunction(L, 1);
				Game.FairyLuaDelegateListItemProvider obj = new Game.FairyLuaDelegateListItemProvider(arg0);
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Game.FairyLuaDelegateListItemProvider.New");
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
			// Needs two slots: the wrapper as self and a numeric index.
			ToLua.CheckArgsCount(L, 2);
			Game.FairyLuaDelegateListItemProvider obj = (Game.FairyLuaDelegateListItemProvider)ToLua.CheckObject<Game.FairyLuaDelegateListItemProvider>(L, 1);
			// luaL_checknumber yields a double, and the cast truncates toward zero, so 2.7 becomes
			// 2 and -1.5 becomes -1.
			System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			string o = obj.Call(arg0);
			// The string result is pushed and counted as one return value, so Lua receives what
			// the provider produced for that index.
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_callback(System.IntPtr L)
	{
		// Declared before the try so that the catch can report a nil self together with the index
		// message.
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.FairyLuaDelegateListItemProvider obj = (Game.FairyLuaDelegateListItemProvider)o;
			// Pushes the stored ListItemProvider delegate back to Lua.
			FairyGUI.ListItemProvider ret = obj.callback;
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
			Game.FairyLuaDelegateListItemProvider obj = (Game.FairyLuaDelegateListItemProvider)o;
			// The incoming value must pass the ListItemProvider delegate check before it replaces
			// the stored callback.
			FairyGUI.ListItemProvider arg0 = (FairyGUI.ListItemProvider)ToLua.CheckDelegate<FairyGUI.ListItemProvider>(L, 2);
			obj.callback = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index callback on a nil value");
		}
	}
}
