/*
 * Show keeps the friend's uid and puts a name of at most 9 characters in the text. Send posts
 * "friend/sendphy" with that uid, and SendCallFunc handles the server's reply.
 */
using LitJson;
using UnityEngine;

/// <summary>
/// Confirmation before sending a friend an energy candy; it reaches them as a candy mail.
/// </summary>
public class CandySendWindow : PopupWindow
{
	public static CandySendWindow Self = null;

	int mUid;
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

	public void Show(int uid, string name)
	{
		mUid = uid;
		mText.text = string.Format("要送给\"{0}\"\n一个能量糖果吗？", Helper.Substring(name, 9));

		base.Show();
	}

	void Send()
	{
		LFServerManager.Instance.Send("friend/sendphy", SRUserData.Instance.UserDataId, SendCallFunc, "friendId", mUid.ToString());
		// The window hides right after sending; the result arrives later through SendCallFunc.
		Hide();
	}

	public void SendCallFunc(string _text)
	{
		if (_text == null)
		{
			// A null reply ends the exchange with no message.
			return;
		}
		JsonData jd = JsonMapper.ToObject(_text);
		if (jd["ret"].ToString() == "1000")
		{
			SendOkWindow.Self.Show("已送出能量糖果");
		}
		else
		{
			SysDlg_OK.Push(jd["msg"].ToString(), "错误", "确定", null, 0, SysDlg.TimeoutAction.Yes);
		}
	}
}
