/// <summary>
/// A protocol message with one getCoin count, identified as TutorialRes.
/// </summary>
public class TutorialRes : Protocol.Protocol
{
	public int getCoin;

	public override ProtocolID ProtocolID { get { return ProtocolID.TutorialRes; } }
}
