/// <summary>
/// Asks to raise the owned partner with this Sid one level for coins.
/// </summary>
public class LevelUpCandymonReq : Protocol.Protocol
{
	public int Sid;

	public override ProtocolID ProtocolID { get { return ProtocolID.LevelUpCandymon; } }
}
