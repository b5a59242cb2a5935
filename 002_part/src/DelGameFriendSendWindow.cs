/*
 * Confirms deleting a friend: Show fills the name label from an LBSlot and opens, and Send posts
 * friend/delete for its uid and hides. A reply with ret 1000 hides the friend detail and asks for
 * friend/list, whose answer refills the stored board and the friend list.
 */
using LitJson;
using UnityEngine;

/// <summary>
/// Confirmation before deleting the friend shown on the ready menu; the board is asked again once
/// the server has dropped them.
/// </summary>
public class DelGameFriendSendWindow : PopupWindow
{
	public static DelGameFriendSendWindow Self = null;

	LBSlot mData;
	UILabel mText;

	void Awake()
	{
		Self = this;
		mZ = -40;
	}

	protected override void Start()
	{
		mText = transform.FindChild("Name").GetComponent<UILabel>();

		base.Start();
	}

	/// <summary>
	/// mText is looked up in Start, so Show works only after Start has run.
	/// </summary>
	public void Show(LBSlot info)
	{
		mData = info;
		mText.text = string.Format("要删除好友\"{0}\"吗？", Helper.Substring(mData.name, 9));

		base.Show();
	}

	void Send()
	{
		LFServerManager.Instance.Send("friend/delete", SRUserData.Instance.UserDataId, DeleteCallFunc, "friendId", mData.uid);
		Hide();
	}

	void DeleteCallFunc(string _text)
	{
		// A null reply text ends here with no dialog.
		if (_text == null)
		{
			return;
		}
		JsonData jd = JsonMapper.ToObject(_text);
		if (jd["ret"].ToString() != "1000")
		{
			SysDlg_OK.Push(jd["msg"].ToString(), "错误", "确定", null, 0, SysDlg.TimeoutAction.Yes);
			return;
		}
		OutGameManager.Instance.HideGameFriendDetail();
		LFServerManager.Instance.Send("friend/list", SRUserData.Instance.UserDataId, GetFriendLBDataFinc);
	}

	void GetFriendLBDataFinc(string _text)
	{
		SRUserData.Instance.GetFriendLBDataFinc(_text);
		OutGameManager.Instance.UpdateFriendList();
	}
}
