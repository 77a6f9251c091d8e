using UnityEngine;
using LorbeTro;

namespace Game
{
	/// <summary>
	/// 设备管理类.
	/// </summary>
	public sealed class __DeviceManager : DeviceManager
	{
        /// <summary>
        /// Internals the open camera.
        /// </summary>
        /// <returns><c>true</c>, if open camera was internaled, <c>false</c> otherwise.</returns>
        public override bool OpenCamera()
        {
            // Always reports failure; neither camera nor album is supported here.
            return false;
        }
		
		/// <summary>
		/// Internals the open album.
		/// </summary>
		/// <returns><c>true</c>, if open album was internaled, <c>false</c> otherwise.</returns>
		public override bool OpenAlbum()
		{
            return false;
		}

        /// <summary>
        /// Initializes a new instance of the <see cref="Game.__DeviceManager"/> class.
        /// </summary>
        public __DeviceManager()
        {
            // do nothing.
        }
    }
}
