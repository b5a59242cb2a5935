public class OptionWindow : PopupWindow
{
	public static OptionWindow Self = null;

	void Awake()
	{
		Self = this;
	}
}
