/// <summary>
/// A reply holding one flag, VersionOK, for the version check.
/// </summary>
public class HandShakeRes : Protocol.Protocol
{
	public bool VersionOK;

	public override ProtocolID ProtocolID { get { return ProtocolID.HandShakeRes; } }
}
