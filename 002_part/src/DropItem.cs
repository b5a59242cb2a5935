using UnityEngine;

/// <summary>
/// An item thrown out of a hurdle: it flies up by mJumpPowor and sideways by mDirection, falls back
/// to mLimitY and stays there. It is in the level from the throw, so it can be taken in the air.
/// </summary>
public class DropItem : MonoBehaviour
{
	const float Gravity = 1500f;

	public float mDirection;
	public float mJumpPowor;
	public float mLimitY;

	float mSpeedY;
	bool mDropping;
	bool mBounce;

	/// <summary>
	/// With bounce, the item jumps once more, half as high, where it lands.
	/// </summary>
	public void Drop(bool bounce)
	{
		mSpeedY = mJumpPowor * 100f;
		mBounce = bounce;
		mDropping = true;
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
			mSpeedY = mJumpPowor * 50f;
			mDropping = mBounce;
			mBounce = false;
		}
		transform.position = pos;
	}
}
