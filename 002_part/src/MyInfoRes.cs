/// <summary>
/// A reply carrying the profile built by MakeMyInfo.
/// </summary>
public class MyInfoRes : Protocol.Protocol
{
	public MyInfo myInfo;

	public override ProtocolID ProtocolID { get { return ProtocolID.MyInfoRes; } }
}
