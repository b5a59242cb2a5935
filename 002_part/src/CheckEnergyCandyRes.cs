/*
 * Carries an EnergyCandyInfo record and a server date, tagged CheckEnergyCandyRes.
 */
using System;

public class CheckEnergyCandyRes : Protocol.Protocol
{
	public EnergyCandyInfo EnergyCandyInfo;
	public DateTime server_date;

	public override ProtocolID ProtocolID { get { return ProtocolID.CheckEnergyCandyRes; } }
}
