/*
 * Wraps Unity's PlayerPrefs string reads, writes and saving behind one lazily created shared
 * instance.
 */
using System.Text;

using UnityEngine;


namespace LorbeTro 
{
	public sealed class Persistence
	{
		private static Persistence	m_instance	= null;
		private static object		m_locked	= new object(); // declare lock-object

		private Persistence()
		{
		}

		~Persistence()
		{
		}

		private bool Initialize()
		{	
			return true;
		}

		private void Cleanup()
		{
		}

		/// <summary>
		/// The outer null check skips locking once an instance exists; the inner check stops two
		/// threads that both passed it from each building one.
		/// </summary>
		public static Persistence Instance()
		{
			if (null == m_instance)
			{
				lock (m_locked)
				{
					if (null == m_instance)
					{
						Persistence tmp = new Persistence();
						if (tmp.Initialize())
						{
							m_instance = tmp;
						}
					}
				}
			}

			return m_instance;
		}

		/// <summary>
		/// After this, the next Instance call builds a fresh object.
		/// </summary>
		public static void Destroy()
		{
			if (null != m_instance)
			{
				m_instance.Cleanup();
				m_instance = null;
			}
		}

		public string GetString(string key)
		{
			return PlayerPrefs.GetString (key);
		}

		public void SetString(string key, string value)
		{
			PlayerPrefs.SetString (key, value);
		}

		public void Save()
		{
			// Writes pending PlayerPrefs changes to storage; values from SetString may not persist
			// otherwise until the application quits.
			PlayerPrefs.Save ();
		}
	}
}
