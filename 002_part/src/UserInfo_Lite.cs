/*
 * A plain user record; friendblocktype holds eFriendBlockType bits.
 */
using System;

public class UserInfo_Lite
{
	public long Suid;
	public string Nickname;
	public string portrait_url;
	public byte friendblocktype;
	public DateTime lastplay_date;
	public int level;
}
