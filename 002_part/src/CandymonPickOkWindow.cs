using UnityEngine;

/// <summary>
/// A pet draw gave a pet not owned before.
/// </summary>
public class CandymonPickOkWindow : PopupWindow
{
	public static CandymonPickOkWindow Self = null;
	UILabel mName;

	void Awake()
	{
		Self = this;
		mName = transform.FindChild("Name").GetComponent<UILabel>();
	}

	public void Show(SysTable.PARTNER data)
	{
		mName.text = data.Name;
		base.Show();
	}

	public void Ok(GameObject go)
	{
		Hide();
	}
}
