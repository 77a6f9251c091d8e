using UnityEngine;

namespace Game
{
	/// <summary>
	/// Adds nothing to the LorbeTro log manager beyond the base constructor.
	/// </summary>
	public sealed class __LogManager : LorbeTro.LogManager {
		public __LogManager() : base() {
		}
	}

}//namespace
