using UnityEngine;
using LorbeTro;
using LuaInterface;
using System.Collections.Generic;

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
        /// 按全局函数名缓存的函数引用
        /// </summary>
        private Dictionary<string, LuaFunction> m_functions = new Dictionary<string, LuaFunction>();

        /// <summary>
        /// Initializes a new instance of the <see cref="Game.__LuaManager"/> class.
        /// </summary>
        public __LuaManager()
        {
            // do nothing.
        }

        /// <summary>
        /// 创建读取器与Lua环境并注册导出的类；非包模式下从Application.dataPath/Lua目录读取脚本
        /// </summary>
        public override bool Initialize(Facade facade)
        {
            if (!base.Initialize(facade))
            {
                return false;
            }

            m_loader = new LuaLoader();
            m_state = new LuaState();
            m_state.Start();
            LuaBinder.Bind(m_state);
            if (!LorbeTro.Environment.LUA_BUNDLE_MODE)
            {
                m_state.AddSearchPath(Application.dataPath + "/Lua");
            }
            return true;
        }

        /// <summary>
        /// 包模式下导入框架包（StartupCommand在启动处理后卸载它们）
        /// </summary>
        public override void Startup()
        {
            if (LorbeTro.Environment.LUA_BUNDLE_MODE)
            {
                ImportFrameworkPacket("lua_base.unity3d");
                ImportFrameworkPacket("lua_game.unity3d");
                ImportFrameworkPacket("lua_data.unity3d");
                ImportFrameworkPacket("nova.unity3d");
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
            CallFunction(funcname, new object[0]);
        }

        public override object[] CallFunction(string funcname, params object[] args)
        {
            LuaFunction function = null;
            if (!m_functions.TryGetValue(funcname, out function))
            {
                function = m_state.GetFunction(funcname, false);
                if (null == function)
                {
                    LorbeTro.Debugger.LogError("Lua function {0} not exists", funcname);
                    return null;
                }
                m_functions.Add(funcname, function);
            }
            return function.LazyCall(args);
        }

        public override void Collect()
        {
            m_state.Collect();
        }

        /// <summary>
        /// 释放函数缓存、Lua环境与读取器
        /// </summary>
        public override void Cleanup()
        {
            Close();
            base.Cleanup();
        }

        protected override void OnDestroy()
        {
            Close();
        }

        private void Close()
        {
            foreach (LuaFunction function in m_functions.Values)
            {
                function.Dispose();
            }
            m_functions.Clear();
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
