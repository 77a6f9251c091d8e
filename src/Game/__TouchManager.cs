using LorbeTro;

namespace Game
{
    /// <summary>
    /// 触摸管理类：全部行为来自LorbeTro的TouchManager.
    /// </summary>
    public sealed class __TouchManager : TouchManager
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Game.__TouchManager"/> class.
        /// </summary>
        public __TouchManager()
        {
            // do nothing.
        }
    }
}
