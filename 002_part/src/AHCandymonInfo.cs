/// <summary>
/// Copies a CandymonInfo's Sid and Level into AHInt fields through From.
/// </summary>
public class AHCandymonInfo
{
	public AHInt Sid;
	public AHInt Level;

	public static AHCandymonInfo From(CandymonInfo info)
	{
		AHCandymonInfo c = new AHCandymonInfo();
		c.Sid = info.Sid;
		c.Level = info.Level;
		return c;
	}
}
