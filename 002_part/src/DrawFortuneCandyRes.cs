/// <summary>
/// Carries one fortune candy sid, which FortuneAskWindow adds as a candy monster.
/// </summary>
public class DrawFortuneCandyRes : Protocol.Protocol
{
	public int FortuneCandySid;

	public override ProtocolID ProtocolID { get { return ProtocolID.DrawFortuneCandyRes; } }
}
