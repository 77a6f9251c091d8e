/*
 * Contract for message handlers, with setup, per-message execution and teardown methods.
 */
namespace LorbeTro
{
    /// <summary>
    /// 指令接口：控制器为每个注册的消息名创建一个实例
    /// </summary>
    public interface ICommand
    {
        bool Initialize();
        void Execute(IMessage message);
        void Destroy();
    }
}
