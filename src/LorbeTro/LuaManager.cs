namespace LorbeTro
{
    /// <summary>
    /// Abstract Lua scripting service; subclasses supply the actual script runtime, and the
    /// lifecycle hooks here are empty so subclasses need not override them.
    /// </summary>
    public abstract class LuaManager : Manager
    {
        /// <summary>
        /// 通过导入的方式启用Lua的框架包中的代码
        /// </summary>
        [NoToExport]
        public abstract void ImportFrameworkPacket(string pkgName);
        /// <summary>
        /// 通过卸载的方式停用Lua的框架包中的代码
        /// </summary>
        public abstract void UnloadFrameworkPacket(string pkgName);
        /// <summary>
        /// 通过从Lua的包代码库中载入代码文件并执行
        /// </summary>
        /// <param name="filename">Lua的包代码文件路径</param>
        [NoToExport]
        public abstract void DoRequire(string filename);
        /// <summary>
        /// 通过从脚本文件系统中找到并执行目标代码文件中的脚本代码
        /// </summary>
        /// <param name="filename">脚本代码文件路径</param>
        [NoToExport]
        public abstract void DoFile(string filename);
        /// <summary>
        /// 通过无视脚本文件系统直接执行代码块脚本文件中的脚本代码
        /// </summary>
        /// <param name="chunk">脚本代码块</param>
        [NoToExport]
        public abstract void DoString(string chunk);
        /// <summary>
        /// 调用Lua脚本环境中的目标无参数全局函数
        /// </summary>
        /// <param name="funcname">全局函数名称，名称空间通过"."作为分隔符</param>
        [NoToExport]
        public abstract void CallFunction(string funcname);
        /// <summary>
        /// 调用Lua脚本环境中带参数全局函数
        /// </summary>
        /// <param name="funcname">全局函数名称，名称空间通过"."作为分隔符</param>
        /// <param name="args">目标函数的参数列表</param>
        /// <returns>目标函数的返回值，如果无返回值则为null</returns>
        [NoToExport]
        public abstract object[] CallFunction(string funcname, params object[] args);
        /// <summary>
        /// 通过执行垃圾收集动作而手动的进行内存空间的释放
        /// </summary>
        public abstract void Collect();
        /// <summary>
        /// Startup and Shutdown do nothing at this level; the runtime is expected to be driven by
        /// the abstract members.
        /// </summary>
        public override void Startup()
        { }
        public override void Shutdown()
        { }
        protected override void OnLoaded()
        { }
        protected override void OnStart()
        { }
        protected override void OnDestroy()
        { }
    }
}
