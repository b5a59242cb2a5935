/*
 * Plain data for one weekly rank reward entry: its rank, suid and score.
 */
namespace Network
{
	public class WeekRankRewardInfo
	{
		public int rank;
		public long suid;
		public int score;
	}
}
