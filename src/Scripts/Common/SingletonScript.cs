/*
 * Lazily finds a scene object of type T and caches it statically.
 */
using UnityEngine;

public class SingletonScript<T> : MonoBehaviour where T : MonoBehaviour 
{
	protected static T instance = null;

	public static T Instance
	{
		get
		{
			if (instance == null)
			{
				instance = (T) FindObjectOfType (typeof (T));
			}

			return instance;
		}
	}
}
