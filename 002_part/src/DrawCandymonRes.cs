/// <summary>
/// Carries a candy ball sid, its level, and coin and diamond totals.
/// </summary>
public class DrawCandymonRes : Protocol.Protocol
{
	public int CballSid;
	public int Level;
	public int MyCoin;
	public int MyDiamond;

	public override ProtocolID ProtocolID { get { return ProtocolID.DrawCandymonRes; } }
}
