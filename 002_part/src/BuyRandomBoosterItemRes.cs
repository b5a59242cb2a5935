/// <summary>
/// Reply with the random booster's Sid and the coin and fortune-point balances.
/// </summary>
public class BuyRandomBoosterItemRes : Protocol.Protocol
{
	public int MyCoin;
	public int MyFortunePoint;
	public int Sid;

	public override ProtocolID ProtocolID { get { return ProtocolID.BuyRandomBoosterItemRes; } }
}
