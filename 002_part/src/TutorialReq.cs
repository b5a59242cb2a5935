/// <summary>
/// A protocol message with no fields, identified as ProtocolID.Tutorial.
/// </summary>
public class TutorialReq : Protocol.Protocol
{
	public override ProtocolID ProtocolID { get { return ProtocolID.Tutorial; } }
}
