using UnityEngine;

namespace Zalmera
{
	/// <summary>
	/// The scene's T, or a new object holding a T when the scene has none.
	/// </summary>
	public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
	{
		private static T _instance;

		public static T instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = FindObjectOfType<T>();
					if (_instance == null)
					{
						_instance = new GameObject(typeof(T).Name).AddComponent<T>();
					}
				}
				return _instance;
			}
		}
	}
}
