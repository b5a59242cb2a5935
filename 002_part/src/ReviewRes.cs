/// <summary>
/// The review reward reply; OnReview sets the account's coin to MyCoin.
/// </summary>
public class ReviewRes : Protocol.Protocol
{
	public int MyCoin;

	public override ProtocolID ProtocolID { get { return ProtocolID.ReviewRes; } }
}
