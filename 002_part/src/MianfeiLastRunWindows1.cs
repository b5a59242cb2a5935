public class MianfeiLastRunWindows1 : PopupWindow
{
	public static MianfeiLastRunWindows1 Instance = null;
	public static bool IsLastRuns;

	void Awake()
	{
		Instance = this;
	}
}
