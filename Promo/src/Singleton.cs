using UnityEngine;

/// <summary>
/// Base of the scene-wide holders. Instance is the registered object, or the live one found in the
/// scene when it is asked for before that object's Awake ran.
/// </summary>
public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T instance;

	public static T Instance
	{
		get
		{
			if (instance == null)
				instance = (T)FindObjectOfType (typeof(T));
			return instance;
		}
	}

	public void InitInstance ()
	{
		instance = this as T;
		DontDestroyOnLoad (gameObject);
		AfterInitInstance ();
	}

	public abstract void AfterInitInstance ();
}
