public class MianFeiLastRunWindows : PopupWindow
{
	public static MianFeiLastRunWindows Instance = null;

	void Awake()
	{
		Instance = this;
	}
}
