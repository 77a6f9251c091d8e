/// <summary>
/// Exposes Game.FairyLuaDelegateTransitionHook to Lua as a class that inherits the members
/// registered for Game.FairyLuaDelegate. Lua code builds an instance with New from one Lua function
/// and runs it with Call, which takes no further arguments. A callback property reads and writes
/// the wrapped FairyGUI.TransitionHook. Each entry point reads its inputs from the Lua stack and
/// returns how many values it pushed. It also turns any .NET exception into a Lua error.
/// </summary>
public class Game_FairyLuaDelegateTransitionHookWrap
{
	public Game_FairyLuaDelegateTransitionHookWrap()
	{}
public static void Register(LuaInterface.LuaState L) {
		// Every RegFunction and RegVar must sit between BeginClass and EndClass, because only
		// those calls attach members to this class.
		L.BeginClass(typeof(Game.FairyLuaDelegateTransitionHook), typeof(Game.FairyLuaDelegate), null);
		L.RegFunction("Call", new LuaInterface.LuaCSFunction(Call));
		L.RegFunction("New", new LuaInterface.LuaCSFunction(_CreateGame_FairyLuaDelegateTransitionHook));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		L.RegVar("callback", new LuaInterface.LuaCSFunction(get_callback), new LuaInterface.LuaCSFunction(set_callback));
		L.EndClass();
	}

	/// <summary>
	/// Only X.New(fn) is accepted, which leaves exactly one value on the stack. Any other count,
	/// including zero, raises the ctor error below. A non-function argument is rejected by
	/// CheckLuaFunction.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateGame_FairyLuaDelegateTransitionHook(System.IntPtr L) {
		try {
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				LuaInterface.LuaFunction arg0 = LuaInterface.ToLua.CheckLuaFunction(L, 1);
				Game.FairyLuaDelegateTransitionHook obj = new Game.FairyLuaDelegateTransitionHook(arg0);
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Game.FairyLuaDelegateTransitionHook.New");
			}
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Lua calls this as obj:Call(), so the receiver is the only stack value and CheckArgsCount
	/// rejects any other count. It returns 0 because nothing is pushed back.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Call(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Game.FairyLuaDelegateTransitionHook obj = (Game.FairyLuaDelegateTransitionHook)LuaInterface.ToLua.CheckObject<Game.FairyLuaDelegateTransitionHook>(L, 1);
			obj.Call();
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// ToObject does not check the receiver's type. A nil receiver makes the field read throw, and
	/// the catch passes o along with the nil-index message.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_callback(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.FairyLuaDelegateTransitionHook obj = (Game.FairyLuaDelegateTransitionHook)o;
			FairyGUI.TransitionHook ret = obj.callback;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index callback on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_callback(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.FairyLuaDelegateTransitionHook obj = (Game.FairyLuaDelegateTransitionHook)o;
			// CheckDelegate turns the Lua value at index 2 into a TransitionHook and raises a Lua
			// error when that cannot be done.
			FairyGUI.TransitionHook arg0 = (FairyGUI.TransitionHook)LuaInterface.ToLua.CheckDelegate<FairyGUI.TransitionHook>(L, 2);
			obj.callback = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index callback on a nil value");
		}
	}
}
