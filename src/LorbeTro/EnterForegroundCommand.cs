/*
 * Relays the application's return to the foreground into Lua by calling
 * NE.Director.OnApplicationWillEnterForeground with no arguments; the message and its body go
 * unread.
 */
namespace LorbeTro
{
    public sealed class EnterForegroundCommand : SimpleCommand
    {
        public EnterForegroundCommand() { }
        ~EnterForegroundCommand() { }

        public override bool Initialize()
        {
            return true;
        }

        public override void Execute(IMessage message)
        {
            LuaManager luaMgr = LuaManager;
            luaMgr.CallFunction("NE.Director.OnApplicationWillEnterForeground");
        }

        public override void Destroy() { }
    }
}
