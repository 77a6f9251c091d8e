/*
 * Forwards device events to Lua through a command. Initialize registers the command under its
 * message name, and Cleanup removes it before the base cleanup. Each event queued with AddEvent
 * reaches OnEventNotify during Execute and is sent as that command's message, with the event ID
 * and data paired as its body.
 */
using System.Collections.Generic;

namespace LorbeTro
{
    /// <summary>
    /// 设备管理模块的实现抽象类：设备事件以(eventID, data)转发给Lua
    /// </summary>
    public abstract class DeviceManager : Manager
    {
        public override bool Initialize(Facade facade)
        {
            if (!base.Initialize(facade)) return false;
            RegisterCommand("NE.DeviceHandler.OnDeviceLinked", typeof(DeviceLinkedCommand));
            return true;
        }

        public override void Cleanup()
        {
            RemoveCommand("NE.DeviceHandler.OnDeviceLinked");
            base.Cleanup();
        }

        protected override void OnEventNotify(int eventID, object data)
        {
            SendMessageCommand("NE.DeviceHandler.OnDeviceLinked", new KeyValuePair<int, object>(eventID, data));
        }

        /// <summary>
        /// 打开相机
        /// </summary>
        public abstract bool OpenCamera();

        /// <summary>
        /// 打开相册
        /// </summary>
        public abstract bool OpenAlbum();
    }
}
