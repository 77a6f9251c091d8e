/// <summary>
/// Exposes Game.FairyLuaDelegatePlayCompleteCallBack to Lua under the Game.FairyLuaDelegate base,
/// with a one-argument New, a no-argument Call, a tostring hook and a callback property typed as
/// FairyGUI.PlayCompleteCallback. Lua code creates the wrapper from a function and then either
/// invokes it through Call or hands its callback to C# code that expects a PlayCompleteCallback.
/// Every entry point returns the number of values left on the Lua stack. Exceptions become Lua
/// errors.
/// </summary>
public class Game_FairyLuaDelegateTransitionPlayCompleteCallBackWrap
{
	public Game_FairyLuaDelegateTransitionPlayCompleteCallBackWrap()
	{}
public static void Register(LuaInterface.LuaState L) {
		// Passing FairyLuaDelegate as the base lets Lua reach members registered for that type
		// through this class as well.
		L.BeginClass(typeof(Game.FairyLuaDelegateTransitionPlayCompleteCallBack), typeof(Game.FairyLuaDelegate), null);
		L.RegFunction("Call", new LuaInterface.LuaCSFunction(Call));
		L.RegFunction("New", new LuaInterface.LuaCSFunction(_CreateGame_FairyLuaDelegateTransitionPlayCompleteCallBack));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		L.RegVar("callback", new LuaInterface.LuaCSFunction(get_callback), new LuaInterface.LuaCSFunction(set_callback));
		L.EndClass();
	}

	/// <summary>
	/// Builds the wrapper only when exactly one stack value is present. For example, New(f, g)
	/// gives a count of 2 and takes the throw branch.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateGame_FairyLuaDelegateTransitionPlayCompleteCallBack(System.IntPtr L) {
		try {
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				LuaInterface.LuaFunction arg0 = LuaInterface.ToLua.CheckLuaFunction(L, 1);
				Game.FairyLuaDelegateTransitionPlayCompleteCallBack obj = new Game.FairyLuaDelegateTransitionPlayCompleteCallBack(arg0);
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Game.FairyLuaDelegateTransitionPlayCompleteCallBack.New");
			}
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// The count of 1 is the receiver alone, so obj:Call() with no extra arguments is the only
	/// accepted form.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Call(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Game.FairyLuaDelegateTransitionPlayCompleteCallBack obj = (Game.FairyLuaDelegateTransitionPlayCompleteCallBack)LuaInterface.ToLua.CheckObject<Game.FairyLuaDelegateTransitionPlayCompleteCallBack>(L, 1);
			obj.Call();
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Pushes the current PlayCompleteCallback so Lua can read it or pass it on. The method returns
	/// 1 for that single value.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_callback(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.FairyLuaDelegateTransitionPlayCompleteCallBack obj = (Game.FairyLuaDelegateTransitionPlayCompleteCallBack)o;
			FairyGUI.PlayCompleteCallback ret = obj.callback;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index callback on a nil value");
		}
	}

	/// <summary>
	/// The receiver is at stack index 1 and the new delegate at index 2, matching Lua's
	/// obj.callback = value. A failed cast or delegate check ends in the catch, which reports it as
	/// a Lua error.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_callback(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.FairyLuaDelegateTransitionPlayCompleteCallBack obj = (Game.FairyLuaDelegateTransitionPlayCompleteCallBack)o;
			FairyGUI.PlayCompleteCallback arg0 = (FairyGUI.PlayCompleteCallback)LuaInterface.ToLua.CheckDelegate<FairyGUI.PlayCompleteCallback>(L, 2);
			obj.callback = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index callback on a nil value");
		}
	}
}
