using System.Collections;
using UnityEngine;

/// <summary>
/// Loads a level in the background. With waitForActivation (the default) the level is held once
/// loaded until ActivateLoadedLevel; without it the level activates as soon as it is loaded.
/// asyncEventListener, if set, gets AsyncLevelLoadingProgress(float 0..1) each frame of the load
/// and AsyncLevelLoadingDone once the level is ready; it is taken by the next load only.
/// </summary>
public class CCSceneManager : MonoBehaviour
{
	public static GameObject asyncEventListener;

	static CCSceneManager mSelf;
	static AsyncOperation mLoading;

	public static void LoadLevelAsync(string levelName, bool waitForActivation = true)
	{
		if (mSelf == null)
		{
			GameObject go = new GameObject("CCSceneManager");
			DontDestroyOnLoad(go);
			mSelf = go.AddComponent<CCSceneManager>();
		}
		mLoading = Application.LoadLevelAsync(levelName);
		mLoading.allowSceneActivation = !waitForActivation;
		mSelf.StartCoroutine(mSelf.Report(mLoading, asyncEventListener));
		asyncEventListener = null;
	}

	public static void ActivateLoadedLevel()
	{
		if (mLoading != null)
		{
			mLoading.allowSceneActivation = true;
			mLoading = null;
		}
	}

	// A held load stops at progress 0.9, which counts as ready.
	IEnumerator Report(AsyncOperation op, GameObject listener)
	{
		while (!op.isDone && op.progress < 0.9f)
		{
			if (listener != null)
				listener.SendMessage("AsyncLevelLoadingProgress", op.progress / 0.9f, SendMessageOptions.DontRequireReceiver);
			yield return null;
		}
		if (listener != null)
		{
			listener.SendMessage("AsyncLevelLoadingProgress", 1f, SendMessageOptions.DontRequireReceiver);
			listener.SendMessage("AsyncLevelLoadingDone", SendMessageOptions.DontRequireReceiver);
		}
	}
}
