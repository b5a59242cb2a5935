public class GiftBoxVipWindow : PopupWindow
{
	public static GiftBoxVipWindow Self = null;

	void Awake()
	{
		Self = this;
	}
}
