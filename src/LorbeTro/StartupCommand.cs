/*
 * Boots the Lua side: loads the nova.nova module, runs main.lua, calls NE.Director.OnStartup, then
 * unloads four framework packets.
 */
namespace LorbeTro
{
    public sealed class StartupCommand : SimpleCommand
    {
        public StartupCommand() { }
        ~StartupCommand() { }

        public override bool Initialize()
        {
            return true;
        }

        public override void Execute(IMessage message)
        {
            LuaManager luaMgr = LuaManager;
            luaMgr.DoRequire("nova.nova");
            luaMgr.DoFile("main.lua");
            luaMgr.CallFunction("NE.Director.OnStartup");
            // These unloads come after OnStartup, so they run only once the module load, main.lua
            // and the startup call have returned.
            luaMgr.UnloadFrameworkPacket("lua_base.unity3d");
            luaMgr.UnloadFrameworkPacket("lua_game.unity3d");
            luaMgr.UnloadFrameworkPacket("lua_data.unity3d");
            luaMgr.UnloadFrameworkPacket("nova.unity3d");
        }

        public override void Destroy() { }
    }
}
