/// <summary>
/// Exposes Game.FairyLuaDelegateTreeNodeWillExpandDelegate to Lua as a subclass of
/// Game.FairyLuaDelegate. New wraps one Lua function. Call forwards a FairyGUI.TreeNode and a
/// boolean to the wrapper, and the callback property reads or replaces the
/// TreeView.TreeNodeWillExpandDelegate it holds. Each wrapper validates its stack arguments before
/// acting, returns the number of values pushed, and routes any exception into a Lua error.
/// </summary>
public class Game_FairyLuaDelegateTreeNodeWillExpandDelegateWrap
{
	public Game_FairyLuaDelegateTreeNodeWillExpandDelegateWrap()
	{}
public static void Register(LuaInterface.LuaState L) {
		L.BeginClass(typeof(Game.FairyLuaDelegateTreeNodeWillExpandDelegate), typeof(Game.FairyLuaDelegate), null);
		L.RegFunction("Call", new LuaInterface.LuaCSFunction(Call));
		L.RegFunction("New", new LuaInterface.LuaCSFunction(_CreateGame_FairyLuaDelegateTreeNodeWillExpandDelegate));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		L.RegVar("callback", new LuaInterface.LuaCSFunction(get_callback), new LuaInterface.LuaCSFunction(set_callback));
		L.EndClass();
	}

	/// <summary>
	/// Accepts only New(fn). Any other argument count makes luaL_throw raise the ctor error, and
	/// its return value is passed straight back as the function's result.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateGame_FairyLuaDelegateTreeNodeWillExpandDelegate(System.IntPtr L) {
		try {
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				LuaInterface.LuaFunction arg0 = LuaInterface.ToLua.CheckLuaFunction(L, 1);
				Game.FairyLuaDelegateTreeNodeWillExpandDelegate obj = new Game.FairyLuaDelegateTreeNodeWillExpandDelegate(arg0);
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Game.FairyLuaDelegateTreeNodeWillExpandDelegate.New");
			}
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// obj:Call(node, true) leaves three stack values: receiver, node, then flag. CheckArgsCount(L,
	/// 3) rejects calls that omit the flag or add extras.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Call(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			Game.FairyLuaDelegateTreeNodeWillExpandDelegate obj = (Game.FairyLuaDelegateTreeNodeWillExpandDelegate)LuaInterface.ToLua.CheckObject<Game.FairyLuaDelegateTreeNodeWillExpandDelegate>(L, 1);
			FairyGUI.TreeNode arg0 = (FairyGUI.TreeNode)LuaInterface.ToLua.CheckObject<FairyGUI.TreeNode>(L, 2);
			// luaL_checkboolean requires a boolean at index 3 and raises a Lua error otherwise,
			// before obj.Call runs.
			bool arg1 = LuaInterface.LuaDLL.luaL_checkboolean(L, 3);
			obj.Call(arg0, arg1);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// A nil or wrongly typed receiver throws on the cast or the field read, and the catch reports
	/// it with the nil-index message.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_callback(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.FairyLuaDelegateTreeNodeWillExpandDelegate obj = (Game.FairyLuaDelegateTreeNodeWillExpandDelegate)o;
			FairyGUI.TreeView.TreeNodeWillExpandDelegate ret = obj.callback;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index callback on a nil value");
		}
	}

	/// <summary>
	/// Converts the value at index 2 to a TreeNodeWillExpandDelegate first, so a failed conversion
	/// leaves the existing callback unchanged. It returns 0 because nothing is pushed.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_callback(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.FairyLuaDelegateTreeNodeWillExpandDelegate obj = (Game.FairyLuaDelegateTreeNodeWillExpandDelegate)o;
			FairyGUI.TreeView.TreeNodeWillExpandDelegate arg0 = (FairyGUI.TreeView.TreeNodeWillExpandDelegate)LuaInterface.ToLua.CheckDelegate<FairyGUI.TreeView.TreeNodeWillExpandDelegate>(L, 2);
			obj.callback = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index callback on a nil value");
		}
	}
}
