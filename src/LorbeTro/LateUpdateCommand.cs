/*
 * Each execution makes one call into NE.Director.OnLateUpdate with no arguments, so the Lua side
 * runs its late-update step once per dispatched message.
 */
namespace LorbeTro
{
    public sealed class LateUpdateCommand : SimpleCommand
    {
        public LateUpdateCommand() { }
        ~LateUpdateCommand() { }

        public override bool Initialize()
        {
            return true;
        }

        public override void Execute(IMessage message)
        {
            LuaManager luaMgr = LuaManager;
            luaMgr.CallFunction("NE.Director.OnLateUpdate");
        }

        public override void Destroy() { }
    }
}
