namespace LorbeTro
{
    /// <summary>
    /// 界面管理模块的实现抽象类
    /// </summary>
    public abstract class GuiManager : Manager
    {
    }
}
