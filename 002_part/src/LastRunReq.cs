/// <summary>
/// A revive request; the local server answers it with an empty UseBoosterItemRes and stores
/// nothing.
/// </summary>
public class LastRunReq : Protocol.Protocol
{
	public override ProtocolID ProtocolID { get { return ProtocolID.LastRun; } }
}
