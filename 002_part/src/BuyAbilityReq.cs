/// <summary>
/// Request naming an ability by its int AbilityType, sent as BuyAbility.
/// </summary>
public class BuyAbilityReq : Protocol.Protocol
{
	public int AbilityType;

	public override ProtocolID ProtocolID { get { return ProtocolID.BuyAbility; } }
}
