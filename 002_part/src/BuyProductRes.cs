/// <summary>
/// Product purchase reply: the Sid and the coin, diamond, energy-candy and fortune-point balances.
/// </summary>
public class BuyProductRes : Protocol.Protocol
{
	public int Sid;
	public int MyCoin;
	public int MyDiamond;
	public int MyEnergyCandy;
	public int MyFortunePoint;

	public override ProtocolID ProtocolID { get { return ProtocolID.BuyProductRes; } }
}
