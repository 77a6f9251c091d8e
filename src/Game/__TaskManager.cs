using LorbeTro;

namespace Game
{
    /// <summary>
    /// 任务管理类：全部行为来自LorbeTro的TaskManager.
    /// </summary>
    public sealed class __TaskManager : TaskManager
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Game.__TaskManager"/> class.
        /// </summary>
        public __TaskManager()
        {
            // do nothing.
        }
    }
}
