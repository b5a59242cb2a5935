/// <summary>
/// A friend's suid, nickname, portrait address, block type and kkafriend value.
/// </summary>
public class FriendInfo
{
	public long Suid;
	public string Nickname;
	public string portrait_url;
	public byte friendblocktype;
	public int kkafriend;
}
