/// <summary>
/// The world board: its GameFriendSlot rows draw SRUserData.mWorldLBData, which ShowWorldFriend
/// builds anew before each show, so the rows are redrawn on show.
/// </summary>
public class WorldGameFriendWindows : PopupWindow
{
	public static WorldGameFriendWindows Self = null;

	void Awake()
	{
		Self = this;
	}

	public override void Show()
	{
		OutGameManager.Instance.UpdateWorldList();
		base.Show();
	}
}
