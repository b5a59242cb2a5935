/// <summary>
/// Pairs an item's Sid and its held Count as AHInt values.
/// </summary>
public class AHItemInfo
{
	public AHInt Sid;
	public AHInt Count;
}
