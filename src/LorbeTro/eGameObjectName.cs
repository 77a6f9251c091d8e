namespace LorbeTro
{
    /// <summary>
    /// 场景中固定物体的名称（通过nameof使用）
    /// </summary>
    public enum eGameObjectName
    {
        MAIN_CONTROLLER,
    }
}
