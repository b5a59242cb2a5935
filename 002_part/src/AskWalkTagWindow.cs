public class AskWalkTagWindow : PopupWindow
{
	public static AskWalkTagWindow Instance = null;
	public static bool Isaskwalktag;

	void Awake()
	{
		Instance = this;
	}
}
