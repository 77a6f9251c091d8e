/*
 * Each execution makes one call into NE.Director.OnUpdate with no arguments, leaving the Lua side
 * to do its per-update work; the message body is unused.
 */
namespace LorbeTro
{
    public sealed class UpdateCommand : SimpleCommand
    {
        public UpdateCommand() { }
        ~UpdateCommand() { }

        public override bool Initialize()
        {
            return true;
        }

        public override void Execute(IMessage message)
        {
            LuaManager luaMgr = LuaManager;
            luaMgr.CallFunction("NE.Director.OnUpdate");
        }

        public override void Destroy() { }
    }
}
