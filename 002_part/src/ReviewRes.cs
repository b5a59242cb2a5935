public class ReviewRes : Protocol.Protocol
{
	public override ProtocolID ProtocolID { get { return ProtocolID.ReviewRes; } }
}
