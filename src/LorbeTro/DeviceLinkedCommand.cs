/*
 * Forwards a device-link message to the Lua handler NE.DeviceHandler.OnDeviceLinked, passing the
 * body's integer event key and its data object as two arguments.
 */
using System.Collections.Generic;

namespace LorbeTro
{
    public sealed class DeviceLinkedCommand : SimpleCommand
    {
        public DeviceLinkedCommand() { }
        ~DeviceLinkedCommand() { }

        public override bool Initialize()
        {
            return true;
        }

        public override void Execute(IMessage message)
        {
            LuaManager luaMgr = LuaManager;
            object body = message.Body;
            Debugger.Assert(null != body, "设备管理指令数据实体不能为空，必须包含消息事件标识及对应数据流！");
            // Unboxing requires the body to be exactly this pair type; any other boxed type throws
            // InvalidCastException.
            KeyValuePair<int, object> msgPair = (KeyValuePair<int, object>)body;
            luaMgr.CallFunction("NE.DeviceHandler.OnDeviceLinked", msgPair.Key, msgPair.Value);
        }

        public override void Destroy() { }
    }
}
