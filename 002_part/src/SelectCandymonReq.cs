/// <summary>
/// A protocol message with one Sid, identified as ProtocolID.SelectCandymon.
/// </summary>
public class SelectCandymonReq : Protocol.Protocol
{
	public int Sid;

	public override ProtocolID ProtocolID { get { return ProtocolID.SelectCandymon; } }
}
