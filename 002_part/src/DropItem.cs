using UnityEngine;

/// <summary>
/// An item thrown out of a hurdle: it flies up by mJumpPowor and sideways by mDirection and falls
/// back to mLimitY, where it stays. It moves with the level from the throw, so it can be taken in
/// the air.
/// </summary>
public class DropItem : MonoBehaviour
{
	const float Gravity = 1500f;

	public float mDirection;
	public float mJumpPowor;
	public float mLimitY;

	float mSpeedY;
	bool mDropping;

	/// <summary>
	/// inLevel: the level moves the item already; otherwise it is given to the level here.
	/// </summary>
	public void Drop(bool inLevel)
	{
		mSpeedY = mJumpPowor * 100f;
		mDropping = true;
		if (!inLevel)
			LevelViewer.Self.MakeManaged(gameObject);
	}

	void Update()
	{
		if (!mDropping)
			return;
		Vector3 pos = transform.position;
		pos.x += mDirection * 400f * Time.deltaTime;
		pos.y += mSpeedY * Time.deltaTime;
		mSpeedY -= Gravity * Time.deltaTime;
		if (pos.y <= mLimitY && mSpeedY < 0f)
		{
			pos.y = mLimitY;
			mDropping = false;
		}
		transform.position = pos;
	}
}
