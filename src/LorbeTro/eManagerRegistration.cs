/*
 * Names the fifteen managers, from device and logging through to database. Renaming a member
 * changes the string that nameof yields for it, and so changes the name that manager is registered
 * under.
 */
namespace LorbeTro
{
    /// <summary>
    /// 管理器的注册名称（通过nameof使用）
    /// </summary>
    public enum eManagerRegistration
    {
        DEVICE_MANAGER,
        LOG_MANAGER,
        LUA_MANAGER,
        GUI_MANAGER,
        SCENE_MANAGER,
        OBJECT_MANAGER,
        TOUCH_MANAGER,
        TIMER_MANAGER,
        THREAD_MANAGER,
        TASK_MANAGER,
        NETWORK_MANAGER,
        SOUND_MANAGER,
        RESOURCE_MANAGER,
        DATASTREAM_MANAGER,
        DATABASE_MANAGER,
    }
}
