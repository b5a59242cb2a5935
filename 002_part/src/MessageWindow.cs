using UnityEngine;

/// <summary>
/// A notice with a title, a text and one action button (its font sprite names the action); the
/// action calls functionName on target. The close button hides it. y places the buttons below
/// texts of different lengths.
/// </summary>
public class MessageWindow : PopupWindow
{
	public static MessageWindow Self = null;

	UILabel mTitle;
	UILabel mText;
	Transform mButtons;
	UISprite mButtonFont;
	GameObject mTarget;
	string mFunctionName;

	void Awake()
	{
		Self = this;
		mTitle = transform.FindChild("Title").GetComponent<UILabel>();
		mText = transform.FindChild("Text").GetComponent<UILabel>();
		mButtons = transform.FindChild("Buttons");
		mButtonFont = transform.FindChild("Buttons/OkButton/Font").GetComponent<UISprite>();
	}

	public void Show(string title, string text, GameObject target, string functionName, float y, string buttonSprite)
	{
		mTitle.text = title;
		mText.text = text;
		mTarget = target;
		mFunctionName = functionName;
		mButtons.localPosition = new Vector3(0f, y, 0f);
		mButtonFont.spriteName = buttonSprite;
		mButtonFont.MakePixelPerfect();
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
