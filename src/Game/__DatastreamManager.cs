using LorbeTro;

namespace Game
{
	/// <summary>
	/// 数据管理类.
	/// </summary>
	public sealed class __DatastreamManager : DatastreamManager
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="Game.__DatastreamManager"/> class.
		/// </summary>
		public __DatastreamManager()
		{
			// do nothing.
		}
	}
}
