/// <summary>
/// In water: landing in it the runner dives and swims along it, lying down; it runs again where the
/// water ends under it, or is back in the air once it jumps out.
/// </summary>
public class SwimControler
{
	Character mCharacter;
	RunControler mRunControler;
	bool mIng;

	public SwimControler(Character character, RunControler runControler)
	{
		mCharacter = character;
		mRunControler = runControler;
	}

	public bool IsIng
	{
		get { return mIng; }
	}

	public void SetDive()
	{
		mIng = true;
		mCharacter.Collider.direction = 0;
		FXManager.Instance.Play("fx/enter water", mCharacter.Transform.position, false);
		CCSound.Play("character_dive");
	}

	public void Process()
	{
		if (mCharacter.Transform.position.y > mCharacter.GroundPosition)
		{
			mIng = false;
		}
		else if (mCharacter.HitLayer != mCharacter.WaterLayer)
		{
			mIng = false;
			mRunControler.SetRun();
		}
	}
}
