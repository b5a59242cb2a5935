/*
 * Keeps the character running on the ground in RUN and drops it back to ground height in FALL,
 * with Process dispatching on mState each frame. Leaving the ground while running switches to
 * FALL. Reaching the ground switches back to RUN, or to a dive over water.
 */
using UnityEngine;
public class RunControler
{
	public enum STATE
	{
		RUN = 0,
		FALL ,
	}
	
	private Character mCharacter;

	public STATE mState;

	float mElapsedTime;
	float mJumpPowor;
	float mTimeScale;
	float mBeginJumpY;

	public RunControler(Character character)
	{
		mCharacter = character;
	}
	
	public void SetRun()
	{
		mState = STATE.RUN;
		mCharacter.Run();
	}

	public void Run()
    {
		if(mCharacter.Collider.direction != 1)
			mCharacter.SetRunColliderBounds();

		// Any height above GroundPosition starts a fall, with the elapsed counter reset.
		if(mCharacter.Transform.position.y > mCharacter.GroundPosition)
		{
			mState = STATE.FALL;
			mElapsedTime = 0.0f;
			mJumpPowor = 4.5f;
			mTimeScale = 17.0f;
			mCharacter.Fall();
		}
		else
		{
			if(mCharacter.Control != Character.CONTROL.NONE)
				mCharacter.Run();
		}
    }
	
	public void Fall()
	{
		var p = mCharacter.Transform.position;
		var addY = 0.0f; 
		mElapsedTime += Time.deltaTime*mTimeScale;
		
		// The step grows each frame: elapsed time is scaled by 17 and the drop is 2.55 times that,
		// so after 0.1 s a frame moves down about 4.3 units.
		addY = -mElapsedTime * 2.55f;
		
		p.y += addY;

		// A step below ground is clamped to ground height. Landing on the water layer starts a
		// dive instead of a run.
		if(mCharacter.GroundPosition >= p.y)
		{
			p.y = mCharacter.GroundPosition;
			
			if(mCharacter.HitLayer == mCharacter.WaterLayer)
			{
				mCharacter.mSwimControler.SetDive();
			}
			else
			{
				mCharacter.Run();
			}
			mState = STATE.RUN;
		}
		mCharacter.Transform.position = p;
	}
	
	public void Process()
	{
		switch(mState)
		{
		case STATE.RUN:
			Run();
			break;
		case STATE.FALL:
			Fall();
			break;
		}
	}
}
