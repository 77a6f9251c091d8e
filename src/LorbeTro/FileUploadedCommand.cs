/*
 * Hands an upload message to Lua, splitting the boxed key/value body into an integer event key and
 * a data object for NE.UploadHandler.OnUploadWasAwakened.
 */
using System.Collections.Generic;

namespace LorbeTro
{
    public sealed class FileUploadedCommand : SimpleCommand
    {
        public FileUploadedCommand() { }
        ~FileUploadedCommand() { }

        public override bool Initialize()
        {
            return true;
        }

        public override void Execute(IMessage message)
        {
            LuaManager luaMgr = LuaManager;
            object body = message.Body;
            Debugger.Assert(null != body, "文件上传指令数据实体不能为空，必须包含消息事件标识及对应数据流！");
            KeyValuePair<int, object> msgPair = (KeyValuePair<int, object>)body;
            // The key goes first and the value second, the argument order the Lua handler
            // receives.
            luaMgr.CallFunction("NE.UploadHandler.OnUploadWasAwakened", msgPair.Key, msgPair.Value);
        }

        public override void Destroy() { }
    }
}
