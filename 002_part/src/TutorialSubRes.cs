/// <summary>
/// A protocol message with no fields, identified as TutorialSubRes.
/// </summary>
public class TutorialSubRes : Protocol.Protocol
{
	public override ProtocolID ProtocolID { get { return ProtocolID.TutorialSubRes; } }
}
