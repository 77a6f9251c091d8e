/*
 * Tells Lua the application has finished launching by calling
 * NE.Director.OnApplicationDidFinishLaunching; the command keeps no state and ignores the message
 * body.
 */
namespace LorbeTro
{
    public sealed class FinishLaunchingCommand : SimpleCommand
    {
        public FinishLaunchingCommand() { }
        ~FinishLaunchingCommand() { }

        public override bool Initialize()
        {
            return true;
        }

        public override void Execute(IMessage message)
        {
            LuaManager luaMgr = LuaManager;
            luaMgr.CallFunction("NE.Director.OnApplicationDidFinishLaunching");
        }

        public override void Destroy() { }
    }
}
