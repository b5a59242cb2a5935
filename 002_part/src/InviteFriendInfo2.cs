/*
 * An invited friend's suid, nickname, portrait, block type and invite date.
 */
using System;

public class InviteFriendInfo2
{
	public long Suid;
	public string Nickname;
	public string portrait_url;
	public byte friendblocktype;
	public DateTime invite_date;
}
