/// <summary>
/// A protocol message with one tutorial_sub int, identified as TutorialSub.
/// </summary>
public class TutorialSubReq : Protocol.Protocol
{
	public int tutorial_sub;

	public override ProtocolID ProtocolID { get { return ProtocolID.TutorialSub; } }
}
