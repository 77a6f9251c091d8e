using LorbeTro;

namespace Game
{
    /// <summary>
    /// 资源管理类：全部行为来自LorbeTro的ResourceManager.
    /// </summary>
    public sealed class __ResourceManager : ResourceManager
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Game.__ResourceManager"/> class.
        /// </summary>
        public __ResourceManager()
        {
            // do nothing.
        }
    }
}
