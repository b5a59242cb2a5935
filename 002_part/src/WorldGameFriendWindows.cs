public class WorldGameFriendWindows : PopupWindow
{
	public static WorldGameFriendWindows Self = null;

	void Awake()
	{
		Self = this;
	}
}
