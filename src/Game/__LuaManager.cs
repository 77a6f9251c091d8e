/*
 * Runs Lua for the framework through a tolua LuaState. Initialize builds the loader and the state,
 * starts the state and binds the exported types. Startup then adds either the framework bundles or
 * the Lua directory as a script source. The run, call and collect methods forward to the state, so
 * they need Initialize to have run first. Cleanup and OnDestroy both release everything through
 * Close.
 */
using UnityEngine;
using LorbeTro;
using LuaInterface;

namespace Game
{
    /// <summary>
    /// Lua管理类：通过tolua的LuaState运行脚本，由LuaLoader读取脚本文件（目录或框架包）.
    /// </summary>
    public sealed class __LuaManager : LorbeTro.LuaManager
    {
        /// <summary>
        /// 脚本文件的读取器（同时是LuaFileUtils的共享实例）
        /// </summary>
        private LuaLoader m_loader = null;
        /// <summary>
        /// Lua的运行环境
        /// </summary>
        private LuaState m_state = null;
        /// <summary>
        /// Initializes a new instance of the <see cref="Game.__LuaManager"/> class.
        /// </summary>
        public __LuaManager()
        {
            // do nothing.
        }

        /// <summary>
        /// 创建读取器与Lua环境并注册导出的类
        /// </summary>
        public override bool Initialize(Facade facade)
        {
            // If the base fails, no loader or state is created, and Initialize returns false.
            if (!base.Initialize(facade))
            {
                return false;
            }

            m_loader = new LuaLoader();
            m_state = new LuaState();
            m_state.Start();
            LuaBinder.Bind(m_state);
            return true;
        }

        /// <summary>
        /// 包模式下导入框架包（StartupCommand在启动处理后卸载它们），否则从Application.dataPath/Lua目录读取脚本；
        /// 模式在启动前由GameConfigure设定
        /// </summary>
        public override void Startup()
        {
            if (LorbeTro.Environment.LUA_BUNDLE_MODE)
            {
                // In bundle mode, all four packages are added to the loader in this order.
                ImportFrameworkPacket("lua_base.unity3d");
                ImportFrameworkPacket("lua_game.unity3d");
                ImportFrameworkPacket("lua_data.unity3d");
                ImportFrameworkPacket("nova.unity3d");
            }
            else
            {
                // Program sets dataPath to the Assets folder, so scripts are read from Assets/Lua.
                m_state.AddSearchPath(Application.dataPath + "/Lua");
            }
        }

        public override void ImportFrameworkPacket(string pkgName)
        {
            m_loader.AddFrameworkBundle(pkgName);
        }

        public override void UnloadFrameworkPacket(string pkgName)
        {
            m_loader.ClearFrameworkBundle(pkgName);
        }

        public override void DoRequire(string filename)
        {
            m_state.Require(filename);
        }

        public override void DoFile(string filename)
        {
            m_state.DoFile(filename);
        }

        public override void DoString(string chunk)
        {
            m_state.DoString(chunk);
        }

        public override void CallFunction(string funcname)
        {
            // Calls the params overload with no arguments and discards the result.
            CallFunction(funcname, new object[0]);
        }

        public override object[] CallFunction(string funcname, params object[] args)
        {
            // Looked up at each call, so a script that redefines a function is heard at once.
            LuaFunction function = m_state.GetFunction(funcname, false);
            if (null == function)
            {
                LorbeTro.Debugger.LogError("Lua function {0} not exists", funcname);
                // A missing function is logged and yields null, so callers of this overload must
                // handle null.
                return null;
            }
            // The finally block disposes the function even if LazyCall throws; the exception still
            // reaches the caller.
            try
            {
                return function.LazyCall(args);
            }
            finally
            {
                function.Dispose();
            }
        }

        public override void Collect()
        {
            m_state.Collect();
        }

        /// <summary>
        /// 释放Lua环境与读取器
        /// </summary>
        public override void Cleanup()
        {
            // Lua resources are released before the base cleanup runs.
            Close();
            base.Cleanup();
        }

        protected override void OnDestroy()
        {
            Close();
        }

        /// <summary>
        /// Each field is set to null after disposal, so OnDestroy after Cleanup does nothing a
        /// second time.
        /// </summary>
        private void Close()
        {
            if (null != m_state)
            {
                m_state.Dispose();
                m_state = null;
            }
            if (null != m_loader)
            {
                m_loader.Dispose();
                m_loader = null;
            }
        }
    }
}
