/*
 * Fades the character back in after a resurrection and reports when the fade is done. Begin starts
 * the phase, and Process, called each frame, advances a timer. After 2.2 s Process sets alpha to
 * full, ends the phase and passes the stored candy time to the end delegate.
 */
using UnityEngine;

public class ResurrectionControler
{
	public delegate void EventDelegate(float candyTime);
	enum STATE
	{
		ING, END,
	}

	public bool IsIng { get { return mState != STATE.END; } }

	EventDelegate mEndDelegate;

	Timer mElapsedTime = new Timer();

	float mCandyTime;
	STATE mState = STATE.END;
	bool mUseAlpha = true;

	public void Begin(float candyTime, EventDelegate endDelegate, bool useAlpha)
	{
		mState = STATE.ING;
		mUseAlpha = useAlpha;
		mCandyTime = candyTime;

		if(mUseAlpha)
			Character.Self.SetAlpha(0.0f);
		
		mElapsedTime.Reset();

		mEndDelegate = endDelegate;
	}

	public void Process()
	{
		if(mState == STATE.END)
			return;

		mElapsedTime.Update();
		// Progress runs from 0 to past 1 over 2.2 s, so at 1.1 s the alpha is 0.5. Without alpha
		// use, the character is still set fully opaque when the phase ends.
		var t = mElapsedTime.ElapsedTime/2.2f;
		if(mUseAlpha)
			Character.Self.SetAlpha(t);

		if(t > 1.0f)
		{
			Character.Self.SetAlpha(1.0f);
			mState = STATE.END;
			if(mEndDelegate != null)
			{
				mEndDelegate(mCandyTime);
			}
		}
	}
}
