using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pictures downloaded by URL, kept up to a fixed count; when full, the one touched longest ago is
/// dropped. A request calls back with the picture, or null if the download failed, unless it was
/// cancelled first.
/// </summary>
public class CCRemoteFileCache : MonoBehaviour
{
	const int Capacity = 64;

	static CCRemoteFileCache mSelf;
	static Dictionary<string, Texture2D> mFiles = new Dictionary<string, Texture2D>();
	static Dictionary<string, float> mTouchTimes = new Dictionary<string, float>();
	static List<uint> mPending = new List<uint>();
	static uint mLastIndex;

	public static Texture2D Get(string url)
	{
		Texture2D tex;
		mFiles.TryGetValue(url, out tex);
		return tex;
	}

	public static void Touch(string url)
	{
		if (mFiles.ContainsKey(url))
			mTouchTimes[url] = Time.realtimeSinceStartup;
	}

	public static uint Request(string url, Action<Texture2D> onDone)
	{
		if (mSelf == null)
		{
			GameObject go = new GameObject("CCRemoteFileCache");
			DontDestroyOnLoad(go);
			mSelf = go.AddComponent<CCRemoteFileCache>();
		}
		uint index = ++mLastIndex;
		mPending.Add(index);
		mSelf.StartCoroutine(mSelf.Download(index, url, onDone));
		return index;
	}

	public static void CancelRequest(uint index)
	{
		mPending.Remove(index);
	}

	IEnumerator Download(uint index, string url, Action<Texture2D> onDone)
	{
		WWW www = new WWW(url);
		yield return www;

		Texture2D tex = string.IsNullOrEmpty(www.error) ? www.texture : null;
		if (tex != null)
		{
			if (!mFiles.ContainsKey(url) && mFiles.Count >= Capacity)
			{
				string oldest = null;
				foreach (KeyValuePair<string, float> pair in mTouchTimes)
				{
					if (oldest == null || pair.Value < mTouchTimes[oldest])
						oldest = pair.Key;
				}
				mFiles.Remove(oldest);
				mTouchTimes.Remove(oldest);
			}
			mFiles[url] = tex;
			mTouchTimes[url] = Time.realtimeSinceStartup;
		}

		if (mPending.Remove(index))
			onDone(tex);
	}
}
