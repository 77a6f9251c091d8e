namespace LorbeTro
{
    /// <summary>
    /// 数据流管理模块的实现抽象类
    /// </summary>
    public abstract class DatastreamManager : Manager
    {
    }
}
