/// <summary>
/// The partner's new level and the coins and fortune points left; Level stays 0 when the partner
/// isn't owned.
/// </summary>
public class LevelUpCandymonRes : Protocol.Protocol
{
	public int Level;
	public int Sid;
	public int MyCoin;
	public int MyFortunePoint;

	public override ProtocolID ProtocolID { get { return ProtocolID.LevelUpCandymonRes; } }
}
