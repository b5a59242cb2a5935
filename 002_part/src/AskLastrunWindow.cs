public class AskLastrunWindow : PopupWindow
{
	public static AskLastrunWindow Instance = null;

	void Awake()
	{
		Instance = this;
	}
}
