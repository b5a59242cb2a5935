/// <summary>
/// A protocol message with no fields, identified as SelectCandymonRes.
/// </summary>
public class SelectCandymonRes : Protocol.Protocol
{
	public override ProtocolID ProtocolID { get { return ProtocolID.SelectCandymonRes; } }
}
