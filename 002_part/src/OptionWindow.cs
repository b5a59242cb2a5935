using UnityEngine;

/// <summary>
/// Settings: music, sound effects, push notifications and high-quality graphics, each a checkbox
/// whose change GameSettings saves and applies at once; the ways to support and to withdrawal; the guide and gift codes.
/// </summary>
public class OptionWindow : PopupWindow
{
	public static OptionWindow Self = null;

	UICheckbox mBgm;
	UICheckbox mSfx;
	UICheckbox mPush;
	UICheckbox mHighSpec;

	void Awake()
	{
		Self = this;
		mBgm = FindCheckbox("Bgm", "OnBgm");
		mSfx = FindCheckbox("Sfx", "OnSfx");
		mPush = FindCheckbox("Push", "OnPush");
		mHighSpec = FindCheckbox("HighSpec", "OnHighSpec");
	}

	UICheckbox FindCheckbox(string name, string functionName)
	{
		UICheckbox checkbox = transform.FindChild(name).GetComponent<UICheckbox>();
		checkbox.eventReceiver = gameObject;
		checkbox.functionName = functionName;
		return checkbox;
	}

	public override void Show()
	{
		mBgm.isChecked = GameSettings.BgmOn;
		mSfx.isChecked = GameSettings.SfxOn;
		mPush.isChecked = GameSettings.PushNotifications;
		mHighSpec.isChecked = GameSettings.HighSpec;
		base.Show();
	}

	void OnBgm(bool on)
	{
		GameSettings.BgmOn = on;
	}

	void OnSfx(bool on)
	{
		GameSettings.SfxOn = on;
	}

	void OnPush(bool on)
	{
		GameSettings.PushNotifications = on;
	}

	void OnHighSpec(bool on)
	{
		GameSettings.HighSpec = on;
	}

	void ShowQnA()
	{
		QnAWindow.Self.Show();
	}

	void ShowGameOut()
	{
		GameOutWindow.Self.Show();
	}

	void ShowTutorial()
	{
		TutorialWindow.Self.Show();
	}

	void ShowGiftCode()
	{
		SRGiftCodeWindow.Self.Show();
	}
}
