/// <summary>
/// Asks to raise the owned character with this Sid one level for coins.
/// </summary>
public class LevelUpCharacterReq : Protocol.Protocol
{
	public int Sid;

	public override ProtocolID ProtocolID { get { return ProtocolID.LevelUpCharacter; } }
}
