public class SRSysNoticeManager : PopupWindow
{
	public static SRSysNoticeManager Self = null;

	void Awake()
	{
		Self = this;
	}
}
