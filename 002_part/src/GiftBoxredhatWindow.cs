public class GiftBoxredhatWindow : PopupWindow
{
	public static GiftBoxredhatWindow Self = null;
	public bool redhat;

	void Awake()
	{
		Self = this;
	}
}
