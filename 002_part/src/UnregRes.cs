/// <summary>
/// A protocol message with no fields, identified as ProtocolID.UnregRes.
/// </summary>
public class UnregRes : Protocol.Protocol
{
	public override ProtocolID ProtocolID { get { return ProtocolID.UnregRes; } }
}
