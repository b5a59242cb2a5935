/// <summary>
/// A request that names, by suid, the user to invite as a friend.
/// </summary>
public class InviteFriendReq : Protocol.Protocol
{
	public long InviteSuid;

	public override ProtocolID ProtocolID { get { return ProtocolID.InviteFriend; } }
}
