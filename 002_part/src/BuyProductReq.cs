/// <summary>
/// Request naming a shop product by Sid, sent as BuyProduct.
/// </summary>
public class BuyProductReq : Protocol.Protocol
{
	public int Sid;

	public override ProtocolID ProtocolID { get { return ProtocolID.BuyProduct; } }
}
