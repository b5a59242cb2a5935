/// <summary>
/// An empty message that carries only its DrawFortuneCandy protocol id.
/// </summary>
public class DrawFortuneCandyReq : Protocol.Protocol
{
	public override ProtocolID ProtocolID { get { return ProtocolID.DrawFortuneCandy; } }
}
