/*
 * Reply whose whole payload is a plain list of int entries.
 */
using System.Collections.Generic;

public class AchiListRes : Protocol.Protocol
{
	public List<int> infos;

	public override ProtocolID ProtocolID { get { return ProtocolID.AchiListRes; } }
}
