/// <summary>
/// Exposes FairyGUI.RotationGesture to Lua through ToLua, registering it as a subclass of
/// EventDispatcher. Register sets up a constructor that needs a host GObject, plus Dispose and
/// Enable methods and the gesture's properties. Each callback reads its target from stack slot 1
/// and any value from slot 2, calls the C# member, and returns how many values it pushed.
/// Exceptions are caught and turned into Lua errors through LuaDLL.toluaL_exception.
/// </summary>
public class FairyGUI_RotationGestureWrap
{
	public FairyGUI_RotationGestureWrap()
	{
	}

	public static void Register(LuaInterface.LuaState L)
	{
		// The base type EventDispatcher links this class to that registration; calls must stay
		// between BeginClass and EndClass.
		L.BeginClass(typeof(FairyGUI.RotationGesture), typeof(FairyGUI.EventDispatcher), null);
		L.RegFunction("Dispose", Dispose);
		L.RegFunction("Enable", Enable);
		L.RegFunction("New", _CreateFairyGUI_RotationGesture);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		// rotation, delta and snapping get both a getter and a setter. host, onBegin, onEnd and
		// onAction are registered with a null setter, so Lua can read them but not assign them.
		L.RegVar("rotation", get_rotation, set_rotation);
		L.RegVar("delta", get_delta, set_delta);
		L.RegVar("snapping", get_snapping, set_snapping);
		L.RegVar("host", get_host, null);
		L.RegVar("onBegin", get_onBegin, null);
		L.RegVar("onEnd", get_onEnd, null);
		L.RegVar("onAction", get_onAction, null);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateFairyGUI_RotationGesture(System.IntPtr L)
	{
		try
		{
			// The constructor accepts exactly one argument. RotationGesture.New(g) with a GObject
			// g builds the gesture, while New() or New(g, x) raise the error below.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				// CheckObject rejects a slot 1 value that is not a GObject, and the exception is
				// caught below.
				FairyGUI.GObject arg0 = (FairyGUI.GObject)LuaInterface.ToLua.CheckObject<FairyGUI.GObject>(L, 1);
				FairyGUI.RotationGesture obj = new FairyGUI.RotationGesture(arg0);
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: FairyGUI.RotationGesture.New");
			}
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int Dispose(System.IntPtr L)
	{
		try
		{
			// Only the instance is expected on the stack.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			FairyGUI.RotationGesture obj = (FairyGUI.RotationGesture)LuaInterface.ToLua.CheckObject<FairyGUI.RotationGesture>(L, 1);
			obj.Dispose();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int Enable(System.IntPtr L)
	{
		try
		{
			// Two values are required: the instance and the enable flag.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			FairyGUI.RotationGesture obj = (FairyGUI.RotationGesture)LuaInterface.ToLua.CheckObject<FairyGUI.RotationGesture>(L, 1);
			// Slot 2 must be a boolean; luaL_checkboolean reads it.
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			obj.Enable(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_rotation(System.IntPtr L)
	{
		// o stays outside the try block so the catch can pass the slot 1 value along with the
		// error message.
		object o = null;

		try
		{
			// A nil target gives null, and a value of another type fails the cast; both throw and
			// are caught below.
			o = LuaInterface.ToLua.ToObject(L, 1);
			FairyGUI.RotationGesture obj = (FairyGUI.RotationGesture)o;
			float ret = obj.rotation;
			// The float is widened to a double when pushed, so Lua sees it as a number.
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index rotation on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_delta(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			FairyGUI.RotationGesture obj = (FairyGUI.RotationGesture)o;
			float ret = obj.delta;
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index delta on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_snapping(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			FairyGUI.RotationGesture obj = (FairyGUI.RotationGesture)o;
			bool ret = obj.snapping;
			// The flag is pushed as a Lua boolean.
			LuaInterface.LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index snapping on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_host(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			FairyGUI.RotationGesture obj = (FairyGUI.RotationGesture)o;
			FairyGUI.GObject ret = obj.host;
			// host is the GObject given to the constructor's callback.
			LuaInterface.ToLua.PushObject(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index host on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_onBegin(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			FairyGUI.RotationGesture obj = (FairyGUI.RotationGesture)o;
			// The EventListener is pushed as an object; the event properties have getters only, so
			// Lua can read the listener but cannot replace it.
			FairyGUI.EventListener ret = obj.onBegin;
			LuaInterface.ToLua.PushObject(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index onBegin on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_onEnd(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			FairyGUI.RotationGesture obj = (FairyGUI.RotationGesture)o;
			FairyGUI.EventListener ret = obj.onEnd;
			LuaInterface.ToLua.PushObject(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index onEnd on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_onAction(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			FairyGUI.RotationGesture obj = (FairyGUI.RotationGesture)o;
			FairyGUI.EventListener ret = obj.onAction;
			LuaInterface.ToLua.PushObject(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index onAction on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_rotation(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			FairyGUI.RotationGesture obj = (FairyGUI.RotationGesture)o;
			// luaL_checknumber returns a double, which is narrowed to float, so precision beyond
			// float range is lost; for example, 0.1 from Lua is stored as the nearest float.
			float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.rotation = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index rotation on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_delta(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			FairyGUI.RotationGesture obj = (FairyGUI.RotationGesture)o;
			// The same double-to-float narrowing applies to delta.
			float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.delta = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index delta on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_snapping(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			FairyGUI.RotationGesture obj = (FairyGUI.RotationGesture)o;
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			// snapping is assigned from a Lua boolean; a non-boolean in slot 2 makes
			// luaL_checkboolean fail.
			obj.snapping = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index snapping on a nil value");
		}
	}
}
