using LorbeTro;

namespace Game
{
    /// <summary>
    /// 对象管理类：全部行为来自LorbeTro的ObjectManager.
    /// </summary>
    public sealed class __ObjectManager : ObjectManager
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Game.__ObjectManager"/> class.
        /// </summary>
        public __ObjectManager()
        {
            // do nothing.
        }
    }
}
