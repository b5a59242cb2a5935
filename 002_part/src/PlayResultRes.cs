/// <summary>
/// The server's reply to a saved run. OnPlayResult copies its level, totals, rank and three
/// fortune-point parts into the account and ResultWindow.
/// </summary>
public class PlayResultRes : Protocol.Protocol
{
	public int Level;
	public int MyCoin;
	public int MyDiamond;
	public int MyExp;
	public int MyFortunePoint;
	public int Rank;
	public int LevelUpRewardDiamonds;
	public int LevelUpRewardCoins;
	public int BestScoreFPoint;
	public int WeekBestScoreFPoint;
	public int WinRewardFoutunePoints;
	public int WinCount;

	public override ProtocolID ProtocolID { get { return ProtocolID.PlayResultRes; } }
}
