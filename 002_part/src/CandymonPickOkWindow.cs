using UnityEngine;

public class CandymonPickOkWindow : PopupWindow
{
	public static CandymonPickOkWindow Self = null;

	void Awake()
	{
		Self = this;
	}

	public void Ok(GameObject go)
	{
		throw new System.NotImplementedException("skeleton");
	}
}
