using System;

/// <summary>
/// A friend request waiting in the mail box.
/// </summary>
public class FriendRequistSlot
{
	public string _id;
	public string fromUserId;
	public string fromGameName;
	public string msgContent;
	public int fromHeadIcon;
	public DateTime times;
}
