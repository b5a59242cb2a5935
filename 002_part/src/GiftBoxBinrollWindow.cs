public class GiftBoxBinrollWindow : PopupWindow
{
	public static GiftBoxBinrollWindow Self = null;
	public bool binroll;

	void Awake()
	{
		Self = this;
	}
}
