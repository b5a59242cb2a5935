/// <summary>
/// A profile request; the local server first refills energy candies and checks the weekly reset.
/// </summary>
public class MyInfoReq : Protocol.Protocol
{
	public override ProtocolID ProtocolID { get { return ProtocolID.MyInfo; } }
}
