// Stand-in for the audio toolkit's SingletonMonoBehaviour<T>, not the real toolkit.
using UnityEngine;

public abstract class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
	static T _instance;

	public static T Instance
	{
		get
		{
			if (_instance == null)
				_instance = FindObjectOfType(typeof(T)) as T;
			return _instance;
		}
	}

	public static bool IsExist()
	{
		return Instance != null;
	}
}
