/*
 * Makes the client's AHMyInfo from a server MyInfo. From copies each scalar field one to one,
 * rebuilds the character and candymon lists entry by entry, and converts the item inventory with
 * AHItemInventory.From, so the result shares no list with the source.
 */
using System.Collections.Generic;

/// <summary>
/// Client copy of MyInfo, kept in Account.
/// </summary>
public class AHMyInfo
{
	public eTutorialType tutorial;
	public AHInt tutorial_sub;
	public bool review;
	public byte friendblocktype;
	public string Nickname;
	public AHInt Level;
	public AHInt Exp;
	public AHInt Highscore;
	public AHInt WeeklyHighscore;
	public AHInt NumCoins;
	public AHInt NumDiamonds;
	public AHInt NumEnergyCandies;
	public AHInt FortunePoints;
	public AHInt PointUpLevel;
	public AHInt ExpUpLevel;
	public AHInt PowerUpLevel;
	public AHInt CcTimeLevel;
	public AHInt UsedCharacterSid;
	public AHInt UsedCandymonSid;
	public AHInt NextCharacterSid;
	/// <summary>
	/// Both lists start empty so that From can append to them; a new AHMyInfo never holds null
	/// here.
	/// </summary>
	public List<AHCharacterInfo> CharacterInven = new List<AHCharacterInfo>();
	public List<AHCandymonInfo> CandymonInven = new List<AHCandymonInfo>();
	/// <summary>
	/// Has no initializer, so it stays null until From or Account.SetItemInven assigns it.
	/// </summary>
	public AHItemInventory ItemInven;

	public static AHMyInfo From(MyInfo info)
	{
		AHMyInfo c = new AHMyInfo();
		c.tutorial = info.tutorial;
		// The AHInt fields take their source values through AHInt's implicit conversion.
		c.tutorial_sub = info.tutorial_sub;
		c.review = info.review;
		c.friendblocktype = info.friendblocktype;
		c.Nickname = info.Nickname;
		c.Level = info.Level;
		c.Exp = info.Exp;
		c.Highscore = info.Highscore;
		c.WeeklyHighscore = info.WeeklyHighscore;
		c.NumCoins = info.NumCoins;
		c.NumDiamonds = info.NumDiamonds;
		c.NumEnergyCandies = info.NumEnergyCandies;
		c.FortunePoints = info.FortunePoints;
		c.PointUpLevel = info.PointUpLevel;
		c.ExpUpLevel = info.ExpUpLevel;
		c.PowerUpLevel = info.PowerUpLevel;
		c.CcTimeLevel = info.CcTimeLevel;
		c.UsedCharacterSid = info.UsedCharacterSid;
		c.UsedCandymonSid = info.UsedCandymonSid;
		c.NextCharacterSid = info.NextCharacterSid;
		// Each CharacterInfo becomes a new AHCharacterInfo with the same Sid and Level, in the
		// same order.
		foreach (CharacterInfo character in info.CharacterInven)
		{
			c.CharacterInven.Add(new AHCharacterInfo() { Sid = character.Sid, Level = character.Level });
		}
		foreach (CandymonInfo candymon in info.CandymonInven)
		{
			c.CandymonInven.Add(AHCandymonInfo.From(candymon));
		}
		// An empty source inventory still yields an AHItemInventory with an empty Items list.
		c.ItemInven = AHItemInventory.From(info.ItemInven);
		return c;
	}
}
