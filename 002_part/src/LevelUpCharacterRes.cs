/// <summary>
/// The character's new level and the coins and fortune points left; Level stays 0 when not owned.
/// </summary>
public class LevelUpCharacterRes : Protocol.Protocol
{
	public int Sid;
	public int Level;
	public int MyCoin;
	public int MyFortunePoint;

	public override ProtocolID ProtocolID { get { return ProtocolID.LevelUpCharacterRes; } }
}
