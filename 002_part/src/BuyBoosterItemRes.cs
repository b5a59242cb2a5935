/// <summary>
/// Booster purchase reply: the booster Sid, its count, and the coin and fortune-point balances.
/// </summary>
public class BuyBoosterItemRes : Protocol.Protocol
{
	public int Sid;
	public int MyFortunePoint;
	public int MyCoin;
	public int BoosterCount;

	public override ProtocolID ProtocolID { get { return ProtocolID.BuyBoosterItemRes; } }
}
