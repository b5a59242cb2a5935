namespace Protocol
{
	/// <summary>
	/// Base of every request and response.
	/// </summary>
	public abstract class Protocol
	{
		public abstract ProtocolID ProtocolID { get; }
	}
}
