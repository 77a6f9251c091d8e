/*
 * Read-only message: Name selects the command, and Body carries the payload.
 */
namespace LorbeTro
{
    /// <summary>
    /// 通知消息接口：Name是派发键，Body是携带的数据
    /// </summary>
    public interface IMessage
    {
        string Name { get; }
        object Body { get; }
    }
}
