using System;
using UnityEngine;

/// <summary>
/// Full-screen black overlay kept across scenes. FadeOut covers the screen and FadeIn uncovers it,
/// over duration seconds of real time after delay seconds, then calls onDone. A new fade replaces
/// the running one.
/// </summary>
public class CCSceneFade : MonoBehaviour
{
	static CCSceneFade mSelf;

	UITexture mOverlay;
	float mFrom;
	float mTo;
	float mStartTime;
	float mDuration;
	Action mOnDone;
	bool mFading;

	public static void FadeIn(float duration, float delay = 0f, Action onDone = null)
	{
		Begin(1f, 0f, duration, delay, onDone);
	}

	public static void FadeOut(float duration, float delay = 0f, Action onDone = null)
	{
		Begin(0f, 1f, duration, delay, onDone);
	}

	static void Begin(float from, float to, float duration, float delay, Action onDone)
	{
		if (mSelf == null)
		{
			GameObject go = new GameObject("CCSceneFade");
			DontDestroyOnLoad(go);
			mSelf = go.AddComponent<CCSceneFade>();
			mSelf.mOverlay = go.AddComponent<UITexture>();
		}
		mSelf.mFrom = from;
		mSelf.mTo = to;
		mSelf.mStartTime = Time.realtimeSinceStartup + delay;
		mSelf.mDuration = duration;
		mSelf.mOnDone = onDone;
		mSelf.mFading = true;
		mSelf.SetAlpha(from);
	}

	void SetAlpha(float alpha)
	{
		mOverlay.color = new Color(0f, 0f, 0f, alpha);
	}

	void Update()
	{
		if (!mFading)
			return;

		float t = Time.realtimeSinceStartup - mStartTime;
		if (t < mDuration)
		{
			SetAlpha(Mathf.Lerp(mFrom, mTo, t / mDuration));
			return;
		}

		SetAlpha(mTo);
		mFading = false;
		Action onDone = mOnDone;
		mOnDone = null;
		if (onDone != null)
			onDone();
	}
}
