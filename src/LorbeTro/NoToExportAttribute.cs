using System;

namespace LorbeTro
{
    /// <summary>
    /// 标记不导出到Lua的方法
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class NoToExportAttribute : Attribute
    {
    }
}
