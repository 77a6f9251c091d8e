using LorbeTro;

namespace Game
{
	/// <summary>
	/// 数据库管理.
	/// </summary>
	public sealed class __DatabaseManager : DatabaseManager
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="Game.__DatabaseManager"/> class.
		/// </summary>
		public __DatabaseManager()
		{
			// do nothing.
		}
	}
}
