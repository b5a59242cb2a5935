/// <summary>
/// An empty request that carries only its CheckEnergyCandy protocol id.
/// </summary>
public class CheckEnergyCandyReq : Protocol.Protocol
{
	public override ProtocolID ProtocolID { get { return ProtocolID.CheckEnergyCandy; } }
}
