/*
 * Lifecycle contract that Facade drives on every registered manager; Initialize receives the
 * Facade itself.
 */
namespace LorbeTro
{
    /// <summary>
    /// 管理器接口：Facade通过它驱动每一个已注册的管理器
    /// </summary>
    public interface IManager
    {
        bool Initialize(Facade facade);
        void Cleanup();
        void Startup();
        void Shutdown();
        void Execute();
        void LateExecute();
        void Dump();
    }
}
