/*
 * Per-frame handle with a main update hook and a late hook.
 */
namespace LorbeTro
{
    /// <summary>
    /// 每帧由TaskManager驱动的任务处理句柄
    /// </summary>
    public interface IExecute
    {
        void Execute();
        void LateExecute();
    }
}
