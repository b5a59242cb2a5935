/// <summary>
/// An empty reply that carries only its EventDoneRes protocol id.
/// </summary>
public class EventDoneRes : Protocol.Protocol
{
	public override ProtocolID ProtocolID { get { return ProtocolID.EventDoneRes; } }
}
