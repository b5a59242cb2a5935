/// <summary>
/// A request carrying a candy ball class and a market code.
/// </summary>
public class DrawCandymonReq : Protocol.Protocol
{
	public int CballClass;
	public eMarketCode market;

	public override ProtocolID ProtocolID { get { return ProtocolID.DrawCandymon; } }
}
