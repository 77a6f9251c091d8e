using LorbeTro;

namespace Game
{
    /// <summary>
    /// 定时器管理类：全部行为来自LorbeTro的TimerManager.
    /// </summary>
    public sealed class __TimerManager : TimerManager
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Game.__TimerManager"/> class.
        /// </summary>
        public __TimerManager()
        {
            // do nothing.
        }
    }
}
