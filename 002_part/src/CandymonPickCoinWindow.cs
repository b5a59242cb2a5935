using UnityEngine;

public class CandymonPickCoinWindow : PopupWindow
{
	public static CandymonPickCoinWindow Self = null;

	void Awake()
	{
		Self = this;
	}

	public void Ok(GameObject go)
	{
		throw new System.NotImplementedException("skeleton");
	}
}
