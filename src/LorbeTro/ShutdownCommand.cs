/*
 * Tells Lua the application is shutting down by calling NE.Director.OnShutdown once per execution,
 * with no arguments and no use of the message body.
 */
namespace LorbeTro
{
    public sealed class ShutdownCommand : SimpleCommand
    {
        public ShutdownCommand() { }
        ~ShutdownCommand() { }

        public override bool Initialize()
        {
            return true;
        }

        public override void Execute(IMessage message)
        {
            LuaManager luaMgr = LuaManager;
            luaMgr.CallFunction("NE.Director.OnShutdown");
        }

        public override void Destroy() { }
    }
}
