/// <summary>
/// A protocol message with one Sid, identified as ProtocolID.SelectCharacter.
/// </summary>
public class SelectCharacterReq : Protocol.Protocol
{
	public int Sid;

	public override ProtocolID ProtocolID { get { return ProtocolID.SelectCharacter; } }
}
