using UnityEngine;

/// <summary>
/// Game clock on real time that runs only between Begin and Stop, so a pause stops every Timer.
/// Each instance measures from its Reset, and DeltaTime is the time of the frame of its last Update.
/// </summary>
public class Timer
{
	static bool mRunning;
	static float mBeginRealTime;
	static float mStoppedTime;

	float mResetTime;
	float mLastTime;
	float mDeltaTime;

	static float Now
	{
		get { return mRunning ? mStoppedTime + Time.realtimeSinceStartup - mBeginRealTime : mStoppedTime; }
	}

	public static void Begin()
	{
		if (!mRunning)
		{
			mBeginRealTime = Time.realtimeSinceStartup;
			mRunning = true;
		}
	}

	public static void Stop()
	{
		mStoppedTime = Now;
		mRunning = false;
	}

	public float DeltaTime
	{
		get { return mDeltaTime; }
	}

	public float ElapsedTime
	{
		get { return mLastTime - mResetTime; }
	}

	public void Reset()
	{
		mResetTime = Now;
		mLastTime = mResetTime;
		mDeltaTime = 0f;
	}

	public void Update()
	{
		float now = Now;
		mDeltaTime = Time.deltaTime;
		mLastTime = now;
	}
}
