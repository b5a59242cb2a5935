/// <summary>
/// A finished run sent to the server: coin, exp, score, event candy id and count, and
/// NumSavedTailers.
/// </summary>
public class PlayResultReq : Protocol.Protocol
{
	public int Coin;
	public int Exp;
	public int Score;
	public int eventCandyID;
	public int eventCandyCount;
	public int NumSavedTailers;

	public override ProtocolID ProtocolID { get { return ProtocolID.PlayResult; } }
}
