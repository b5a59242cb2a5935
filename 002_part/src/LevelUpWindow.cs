using UnityEngine;

/// <summary>
/// The level the run's XP reached, shown from the result's OK; closing it goes on with the OK.
/// </summary>
public class LevelUpWindow : PopupWindow
{
	public static LevelUpWindow Self = null;

	UILabel mLevel;

	void Awake()
	{
		Self = this;
		mLevel = transform.FindChild("Level").GetComponent<UILabel>();
	}

	public override void Show()
	{
		mLevel.text = Account.Instance.Level.ToString();
		base.Show();
	}

	void Ok()
	{
		Hide();
		ResultWindow.Self.Ok();
	}
}
