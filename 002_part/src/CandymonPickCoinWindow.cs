using UnityEngine;

/// <summary>
/// A pet draw gave a pet already at the top level; it was paid out in coins.
/// </summary>
public class CandymonPickCoinWindow : PopupWindow
{
	public static CandymonPickCoinWindow Self = null;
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
