/*
 * Carries the event list as DataEventInfo rows and the player's MyEventInfo rows.
 */
using System.Collections.Generic;

public class EventListRes : Protocol.Protocol
{
	public List<DataEventInfo> listEvent;
	public List<MyEventInfo> listMyEvent;

	public override ProtocolID ProtocolID { get { return ProtocolID.EventListRes; } }
}
