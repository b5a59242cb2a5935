using UnityEngine;

public class AddFriendWindow : PopupWindow
{
	public static AddFriendWindow Self = null;
	public GameObject mInviteEmptyRoot;

	void Awake()
	{
		Self = this;
	}

	public void ShowTab(string tabName)
	{
		throw new System.NotImplementedException("skeleton");
	}

	public void SetDetailInfo(InviteFriendInfo2 info)
	{
		throw new System.NotImplementedException("skeleton");
	}

	public void SetDetailInfo(UserInfo_Lite info)
	{
		throw new System.NotImplementedException("skeleton");
	}
}
