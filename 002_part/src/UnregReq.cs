/// <summary>
/// A protocol message with no fields, identified as ProtocolID.Unreg.
/// </summary>
public class UnregReq : Protocol.Protocol
{
	public override ProtocolID ProtocolID { get { return ProtocolID.Unreg; } }
}
