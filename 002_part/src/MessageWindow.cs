using UnityEngine;

public class MessageWindow : PopupWindow
{
	public static MessageWindow Self = null;

	void Awake()
	{
		Self = this;
	}

	public void Show(string title, string text, GameObject target, string functionName, float y, string buttonSprite)
	{
		throw new System.NotImplementedException("skeleton");
	}
}
