/// <summary>
/// Empty reply, identified only by its ProtocolID, AcceptFriendRes.
/// </summary>
public class AcceptFriendRes : Protocol.Protocol
{
	public override ProtocolID ProtocolID { get { return ProtocolID.AcceptFriendRes; } }
}
