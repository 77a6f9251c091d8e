/*
 * Delivers a network message to Lua: the body is a key/value pair whose value is a NetpackMessage,
 * and its key, fd and data go to NE.MsgHandler.OnSocket as three arguments.
 */
using System.Collections.Generic;

namespace LorbeTro
{
    public sealed class SocketCommand : SimpleCommand
    {
        public SocketCommand() { }
        ~SocketCommand() { }

        public override bool Initialize()
        {
            return true;
        }

        public override void Execute(IMessage message)
        {
            LuaManager luaMgr = LuaManager;
            object body = message.Body;
            Debugger.Assert(null != body, "网络指令数据实体不能为空，必须包含消息事件标识及对应数据流！");
            KeyValuePair<int, object> msgPair = (KeyValuePair<int, object>)body;
            // The value is cast and split here, so Lua gets the fd and data fields as separate
            // arguments rather than one packet object.
            NetpackMessage netpack = (NetpackMessage)msgPair.Value;
            luaMgr.CallFunction("NE.MsgHandler.OnSocket", msgPair.Key, netpack.fd, netpack.data);
        }

        public override void Destroy() { }
    }
}
