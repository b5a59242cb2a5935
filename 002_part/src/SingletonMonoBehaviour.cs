using UnityEngine;

/// <summary>
/// One kept instance of T. Instance makes it on a new object on first access if none woke yet.
/// </summary>
public class SingletonMonoBehaviour<T> : MonoBehaviour where T : SingletonMonoBehaviour<T>
{
	static T mInstance;

	public static T Instance
	{
		get
		{
			if (mInstance == null)
				new GameObject(typeof(T).Name).AddComponent<T>();
			return mInstance;
		}
	}

	protected virtual void Awake()
	{
		mInstance = (T)this;
		DontDestroyOnLoad(gameObject);
	}
}
