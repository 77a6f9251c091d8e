using LorbeTro;

namespace Game
{
    /// <summary>
    /// 场景管理类：全部行为来自LorbeTro的SceneManager.
    /// </summary>
    public sealed class __SceneManager : LorbeTro.SceneManager
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Game.__SceneManager"/> class.
        /// </summary>
        public __SceneManager()
        {
            // do nothing.
        }
    }
}
