using UnityEngine;

/// <summary>
/// A pet draw gave a pet already owned, which went up a level.
/// </summary>
public class CandymonPickLevelupWindow : PopupWindow
{
	public static CandymonPickLevelupWindow Self = null;
	UILabel mName;
	UILabel mLevel;

	void Awake()
	{
		Self = this;
		mName = transform.FindChild("Name").GetComponent<UILabel>();
		mLevel = transform.FindChild("Level").GetComponent<UILabel>();
	}

	public void Show(SysTable.PARTNER data, int level)
	{
		mName.text = data.Name;
		mLevel.text = "LV." + level;
		base.Show();
	}

	public void Ok(GameObject go)
	{
		Hide();
	}
}
