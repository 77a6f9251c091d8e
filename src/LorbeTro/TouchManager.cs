/*
 * Forwards pointer positions to Lua. Each public method passes the point's x, y and z as three
 * separate arguments to a fixed handler function through the Facade's LuaManager.
 */
using UnityEngine;

namespace LorbeTro
{
    /// <summary>
    /// 触摸管理模块的实现抽象类：把鼠标/触摸的世界坐标交给Lua
    /// </summary>
    public abstract class TouchManager : Manager
    {
        public void MouseButtonPressed(Vector3 point)
        {
            Facade.LuaManager.CallFunction("NE.TouchHandler.OnMouseButtonPressed", point.x, point.y, point.z);
        }

        public void MouseButtonReleased(Vector3 point)
        {
            Facade.LuaManager.CallFunction("NE.TouchHandler.OnMouseButtonReleased", point.x, point.y, point.z);
        }

        public void MouseButtonMoved(Vector3 point)
        {
            Facade.LuaManager.CallFunction("NE.TouchHandler.OnMouseButtonMoved", point.x, point.y, point.z);
        }
    }
}
