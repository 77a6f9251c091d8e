/// <summary>
/// Exposes Game.Encoder to Lua through tolua: Register builds a Lua class table that maps the names
/// ConvertToInt32, ConvertFromUtf32, New and __tostring to static callbacks. Each callback reads
/// its arguments from the Lua stack at L and checks their count and types. It then calls the
/// Encoder, pushes one result and returns 1, the number of values it returns to Lua. Any exception
/// is turned into a Lua error by toluaL_exception.
/// </summary>
public class Game_EncoderWrap
{
	public Game_EncoderWrap()
	{
	}

	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(Game.Encoder), typeof(System.Object), null);
		L.RegFunction("ConvertToInt32", new LuaInterface.LuaCSFunction(Game_EncoderWrap.ConvertToInt32));
		L.RegFunction("ConvertFromUtf32", new LuaInterface.LuaCSFunction(Game_EncoderWrap.ConvertFromUtf32));
		L.RegFunction("New", new LuaInterface.LuaCSFunction(Game_EncoderWrap._CreateGame_Encoder));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateGame_Encoder(System.IntPtr L)
	{
		try
		{
			// lua_gettop gives the number of arguments on the stack; only zero is accepted, so
			// Game.Encoder.New(x) raises the invalid-arguments error.
			int argc = LuaInterface.LuaDLL.lua_gettop(L);

			if (argc == 0)
			{
				Game.Encoder obj = new Game.Encoder();
				LuaInterface.ToLua.PushSealed(L, obj);

				return 1;
			}

			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Game.Encoder.New");
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}


	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int ConvertToInt32(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// Stack index 1 is the Encoder itself, so a Lua call enc:ConvertToInt32(s) passes two
			// arguments.
			Game.Encoder obj = (Game.Encoder)LuaInterface.ToLua.CheckObject(L, 1, typeof(Game.Encoder));
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			int o = obj.ConvertToInt32(arg0);
			LuaInterface.LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int ConvertFromUtf32(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			Game.Encoder obj = (Game.Encoder)LuaInterface.ToLua.CheckObject(L, 1, typeof(Game.Encoder));
			// The Lua number is cast to int, so a fractional value such as 65.7 becomes 65.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			string o = obj.ConvertFromUtf32(arg0);
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
}
