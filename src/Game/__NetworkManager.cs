using LorbeTro;

namespace Game
{
    /// <summary>
    /// 网络管理类：全部行为来自LorbeTro的NetworkManager.
    /// </summary>
    public sealed class __NetworkManager : NetworkManager
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Game.__NetworkManager"/> class.
        /// </summary>
        public __NetworkManager()
        {
            // do nothing.
        }
    }
}
