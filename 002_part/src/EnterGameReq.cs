/// <summary>
/// A request naming how many energy candies entering the game uses.
/// </summary>
public class EnterGameReq : Protocol.Protocol
{
	public int useEnergyCandyCount;

	public override ProtocolID ProtocolID { get { return ProtocolID.EnterGame; } }
}
