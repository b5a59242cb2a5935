/// <summary>
/// Reply with the character Sid and the coin, diamond and fortune-point balances.
/// </summary>
public class BuyCharacterRes : Protocol.Protocol
{
	public int Sid;
	public int MyCoin;
	public int MyDiamond;
	public int MyFortunePoint;

	public override ProtocolID ProtocolID { get { return ProtocolID.BuyCharacterRes; } }
}
