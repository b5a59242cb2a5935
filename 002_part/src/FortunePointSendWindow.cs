using UnityEngine;

/// <summary>
/// Confirmation before sending the friend shown on the ready menu an energy candy, the gift the
/// send button there stands for; the reply is handled as CandySendWindow's.
/// </summary>
public class FortunePointSendWindow : PopupWindow
{
	public static FortunePointSendWindow Self = null;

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

	public void Show(LBSlot info)
	{
		mData = info;
		mText.text = string.Format("要送给\"{0}\"\n一个能量糖果吗？", Helper.Substring(mData.name, 9));

		base.Show();
	}

	void Send()
	{
		LFServerManager.Instance.Send("friend/sendphy", SRUserData.Instance.UserDataId, CandySendWindow.Self.SendCallFunc, "friendId", mData.uid);
		Hide();
	}
}
