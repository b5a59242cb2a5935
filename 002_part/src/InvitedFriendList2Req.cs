/// <summary>
/// An empty request that carries only its InvitedFriendList2 protocol id.
/// </summary>
public class InvitedFriendList2Req : Protocol.Protocol
{
	public override ProtocolID ProtocolID { get { return ProtocolID.InvitedFriendList2; } }
}
