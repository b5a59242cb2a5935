/// <summary>
/// Login reply with a Suid and a coupon_no flag.
/// </summary>
public class AuthRes : Protocol.Protocol
{
	public long Suid;
	public bool coupon_no;

	public override ProtocolID ProtocolID { get { return ProtocolID.AuthRes; } }
}
