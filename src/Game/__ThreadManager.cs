using LorbeTro;

namespace Game
{
    /// <summary>
    /// 线程管理类：全部行为来自LorbeTro的ThreadManager.
    /// </summary>
    public sealed class __ThreadManager : ThreadManager
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Game.__ThreadManager"/> class.
        /// </summary>
        public __ThreadManager()
        {
            // do nothing.
        }
    }
}
