namespace LorbeTro
{
    /// <summary>
    /// 数据库管理模块的实现抽象类
    /// </summary>
    public abstract class DatabaseManager : Manager
    {
    }
}
