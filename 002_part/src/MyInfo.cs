/*
 * A profile record that NetModuleLocal.MakeMyInfo fills field by field from NetLocalDB, copying
 * the inventories into new lists; a login reply is read into it through
 * NetModuleRemote.MakeMyInfo.
 */
using System.Collections.Generic;

/// <summary>
/// The player's profile as the server sends it.
/// </summary>
public class MyInfo
{
	public eTutorialType tutorial;
	public int tutorial_sub;
	public bool review;
	public byte friendblocktype;
	public string Nickname;
	public int Level;
	/// <summary>
	/// Exp counts within the current level: SavePlayResult subtracts each LEVEL row's XP as it
	/// levels up.
	/// </summary>
	public int Exp;
	public int Rank;
	public int Highscore;
	public int WeeklyHighscore;
	public int NumCoins;
	public int NumDiamonds;
	public int NumEnergyCandies;
	public int FortunePoints;
	public int PointUpLevel;
	public int ExpUpLevel;
	public int PowerUpLevel;
	public int CcTimeLevel;
	public int UsedCharacterSid;
	public int UsedCharacterLevel;
	public int UsedCandymonSid;
	public int UsedCandymonLevel;
	public int NextCharacterSid;
	public List<CharacterInfo> CharacterInven;
	public List<CandymonInfo> CandymonInven;
	public ItemInventory ItemInven;
}
