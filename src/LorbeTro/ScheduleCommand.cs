/*
 * Fires a scheduled task in Lua: the message body is a boxed integer session id, passed alone to
 * NE.TimerHandler.OnSchedule.
 */
namespace LorbeTro
{
    public sealed class ScheduleCommand : SimpleCommand
    {
        public ScheduleCommand() { }
        ~ScheduleCommand() { }

        public override bool Initialize()
        {
            return true;
        }

        public override void Execute(IMessage message)
        {
            LuaManager luaMgr = LuaManager;
            object body = message.Body;
            Debugger.Assert(null != body, "计划任务指令数据实体不能为空，必须包含任务会话信息！");
            // Unboxing needs exactly a boxed int; a boxed long such as 5L throws
            // InvalidCastException instead of converting.
            int sid = (int)body;
            luaMgr.CallFunction("NE.TimerHandler.OnSchedule", sid);
        }

        public override void Destroy() { }
    }
}
