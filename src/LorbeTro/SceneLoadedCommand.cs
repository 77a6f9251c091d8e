/*
 * Routes a scene message into Lua by unboxing the body as an integer event key plus data object
 * and calling NE.SceneHandler.OnSceneWasAwakened with both.
 */
using System.Collections.Generic;

namespace LorbeTro
{
    public sealed class SceneLoadedCommand : SimpleCommand
    {
        public SceneLoadedCommand() { }
        ~SceneLoadedCommand() { }

        public override bool Initialize()
        {
            return true;
        }

        public override void Execute(IMessage message)
        {
            LuaManager luaMgr = LuaManager;
            object body = message.Body;
            // The body must be present, since it carries both the event key and the data for that
            // event.
            Debugger.Assert(null != body, "场景管理指令数据实体不能为空，必须包含消息事件标识及对应数据流！");
            KeyValuePair<int, object> msgPair = (KeyValuePair<int, object>)body;
            luaMgr.CallFunction("NE.SceneHandler.OnSceneWasAwakened", msgPair.Key, msgPair.Value);
        }

        public override void Destroy() { }
    }
}
