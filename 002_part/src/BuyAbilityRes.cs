/// <summary>
/// Reply to an ability purchase: the coin balance and all four ability levels.
/// </summary>
public class BuyAbilityRes : Protocol.Protocol
{
	public int AbilityType;
	public int MyCoin;
	public int PointUpLevel;
	public int ExpUpLevel;
	public int PowerUpLevel;
	public int CcTimeLevel;

	public override ProtocolID ProtocolID { get { return ProtocolID.BuyAbilityRes; } }
}
