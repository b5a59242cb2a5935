public class MyBestWindow : PopupWindow
{
	public static MyBestWindow Self = null;

	void Awake()
	{
		Self = this;
	}
}
