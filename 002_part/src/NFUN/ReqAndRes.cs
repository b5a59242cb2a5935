namespace NFUN
{
	/// <summary>
	/// A request, the packet index it went out with, and the reply with its result code.
	/// </summary>
	public class ReqAndRes
	{
		public uint Index;
		public global::Protocol.Protocol Req;
		public global::Protocol.Protocol Res;
		public short Result;
		public bool alone;

		public ReqAndRes(uint index, global::Protocol.Protocol req, bool alone)
		{
			Index = index;
			Req = req;
			this.alone = alone;
		}
	}
}
