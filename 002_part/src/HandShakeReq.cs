/// <summary>
/// A request carrying a major and a minor version number.
/// </summary>
public class HandShakeReq : Protocol.Protocol
{
	public short VersionMajor;
	public short VersionMinor;

	public override ProtocolID ProtocolID { get { return ProtocolID.HandShake_Code; } }
}
