/// <summary>
/// A protocol message with one Sid, identified as ProtocolID.UseBoosterItem.
/// </summary>
public class UseBoosterItemReq : Protocol.Protocol
{
	public int Sid;

	public override ProtocolID ProtocolID { get { return ProtocolID.UseBoosterItem; } }
}
