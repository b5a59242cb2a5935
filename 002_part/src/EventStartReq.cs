/// <summary>
/// A request that names, by index, the event to start.
/// </summary>
public class EventStartReq : Protocol.Protocol
{
	public int eventidx;

	public override ProtocolID ProtocolID { get { return ProtocolID.EventStart; } }
}
