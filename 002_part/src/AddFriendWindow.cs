using UnityEngine;

/// <summary>
/// The game-friend window: tabs of recommended players (RecommandFriendSlot) and of invites
/// received (InviteFriendSlot, with a note when there is none), and a panel with the details of
/// the row last clicked.
/// </summary>
public class AddFriendWindow : PopupWindow
{
	public static AddFriendWindow Self = null;
	public GameObject mInviteEmptyRoot;

	UILabel mDetailName;
	UIProfileImage mDetailPhoto;

	void Awake()
	{
		Self = this;
		mInviteEmptyRoot = transform.FindChild("Tab2/Empty").gameObject;
		mDetailName = transform.FindChild("Detail/Name").GetComponent<UILabel>();
		mDetailPhoto = transform.FindChild("Detail/Photo").GetComponent<UIProfileImage>();
	}

	/// <summary>
	/// Shows the tab of this name and hides the others; the invites received are asked for again.
	/// </summary>
	public void ShowTab(string tabName)
	{
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform tab = transform.GetChild(i);
			if (tab.name.StartsWith("Tab"))
			{
				tab.gameObject.SetActive(tab.name == tabName);
			}
		}
		NetReqWindow.Request(new InvitedFriendList2Req(), NetReqWindow.Self.OnInvitedFriendList);
	}

	public void SetDetailInfo(InviteFriendInfo2 info)
	{
		SetDetail(info.Nickname, info.portrait_url);
	}

	public void SetDetailInfo(UserInfo_Lite info)
	{
		SetDetail(info.Nickname, info.portrait_url);
	}

	void SetDetail(string nickname, string portraitUrl)
	{
		Helper.SetUILabelText(ref mDetailName, nickname, 190);
		mDetailPhoto.TextureName = portraitUrl;
	}
}
