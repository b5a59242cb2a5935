using UnityEngine;

public class DropItem : MonoBehaviour
{
	public float mDirection;
	public float mJumpPowor;
	public float mLimitY;

	public void Drop(bool flag)
	{
		throw new System.NotImplementedException("skeleton");
	}
}
