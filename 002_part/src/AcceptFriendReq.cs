/// <summary>
/// Friend-invite answer naming the inviter by nickname and Suid, with a short Accept code.
/// </summary>
public class AcceptFriendReq : Protocol.Protocol
{
	public string InviteNickname;
	public long InviteSuid;
	public short Accept;

	public override ProtocolID ProtocolID { get { return ProtocolID.AcceptFriend; } }
}
