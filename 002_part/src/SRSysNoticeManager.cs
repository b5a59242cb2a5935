using UnityEngine;

/// <summary>
/// The game's notices (SRUserData.mSysNoticeDatas, from the server's notice list), one page a
/// notice; shown after the attendance window when there are any.
/// </summary>
public class SRSysNoticeManager : PopupWindow
{
	public static SRSysNoticeManager Self = null;

	UILabel mContent;
	int mIndex;

	void Awake()
	{
		Self = this;
		mContent = transform.FindChild("Content").GetComponent<UILabel>();
	}

	public override void Show()
	{
		if (SRUserData.Instance.mSysNoticeDatas == null || SRUserData.Instance.mSysNoticeDatas.Count == 0)
		{
			return;
		}
		mIndex = 0;
		mContent.text = SRUserData.Instance.mSysNoticeDatas[0]["content"].ToString();
		base.Show();
	}

	void Next()
	{
		if (++mIndex >= SRUserData.Instance.mSysNoticeDatas.Count)
		{
			Hide();
			return;
		}
		mContent.text = SRUserData.Instance.mSysNoticeDatas[mIndex]["content"].ToString();
	}
}
