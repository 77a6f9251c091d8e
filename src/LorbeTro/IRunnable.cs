namespace LorbeTro
{
    /// <summary>
    /// 可在工作线程上执行的工作
    /// </summary>
    public interface IRunnable
    {
        void Run();
    }
}
