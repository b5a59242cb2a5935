/// <summary>
/// A protocol message with one Sid, identified as ProtocolID.SetNextCharacterRes.
/// </summary>
public class SetNextCharacterRes : Protocol.Protocol
{
	public int Sid;

	public override ProtocolID ProtocolID { get { return ProtocolID.SetNextCharacterRes; } }
}
