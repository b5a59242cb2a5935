/// <summary>
/// Carries four item counts and the player's energy candy count.
/// </summary>
public class EnterGameRes : Protocol.Protocol
{
	public int ItemExp;
	public int ItemLife;
	public int ItemPower;
	public int ItemRandom;
	public int MyEnergyCandy;

	public override ProtocolID ProtocolID { get { return ProtocolID.EnterGameRes; } }
}
