/*
 * A protocol message identified as WeekRankRewardRes: the player's high score and rank, the
 * fortune points added and a list of WeekRankRewardInfo.
 */
using System.Collections.Generic;
using Network;

public class WeekRankRewardRes : Protocol.Protocol
{
	public int myHighScore;
	public int myRank;
	public int addFortunePoint;
	public List<WeekRankRewardInfo> weekRankRewardInfoList;

	public override ProtocolID ProtocolID { get { return ProtocolID.WeekRankRewardRes; } }
}
