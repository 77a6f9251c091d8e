/// <summary>
/// Lua binding for LorbeTro.ByteBuffer, the received socket message that NE.MsgHandler.OnSocket
/// gets: data:ToBytes() gives the message's bytes as a Lua string.
/// </summary>
public class LorbeTro_ByteBufferWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(LorbeTro.ByteBuffer), typeof(System.Object), null);
		L.RegFunction("ToBytes", ToBytes);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int ToBytes(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			LorbeTro.ByteBuffer obj = (LorbeTro.ByteBuffer)LuaInterface.ToLua.CheckObject<LorbeTro.ByteBuffer>(L, 1);
			byte[] o = obj.ToBytes();
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
}
