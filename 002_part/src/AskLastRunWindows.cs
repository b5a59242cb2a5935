public class AskLastRunWindows : PopupWindow
{
	public static AskLastRunWindows Instance = null;

	void Awake()
	{
		Instance = this;
	}
}
