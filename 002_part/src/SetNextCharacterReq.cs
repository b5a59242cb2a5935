/// <summary>
/// A protocol message with one Sid, identified as ProtocolID.SetNextCharacter.
/// </summary>
public class SetNextCharacterReq : Protocol.Protocol
{
	public int Sid;

	public override ProtocolID ProtocolID { get { return ProtocolID.SetNextCharacter; } }
}
