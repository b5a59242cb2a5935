using UnityEngine;

/// <summary>
/// The jet bubble (rocket item, soda booster, start and after-fever dashes): for its time the
/// runner goes twice as fast and breaks every hurdle it meets (its HurdleDestroyer).
/// </summary>
public class JetBubbleControler
{
	HurdleDestroyer mDestroyer;
	float mTime;

	public JetBubbleControler(HurdleDestroyer destroyer)
	{
		mDestroyer = destroyer;
	}

	public bool IsIng
	{
		get { return mTime > 0f; }
	}

	public void Begin(float time)
	{
		mTime = Mathf.Max(mTime, time);
		mDestroyer.gameObject.SetActive(true);
	}

	public void Process()
	{
		if (!IsIng)
			return;
		mTime -= Time.deltaTime;
		if (!IsIng)
			mDestroyer.gameObject.SetActive(false);
	}
}
