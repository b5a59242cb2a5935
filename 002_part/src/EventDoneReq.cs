/// <summary>
/// A request that names, by index, the event to mark done.
/// </summary>
public class EventDoneReq : Protocol.Protocol
{
	public int eventidx;

	public override ProtocolID ProtocolID { get { return ProtocolID.EventDone; } }
}
