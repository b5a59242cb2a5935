using UnityEngine;

/// <summary>
/// First entry: the new player names themselves and picks an avatar (SRPlayerHeadSlot2 slots).
/// Enter keeps both as the profile window and the avatar picker do, and ends the first-entry guide.
/// </summary>
public class CreateUserWindow : PopupWindow
{
	public static CreateUserWindow Self = null;
	public int m_SelHeadId;
	UIInput mInput;

	void Awake()
	{
		Self = this;
		mInput = transform.FindChild("Input").GetComponent<UIInput>();
	}

	public void SelHead(int headId)
	{
		m_SelHeadId = headId;
	}

	void Enter()
	{
		string name = mInput.text.Trim();
		if (Helper.checkName(name))
		{
			SysDlg_OK.Push(StringTable.Get(1166), "错误", "确定", null, 0f, SysDlg.TimeoutAction.Yes);
			return;
		}
		if (name.Length == 0)
		{
			SysDlg_OK.Push(StringTable.Get(1167), "错误", "确定", null, 0f, SysDlg.TimeoutAction.Yes);
			return;
		}
		Hide();
		NetModuleLocal.db.Nickname = name;
		NetModuleLocal.db.UserHeadId = m_SelHeadId;
		NetModuleLocal.db.Save();
		LFServerManager.Instance.Send("user/update", SRUserData.Instance.UserDataId, null, "gameName", name, "headIcon", m_SelHeadId.ToString());
		Account.Instance.MyInfo.Nickname = name;
		SRUserData.Instance.UserHeadId = m_SelHeadId;
		SRUserData.Instance.GetFriendLBDataFinc(null);
		OutGameManager.Instance.UpdateFriendList();
		GameSystem.Guide = false;
	}
}
