public class GiftBoxNewplayerWindow : PopupWindow
{
	public static GiftBoxNewplayerWindow Self = null;

	void Awake()
	{
		Self = this;
	}
}
