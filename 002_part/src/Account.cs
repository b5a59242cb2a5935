using System;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// The client's copy of the player's account. The reply handlers copy the server's answers in;
/// the lobby and the run read it and keep the selections and per-run flags here.
/// </summary>
public class Account
{
	static Account mInstance;

	public static Account Instance
	{
		get
		{
			if (mInstance == null)
			{
				mInstance = new Account();
			}
			return mInstance;
		}
	}

	public AHMyInfo MyInfo;
	public EnergyCandyInfo EnergyCandyInfo;
	public EventListRes EventListRes;
	public WeekRankRewardRes WeekRankRewardRes;
	public AHBool[] IsOpenCharacters;
	public DateTime LoginTime;
	public DateTime LastPostUpdateTime;
	public string PortraitUrl = string.Empty;
	public List<FriendInfo> Friends = new List<FriendInfo>();
	public List<InviteFriendInfo2> InviteFriends = new List<InviteFriendInfo2>();
	public int InviteKKOFriendCount;
	JsonData mMails;
	List<int> mAchiInfos = new List<int>();

	public CharacterData SelectCharacter;
	public Partner SelectPartner;
	public CharacterData SelectWalkTagCharacter;
	public bool SendCharacterID;
	public bool SendCandymonID;
	public bool SendWalkTagCharacterID;
	public bool UseExpUpBoostItem;
	public bool UseWalkTagItem;
	public bool ShowLevelup;
	public int AddPlayFPoint;

	public int Coin { get { return MyInfo.NumCoins; } }
	public int Cash { get { return MyInfo.NumDiamonds; } }
	public int Life { get { return MyInfo.NumEnergyCandies; } }
	public int Level { get { return MyInfo.Level; } }
	public int Exp { get { return MyInfo.Exp; } }
	public int FortunePoint { get { return MyInfo.FortunePoints; } }
	public int PointUpLv { get { return MyInfo.PointUpLevel; } }
	public int XpUpLv { get { return MyInfo.ExpUpLevel; } }
	public int CandyPowerUpLv { get { return MyInfo.PowerUpLevel; } }
	public int FeverTimeUpLv { get { return MyInfo.CcTimeLevel; } }

	public int HighScore
	{
		get { return MyInfo.Highscore; }
		set { MyInfo.Highscore = value; }
	}

	public int WeeklyHighscore
	{
		get { return MyInfo.WeeklyHighscore; }
		set { MyInfo.WeeklyHighscore = value; }
	}

	public int RandomBoosterSid
	{
		get { return MyInfo.ItemInven.RandomBoosterSid; }
		set { MyInfo.ItemInven.RandomBoosterSid = value; }
	}

	/// <summary>
	/// After MyInfo has come in: the login time and the selected character, partner and walk-tag
	/// character from the server's record.
	/// </summary>
	public void Init()
	{
		LoginTime = DateTime.Now;

		SelectCharacter = new CharacterData();
		SelectCharacter.SetCharacter(MyInfo.UsedCharacterSid);
		SelectPartner = new Partner();
		SelectPartner.SetPartner(MyInfo.UsedCandymonSid);

		SelectWalkTagCharacter = null;
		int next = MyInfo.NextCharacterSid;
		if (next != MyInfo.UsedCharacterSid && GetCharacterLv(next) > 0)
		{
			SelectWalkTagCharacter = new CharacterData();
			SelectWalkTagCharacter.SetCharacter(next);
		}
	}

	public void SetMyInfo(MyInfo info)
	{
		MyInfo = AHMyInfo.From(info);
	}

	public void SetItemInven(ItemInventory inventory)
	{
		MyInfo.ItemInven = AHItemInventory.From(inventory);
	}

	/// <summary>
	/// The refill date is moved from the server's clock to this device's, which the lobby timer
	/// counts with.
	/// </summary>
	public void SetEnergyCandyInfo(EnergyCandyInfo info, DateTime serverDate)
	{
		info.energyCandyCount_date += DateTime.Now - serverDate;
		EnergyCandyInfo = info;
		MyInfo.NumEnergyCandies = info.myEnergyCandy;
	}

	public void SetAchiInfo(List<int> infos)
	{
		mAchiInfos = infos;
	}

	public void SetMails(JsonData mails)
	{
		mMails = mails;
	}

	public void MailClear()
	{
		mMails = null;
	}

	public void FriendClear()
	{
		Friends.Clear();
		InviteFriends.Clear();
	}

	public FriendInfo FindFriend(long suid)
	{
		return Friends.Find(f => f.Suid == suid);
	}

	/// <summary>
	/// Friends made in the game, not through KakaoTalk.
	/// </summary>
	public int GetGameFriendCount()
	{
		return Friends.FindAll(f => f.kkafriend == 0).Count;
	}

	public void SetCoin(int coin)
	{
		MyInfo.NumCoins = coin;
	}

	public void SetDiamond(int diamond)
	{
		MyInfo.NumDiamonds = diamond;
	}

	public void SetEnergyCandy(int count)
	{
		MyInfo.NumEnergyCandies = count;
	}

	public void AddEnergyCandy(int count)
	{
		MyInfo.NumEnergyCandies += count;
	}

	public void SetFortunePoint(int point)
	{
		MyInfo.FortunePoints = point;
	}

	AHItemInfo GetItem(SysTable.BOOSTER.TYPE type)
	{
		AHItemInfo item = MyInfo.ItemInven.Items.Find(i => i.Sid == (int)type);
		if (item == null)
		{
			item = new AHItemInfo() { Sid = (int)type };
			MyInfo.ItemInven.Items.Add(item);
		}
		return item;
	}

	/// <summary>
	/// The count held of a booster; for RANDOM, the RANDOMBOOSTER id held (0 for none).
	/// </summary>
	public int GetBoosterItemCount(SysTable.BOOSTER.TYPE type)
	{
		if (type == SysTable.BOOSTER.TYPE.RANDOM)
		{
			return RandomBoosterSid;
		}
		AHItemInfo item = MyInfo.ItemInven.Items.Find(i => i.Sid == (int)type);
		return item == null ? 0 : (int)item.Count;
	}

	public void SetBoosterItem(SysTable.BOOSTER.TYPE type, int count)
	{
		GetItem(type).Count = count;
	}

	public void AddBoosterItem(SysTable.BOOSTER.TYPE type, int count)
	{
		GetItem(type).Count += count;
	}

	public void AddRandomBoosterItem(int sid)
	{
		RandomBoosterSid = sid;
	}

	/// <summary>
	/// Before a run: the EXP booster and the walk tag are taken into it when one is held.
	/// </summary>
	public void UseBoostItemUpdate()
	{
		UseExpUpBoostItem = GetBoosterItemCount(SysTable.BOOSTER.TYPE.EXPx2) > 0;
		UseWalkTagItem = GetBoosterItemCount(SysTable.BOOSTER.TYPE.WALKTAG) > 0;
	}

	public List<AHCharacterInfo> MyCharacters()
	{
		return MyInfo.CharacterInven;
	}

	public int GetCharacterCount()
	{
		return MyInfo.CharacterInven.Count;
	}

	/// <summary>
	/// 0 when the character is not owned.
	/// </summary>
	public int GetCharacterLv(int sid)
	{
		AHCharacterInfo character = MyInfo.CharacterInven.Find(c => c.Sid == sid);
		return character == null ? 0 : (int)character.Level;
	}

	public void SetCharacterLv(int sid, int level)
	{
		MyInfo.CharacterInven.Find(c => c.Sid == sid).Level = level;
	}

	public void AddCharacter(int sid)
	{
		if (GetCharacterLv(sid) == 0)
		{
			MyInfo.CharacterInven.Add(new AHCharacterInfo() { Sid = sid, Level = 1 });
		}
	}

	public void RemoveCharacter(int sid)
	{
		MyInfo.CharacterInven.RemoveAll(c => c.Sid == sid);
	}

	public List<AHCandymonInfo> MyPartners()
	{
		return MyInfo.CandymonInven;
	}

	/// <summary>
	/// 0 when the partner is not owned.
	/// </summary>
	public int GetPartnerLv(int sid)
	{
		AHCandymonInfo partner = MyInfo.CandymonInven.Find(c => c.Sid == sid);
		return partner == null ? 0 : (int)partner.Level;
	}

	public void SetPartnerLv(int sid, int level)
	{
		MyInfo.CandymonInven.Find(c => c.Sid == sid).Level = level;
	}

	public void AddMyPartner(int sid)
	{
		if (GetPartnerLv(sid) == 0)
		{
			MyInfo.CandymonInven.Add(new AHCandymonInfo() { Sid = sid, Level = 1 });
		}
	}
}
