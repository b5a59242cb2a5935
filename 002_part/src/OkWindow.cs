using UnityEngine;

/// <summary>
/// A notice with one OK button at y below its text; OK hides it, then calls functionName on
/// target when one is given.
/// </summary>
public class OkWindow : PopupWindow
{
	public static OkWindow Self = null;

	UILabel mText;
	Transform mOkButton;
	GameObject mTarget;
	string mFunctionName;

	void Awake()
	{
		Self = this;
		mText = transform.FindChild("Text").GetComponent<UILabel>();
		mOkButton = transform.FindChild("OkButton");
	}

	public void Show(string text, float y, GameObject target = null, string functionName = null)
	{
		mText.text = text;
		mOkButton.localPosition = new Vector3(0f, y, 0f);
		mTarget = target;
		mFunctionName = functionName;
		Show();
	}

	void Ok()
	{
		Hide();
		if (mTarget != null && !string.IsNullOrEmpty(mFunctionName))
		{
			mTarget.SendMessage(mFunctionName);
		}
	}
}
