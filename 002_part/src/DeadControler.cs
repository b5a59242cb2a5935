using UnityEngine;

/// <summary>
/// The runner's end: a moment after it falls the run asks for the result
/// (InGameManager.ShowResultWindow); it stays dead until revived (End).
/// </summary>
public class DeadControler
{
	const float Delay = 1.5f;

	bool mIng;
	bool mAsked;
	float mElapsedTime;

	public bool IsIng
	{
		get { return mIng; }
	}

	public void Begin()
	{
		mIng = true;
		mAsked = false;
		mElapsedTime = 0f;
	}

	public void End()
	{
		mIng = false;
	}

	public void Process()
	{
		if (!mIng || mAsked)
			return;
		mElapsedTime += Time.deltaTime;
		if (mElapsedTime >= Delay)
		{
			mAsked = true;
			InGameManager.Self.ShowResultWindow();
		}
	}
}
