public class GiftBox1yuanWindow : PopupWindow
{
	public static GiftBox1yuanWindow Self = null;
	public bool superlight;

	void Awake()
	{
		Self = this;
	}
}
