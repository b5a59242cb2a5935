/// <summary>
/// Request carrying a character Sid and a OneKeyFull1 flag, sent as ATMLevelupCharacter.
/// </summary>
public class ATMLevelupCharacterReq : Protocol.Protocol
{
	public int Sid;
	public bool OneKeyFull1;

	public override ProtocolID ProtocolID { get { return ProtocolID.ATMLevelupCharacter; } }
}
