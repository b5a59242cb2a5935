using UnityEngine;

/// <summary>
/// Fever: for its time the runner cannot be hurt, hurdles ahead turn into coins (the runner's
/// HurdleUpgrader) and a line of fever candies comes; the fever bar empties as it runs.
/// </summary>
public class FeverControler
{
	Character mCharacter;
	HurdleUpgrader mUpgrader;
	float mTime;
	float mLength;

	public FeverControler(Character character, HurdleUpgrader upgrader)
	{
		mCharacter = character;
		mUpgrader = upgrader;
	}

	public bool IsIng
	{
		get { return mTime > 0f; }
	}

	public void Begin(float time)
	{
		mTime = mLength = time;
		mUpgrader.Active(true);
		CCShape shape = CCShapeSet.Get("fever_line");
		ShapeSpawner.SpawnShape(shape, 800f, mCharacter.GroundPosition, shape.Width, ShapeSpawner.Pattern.BottomToTop);
		CCSound.Play("fever_start");
	}

	public void Process()
	{
		if (!IsIng)
			return;
		mTime -= Time.deltaTime;
		InGameManager.Self.SetFeverPercentage(Mathf.Max(mTime, 0f) / mLength * 100f);
		if (!IsIng)
		{
			mUpgrader.Active(false);
			mCharacter.EndFever();
		}
	}
}
