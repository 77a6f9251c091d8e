/// <summary>
/// Wraps Game.FairyLuaDelegateTreeNodeRenderDelegate for Lua under the Game.FairyLuaDelegate base.
/// New wraps one Lua function, and Call passes a single FairyGUI.TreeNode to the wrapper without
/// returning anything. The callback property exposes the TreeView.TreeNodeRenderDelegate so it can
/// be read or replaced from Lua. All entry points read from the Lua stack, report the count they
/// pushed, and convert exceptions to Lua errors.
/// </summary>
public class Game_FairyLuaDelegateTreeNodeRenderDelegateWrap
{
	public Game_FairyLuaDelegateTreeNodeRenderDelegateWrap()
	{}
public static void Register(LuaInterface.LuaState L) {
		L.BeginClass(typeof(Game.FairyLuaDelegateTreeNodeRenderDelegate), typeof(Game.FairyLuaDelegate), null);
		L.RegFunction("Call", new LuaInterface.LuaCSFunction(Call));
		L.RegFunction("New", new LuaInterface.LuaCSFunction(_CreateGame_FairyLuaDelegateTreeNodeRenderDelegate));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		L.RegVar("callback", new LuaInterface.LuaCSFunction(get_callback), new LuaInterface.LuaCSFunction(set_callback));
		L.EndClass();
	}

	/// <summary>
	/// Exactly one stack value is required. When the count matches, CheckLuaFunction still rejects
	/// a non-function such as a number.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateGame_FairyLuaDelegateTreeNodeRenderDelegate(System.IntPtr L) {
		try {
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				LuaInterface.LuaFunction arg0 = LuaInterface.ToLua.CheckLuaFunction(L, 1);
				Game.FairyLuaDelegateTreeNodeRenderDelegate obj = new Game.FairyLuaDelegateTreeNodeRenderDelegate(arg0);
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Game.FairyLuaDelegateTreeNodeRenderDelegate.New");
			}
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Two stack values are required: obj:Call(node) supplies the receiver and the node. The node
	/// must be a FairyGUI.TreeNode, or CheckObject raises a Lua error.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Call(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			Game.FairyLuaDelegateTreeNodeRenderDelegate obj = (Game.FairyLuaDelegateTreeNodeRenderDelegate)LuaInterface.ToLua.CheckObject<Game.FairyLuaDelegateTreeNodeRenderDelegate>(L, 1);
			FairyGUI.TreeNode arg0 = (FairyGUI.TreeNode)LuaInterface.ToLua.CheckObject<FairyGUI.TreeNode>(L, 2);
			// The wrapper's Call returns nothing here, so the method returns 0 and Lua sees no
			// result.
			obj.Call(arg0);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Returns 1 because exactly one value, the current TreeNodeRenderDelegate, is pushed for Lua
	/// to read.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_callback(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.FairyLuaDelegateTreeNodeRenderDelegate obj = (Game.FairyLuaDelegateTreeNodeRenderDelegate)o;
			FairyGUI.TreeView.TreeNodeRenderDelegate ret = obj.callback;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index callback on a nil value");
		}
	}

	/// <summary>
	/// obj.callback = fn in Lua arrives with the receiver at index 1 and the value at index 2. The
	/// field is assigned only after both have been converted.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_callback(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.FairyLuaDelegateTreeNodeRenderDelegate obj = (Game.FairyLuaDelegateTreeNodeRenderDelegate)o;
			FairyGUI.TreeView.TreeNodeRenderDelegate arg0 = (FairyGUI.TreeView.TreeNodeRenderDelegate)LuaInterface.ToLua.CheckDelegate<FairyGUI.TreeView.TreeNodeRenderDelegate>(L, 2);
			obj.callback = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index callback on a nil value");
		}
	}
}
