using UnityEngine;

public class OkWindow : PopupWindow
{
	public static OkWindow Self = null;

	void Awake()
	{
		Self = this;
	}

	public void Show(string text, float y, GameObject target = null, string functionName = null)
	{
		throw new System.NotImplementedException("skeleton");
	}
}
