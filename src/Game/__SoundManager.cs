using LorbeTro;

namespace Game
{
    /// <summary>
    /// 声音管理类：全部行为来自LorbeTro的SoundManager.
    /// </summary>
    public sealed class __SoundManager : SoundManager
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Game.__SoundManager"/> class.
        /// </summary>
        public __SoundManager()
        {
            // do nothing.
        }
    }
}
