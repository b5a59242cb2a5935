/// <summary>
/// A protocol message with one friendblocktype byte, identified as SetMsgBlock; eFriendBlockType
/// gives its bits.
/// </summary>
public class SetMsgBlockReq : Protocol.Protocol
{
	public byte friendblocktype;

	public override ProtocolID ProtocolID { get { return ProtocolID.SetMsgBlock; } }
}
