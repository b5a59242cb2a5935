using UnityEngine;

public class CandymonPickLevelupWindow : PopupWindow
{
	public static CandymonPickLevelupWindow Self = null;

	void Awake()
	{
		Self = this;
	}

	public void Ok(GameObject go)
	{
		throw new System.NotImplementedException("skeleton");
	}
}
