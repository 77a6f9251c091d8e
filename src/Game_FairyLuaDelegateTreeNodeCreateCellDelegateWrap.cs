/// <summary>
/// Lets Lua build a Game.FairyLuaDelegateTreeNodeCreateCellDelegate from a Lua function and call it
/// with a FairyGUI.TreeNode to get a GComponent back. Register places the class under
/// Game.FairyLuaDelegate and adds New, Call, tostring and a callback property of type
/// TreeView.TreeNodeCreateCellDelegate. New takes one function; Call takes the receiver plus one
/// node. Each wrapper returns the number of values it pushes. Any .NET exception is turned into a
/// Lua error by toluaL_exception.
/// </summary>
public class Game_FairyLuaDelegateTreeNodeCreateCellDelegateWrap
{
	public Game_FairyLuaDelegateTreeNodeCreateCellDelegateWrap()
	{}
public static void Register(LuaInterface.LuaState L) {
		L.BeginClass(typeof(Game.FairyLuaDelegateTreeNodeCreateCellDelegate), typeof(Game.FairyLuaDelegate), null);
		L.RegFunction("Call", new LuaInterface.LuaCSFunction(Call));
		L.RegFunction("New", new LuaInterface.LuaCSFunction(_CreateGame_FairyLuaDelegateTreeNodeCreateCellDelegate));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		L.RegVar("callback", new LuaInterface.LuaCSFunction(get_callback), new LuaInterface.LuaCSFunction(set_callback));
		L.EndClass();
	}

	/// <summary>
	/// The count check means New(fn) is the only accepted form; New() or New(fn, x) raise the ctor
	/// error.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateGame_FairyLuaDelegateTreeNodeCreateCellDelegate(System.IntPtr L) {
		try {
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				LuaInterface.LuaFunction arg0 = LuaInterface.ToLua.CheckLuaFunction(L, 1);
				Game.FairyLuaDelegateTreeNodeCreateCellDelegate obj = new Game.FairyLuaDelegateTreeNodeCreateCellDelegate(arg0);
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Game.FairyLuaDelegateTreeNodeCreateCellDelegate.New");
			}
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// obj:Call(node) puts two values on the stack: the receiver at 1 and the node at 2.
	/// CheckObject rejects either one if it has the wrong type.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Call(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			Game.FairyLuaDelegateTreeNodeCreateCellDelegate obj = (Game.FairyLuaDelegateTreeNodeCreateCellDelegate)LuaInterface.ToLua.CheckObject<Game.FairyLuaDelegateTreeNodeCreateCellDelegate>(L, 1);
			FairyGUI.TreeNode arg0 = (FairyGUI.TreeNode)LuaInterface.ToLua.CheckObject<FairyGUI.TreeNode>(L, 2);
			// Unlike the other Call wrappers here, this one produces a result. The GComponent is
			// pushed back to Lua and the method returns 1, so the Lua caller receives it as the
			// call's value.
			FairyGUI.GComponent o = obj.Call(arg0);
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_callback(System.IntPtr L)
	{
		object o = null;

		try
		{
			// ToObject applies no type check here, so a wrong receiver fails in the cast and a nil
			// one fails in the field read. Both end in the catch with the nil-index message.
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.FairyLuaDelegateTreeNodeCreateCellDelegate obj = (Game.FairyLuaDelegateTreeNodeCreateCellDelegate)o;
			FairyGUI.TreeView.TreeNodeCreateCellDelegate ret = obj.callback;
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
			Game.FairyLuaDelegateTreeNodeCreateCellDelegate obj = (Game.FairyLuaDelegateTreeNodeCreateCellDelegate)o;
			// The value at index 2 must convert to a TreeNodeCreateCellDelegate, otherwise
			// CheckDelegate raises a Lua error before the field changes.
			FairyGUI.TreeView.TreeNodeCreateCellDelegate arg0 = (FairyGUI.TreeView.TreeNodeCreateCellDelegate)LuaInterface.ToLua.CheckDelegate<FairyGUI.TreeView.TreeNodeCreateCellDelegate>(L, 2);
			obj.callback = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index callback on a nil value");
		}
	}
}
