/// <summary>
/// Counts from play for the lottery's daily goals: one run's, or the day's totals in NetLocalDB.
/// </summary>
public class PlayResult
{
	public AHInt playGame;
	public AHInt score;
	public AHInt getItem;
	public AHInt getCandyTime;
	public AHInt getProtect;
	public AHInt getWing;
	public AHInt getMagnet;
	public AHInt getNorCandy;
	public AHInt getWindmillCandy;
	public AHInt getRainbowCandy;
	public AHInt jumpTimes;
	public AHInt candyMode;
	public AHInt useStandItem;
	public AHInt getCoin;
	public AHInt killBoss;
	public AHInt getCandyFairy;
	public AHInt useRushItem;
	public AHInt useExpAddItem;
}
