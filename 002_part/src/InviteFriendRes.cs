/// <summary>
/// An empty reply that carries only its InviteFriendRes protocol id.
/// </summary>
public class InviteFriendRes : Protocol.Protocol
{
	public override ProtocolID ProtocolID { get { return ProtocolID.InviteFriendRes; } }
}
