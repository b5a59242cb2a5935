/// <summary>
/// A protocol message with no fields, identified as SelectCharacterRes.
/// </summary>
public class SelectCharacterRes : Protocol.Protocol
{
	public override ProtocolID ProtocolID { get { return ProtocolID.SelectCharacterRes; } }
}
