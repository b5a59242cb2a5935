/// <summary>
/// A protocol message with a Sid and a Count, identified as UseBoosterItemRes.
/// </summary>
public class UseBoosterItemRes : Protocol.Protocol
{
	public int Sid;
	public int Count;

	public override ProtocolID ProtocolID { get { return ProtocolID.UseBoosterItemRes; } }
}
