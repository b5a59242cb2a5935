/// <summary>
/// Bits of a friendblocktype byte.
/// </summary>
public enum eFriendBlockType
{
	BLOCK = 0x01,
	BLOCK_RECV = 0x02,
	BLOCK_SEE = 0x04,
	BLOCK_SEE_SEND = 0x08,
	BLOCK_SEE_RECV = 0x10,
	FBT_RECV_NOTLEVEL = 0x20,
}
