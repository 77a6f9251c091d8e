/*
 * Relays the application's move to the background into Lua by calling
 * NE.Director.OnApplicationDidEnterBackground with no arguments; the message body is ignored.
 */
namespace LorbeTro
{
    public sealed class EnterBackgroundCommand : SimpleCommand
    {
        public EnterBackgroundCommand() { }
        ~EnterBackgroundCommand() { }

        public override bool Initialize()
        {
            return true;
        }

        public override void Execute(IMessage message)
        {
            LuaManager luaMgr = LuaManager;
            luaMgr.CallFunction("NE.Director.OnApplicationDidEnterBackground");
        }

        public override void Destroy() { }
    }
}
