/*
 * Passes an object message to NE.ObjectHandler.OnObjectWasAwakened, first asserting the body
 * exists, then unboxing it as a pair of integer event key and data object.
 */
using System.Collections.Generic;

namespace LorbeTro
{
    public sealed class ObjectLoadedCommand : SimpleCommand
    {
        public ObjectLoadedCommand() { }
        ~ObjectLoadedCommand() { }

        public override bool Initialize()
        {
            return true;
        }

        public override void Execute(IMessage message)
        {
            LuaManager luaMgr = LuaManager;
            object body = message.Body;
            Debugger.Assert(null != body, "对象管理指令数据实体不能为空，必须包含消息事件标识及对应数据流！");
            // Only an exact KeyValuePair<int, object> unboxes here; a pair with another value
            // type, such as KeyValuePair<int, string>, throws InvalidCastException.
            KeyValuePair<int, object> msgPair = (KeyValuePair<int, object>)body;
            luaMgr.CallFunction("NE.ObjectHandler.OnObjectWasAwakened", msgPair.Key, msgPair.Value);
        }

        public override void Destroy() { }
    }
}
