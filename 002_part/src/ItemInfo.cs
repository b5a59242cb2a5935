/// <summary>
/// A booster stack sent to the client: booster Sid and count held.
/// </summary>
public class ItemInfo
{
	public int Sid;
	public int Count;
}
