/*
 * Popup whose Ok handler hides it and marks it confirmed; HideTrue then opens the character shop
 * only if that mark is set, and Show clears it.
 */
using UnityEngine;

public class WalktagWindow : PopupWindow
{
	public static WalktagWindow Self = null;
	UILabel mText;
	bool mIsOk;
	void Awake()
	{
		Self = this;
		mText = transform.FindChild("Desc").GetComponent<UILabel>();
	}
	
	protected override void Start()
	{
		mZ = -11.0f;
		base.Start();
	}
	public override void Show()
	{
		base.Show();
		mIsOk = false;
	}
	
	public override void HideTrue()
	{
		base.HideTrue();
		if(mIsOk){
			OutGameManager.Instance.GoCharacterShop();
		}
	}
	void Ok()
	{
		Hide();
		mIsOk = true;
	}
}
