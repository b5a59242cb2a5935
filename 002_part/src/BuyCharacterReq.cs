/// <summary>
/// Request naming the character to buy by Sid, sent as BuyCharacter.
/// </summary>
public class BuyCharacterReq : Protocol.Protocol
{
	public int Sid;

	public override ProtocolID ProtocolID { get { return ProtocolID.BuyCharacter; } }
}
