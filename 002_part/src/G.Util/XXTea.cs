namespace G.Util
{
	/// <summary>
	/// XXTEA cipher of the remote protocol. NetModuleRemote only holds two instances and calls
	/// nothing on them.
	/// </summary>
	public class XXTea
	{
	}
}
