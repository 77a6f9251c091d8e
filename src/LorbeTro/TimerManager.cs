namespace LorbeTro
{
    /// <summary>
    /// 计时器管理模块的实现抽象类：AddEvent(sid, …)的事件以计划任务ID转发给Lua的OnSchedule
    /// </summary>
    public abstract class TimerManager : Manager
    {
        public override bool Initialize(Facade facade)
        {
            if (!base.Initialize(facade)) return false;
            RegisterCommand("NE.TimerHandler.OnSchedule", typeof(ScheduleCommand));
            return true;
        }

        public override void Cleanup()
        {
            RemoveCommand("NE.TimerHandler.OnSchedule");
            base.Cleanup();
        }

        protected override void OnEventNotify(int eventID, object data)
        {
            // The command's body is the schedule id itself, boxed as int.
            SendMessageCommand("NE.TimerHandler.OnSchedule", eventID);
        }
    }
}
