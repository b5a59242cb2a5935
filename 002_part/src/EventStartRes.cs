/// <summary>
/// An empty reply that carries only its EventStartRes protocol id.
/// </summary>
public class EventStartRes : Protocol.Protocol
{
	public override ProtocolID ProtocolID { get { return ProtocolID.EventStartRes; } }
}
