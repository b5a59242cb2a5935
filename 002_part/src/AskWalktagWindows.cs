public class AskWalktagWindows : PopupWindow
{
	public static AskWalktagWindows Instance = null;
	public static bool IsShowfuhuo;

	void Awake()
	{
		Instance = this;
	}
}
