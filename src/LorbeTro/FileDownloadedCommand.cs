/*
 * Hands a download message to Lua: the body must be a boxed pair of integer event key and data
 * object, and both go to NE.DownloadHandler.OnDownloadWasAwakened.
 */
using System.Collections.Generic;

namespace LorbeTro
{
    public sealed class FileDownloadedCommand : SimpleCommand
    {
        public FileDownloadedCommand() { }
        ~FileDownloadedCommand() { }

        public override bool Initialize()
        {
            return true;
        }

        public override void Execute(IMessage message)
        {
            LuaManager luaMgr = LuaManager;
            object body = message.Body;
            Debugger.Assert(null != body, "文件下载指令数据实体不能为空，必须包含消息事件标识及对应数据流！");
            // A null body fails this unboxing with NullReferenceException, whatever the assert
            // before it does.
            KeyValuePair<int, object> msgPair = (KeyValuePair<int, object>)body;
            luaMgr.CallFunction("NE.DownloadHandler.OnDownloadWasAwakened", msgPair.Key, msgPair.Value);
        }

        public override void Destroy() { }
    }
}
