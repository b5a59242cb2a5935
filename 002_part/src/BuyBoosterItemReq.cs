/// <summary>
/// Request naming the booster to buy by Sid, sent as BuyBoosterItem.
/// </summary>
public class BuyBoosterItemReq : Protocol.Protocol
{
	public int Sid;

	public override ProtocolID ProtocolID { get { return ProtocolID.BuyBoosterItem; } }
}
