using System;

/// <summary>
/// One row of the friend or world leaderboard.
/// </summary>
public class LBSlot
{
	public string uid;
	public string gameid;
	public int rank;
	public string name;
	public int heroid;
	public int herolv;
	public int candymonid;
	public int lv;
	public int highscore;
	public int highcoin;
	public int headIcon;
	public DateTime lastplay_date;
	public DateTime last_recv_energy_candy_date;
}
