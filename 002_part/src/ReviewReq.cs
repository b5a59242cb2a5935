/// <summary>
/// The review reward request, whose only field is ver.
/// </summary>
public class ReviewReq : Protocol.Protocol
{
	public int ver;

	public override ProtocolID ProtocolID { get { return ProtocolID.Review; } }
}
