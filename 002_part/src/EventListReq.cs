/// <summary>
/// A request for the event list that carries a version number, ver.
/// </summary>
public class EventListReq : Protocol.Protocol
{
	public int ver;

	public override ProtocolID ProtocolID { get { return ProtocolID.EventList; } }
}
