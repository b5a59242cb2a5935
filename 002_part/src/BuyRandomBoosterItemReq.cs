/// <summary>
/// Request with no fields; its ProtocolID alone asks for a random booster.
/// </summary>
public class BuyRandomBoosterItemReq : Protocol.Protocol
{
	public override ProtocolID ProtocolID { get { return ProtocolID.BuyRandomBoosterItem; } }
}
