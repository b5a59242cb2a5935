/// <summary>
/// Pairs a character's Sid and Level as AHInt values.
/// </summary>
public class AHCharacterInfo
{
	public AHInt Sid;
	public AHInt Level;
}
