/// <summary>
/// A protocol message with no fields, identified as SetMsgBlockRes.
/// </summary>
public class SetMsgBlockRes : Protocol.Protocol
{
	public override ProtocolID ProtocolID { get { return ProtocolID.SetMsgBlockRes; } }
}
