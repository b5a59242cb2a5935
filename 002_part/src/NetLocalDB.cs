using System;
using System.Collections.Generic;
using System.Reflection;
using LitJson;

/// <summary>
/// The player's saved state, kept by the local server (NetModuleLocal.db) and read and changed in
/// place by the game. Public fields are saved as one JSON record in AHPlayerPrefs; a new player
/// starts with the field initialisers.
/// </summary>
public class NetLocalDB
{
	public class CharacterInfo
	{
		public int Sid;
		public int Level;
	}

	public class CandymonInfo
	{
		public int Sid;
		public int Level;
		public int GetDate;
		public int UseCount;
		public int UseDate;
	}

	public class ItemInfo
	{
		public int Sid;
		public int Count;
	}

	public class LotteryPointInfo
	{
		public AHInt mLotteryPoint;
	}

	public enum eGetLotteryType
	{
		FinGame,
		Attendance,
	}

	// Energy candies refill one per period up to the lobby's three slots; gifts may go past it.
	const int ENERGY_CANDY_MAX = 3;
	const int ENERGY_CANDY_SECONDS = 10 * 60;

	bool mDirty;

	// profile
	public int IsVip;
	public int UserHeadId;
	public string gameId = string.Empty;
	public string Nickname = string.Empty;
	public eTutorialType tutorial = eTutorialType.FALSE;
	public int tutorial_sub;
	public bool review;
	public byte friendblocktype;
	public int Level = 1;
	public int Exp;
	public int Rank;
	public int Highscore;
	public int WeeklyHighscore;
	public DateTime WeeklyHighscoreDate = DateTime.Now;
	public int NumCoins;
	public int NumDiamonds;
	public int NumEnergyCandies = ENERGY_CANDY_MAX;
	public DateTime EnergyCandyDate = DateTime.Now;
	public int FortunePoints;
	public int PointUpLevel = 1;
	public int ExpUpLevel = 1;
	public int PowerUpLevel = 1;
	public int CcTimeLevel = 1;
	public int UsedCharacterSid = 1;
	public int UsedCharacterLevel = 1;
	public int UsedCandymonSid = 1;
	public int UsedCandymonLevel = 1;
	public int NextCharacterSid;
	public int RandomBoosterItemSid;
	public List<CharacterInfo> CharacterInven = new List<CharacterInfo>() { new CharacterInfo() { Sid = 1, Level = 1 } };
	public List<CandymonInfo> CandymonInven = new List<CandymonInfo>() { new CandymonInfo() { Sid = 1, Level = 1 } };
	public List<ItemInfo> ItemInven = new List<ItemInfo>();
	public LotteryPointInfo mLotteryPointNifo = new LotteryPointInfo();

	// lobby offers
	public int Comment = 1;
	public int gifttime;
	public int giftcount;
	public int GiftTimeLimit;
	public string[] TimeLimitGift = Filled(4, "0");
	public string[] GiftBagsState = Filled(22, "0");
	public int MonthCard;
	public string[] BuyNowTime = Filled(4, "0");
	public int GetRewardDay;
	public string[] FuHuo = Filled(2, "0");
	public int IngameCount;
	public int Ranking;
	public string FriendLBData = "0";
	public string WorldLBData = string.Empty;

	// main tasks
	public string[] MainTask = Filled(38, string.Empty);
	public int xhCount1;
	public int xhCount2;
	public int xhCount3;
	public int TailCount;
	public int Maintaskcoin;
	public int MaintaskFeverCount;
	public int MaintaskChiBang;
	public int MaintaskBuyPerson;
	public int MaintaskWalkTag;

	// lottery wheel
	public int RollCountLeft;
	public int RollCountRunned;
	public AHInt RollUpLimit = 2;
	public int RollStageTargetId = 1;
	public string RollStageFinishedIds = string.Empty;
	public string RollDailyTargetIds = string.Empty;
	public string RollDailyFinishedIds = string.Empty;
	public string RollDailyProcess = string.Empty;
	public int RollFreshDay;
	public int FirstRollTime;

	// the events this server runs, and the player's progress in them
	public List<DataEventInfo> Events = new List<DataEventInfo>();
	public List<MyEventInfo> MyEvents = new List<MyEventInfo>();

	static string[] Filled(int count, string value)
	{
		string[] array = new string[count];
		for (int i = 0; i < count; ++i)
		{
			array[i] = value;
		}
		return array;
	}

	// A fast-iteration start keeps its own record, as SRUserData does with "fc_fast".
	static string Key
	{
		get { return GameSystem.fastIteration ? "NetLocalDB_fast" : "NetLocalDB"; }
	}

	/// <summary>
	/// Replaces every field with the stored record, or with a new player's values when none is
	/// stored.
	/// </summary>
	public void Load()
	{
		string json = AHPlayerPrefs.GetString(Key, null);
		NetLocalDB stored = json == null ? new NetLocalDB() : JsonMapper.ToObject<NetLocalDB>(json);
		foreach (FieldInfo field in typeof(NetLocalDB).GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			field.SetValue(this, field.GetValue(stored));
		}
		mDirty = false;
	}

	public void Save()
	{
		AHPlayerPrefs.SetString(Key, JsonMapper.ToJson(this));
		AHPlayerPrefs.Save();
		mDirty = false;
	}

	/// <summary>
	/// For changes that need not be written at once: NetModuleLocal saves them on its next frame.
	/// </summary>
	public void SetDirty()
	{
		mDirty = true;
	}

	public void SaveIfModified()
	{
		if (mDirty)
		{
			Save();
		}
	}

	/// <summary>
	/// Adds the candies refilled since EnergyCandyDate, one per ten minutes up to the cap. While at
	/// or above the cap the date follows the clock, so a new period starts when one is used.
	/// </summary>
	public void RefillEnergyCandies()
	{
		DateTime now = DateTime.Now;
		int refilled = Math.Max(0, (int)((now - EnergyCandyDate).TotalSeconds / ENERGY_CANDY_SECONDS));
		if (NumEnergyCandies + refilled >= ENERGY_CANDY_MAX)
		{
			NumEnergyCandies = Math.Max(NumEnergyCandies, ENERGY_CANDY_MAX);
			EnergyCandyDate = now;
		}
		else
		{
			NumEnergyCandies += refilled;
			EnergyCandyDate = EnergyCandyDate.AddSeconds(refilled * ENERGY_CANDY_SECONDS);
		}
	}

	public ItemInfo GetItem(int sid)
	{
		return ItemInven.Find(i => i.Sid == sid);
	}

	public CharacterInfo GetCharacter(int sid)
	{
		return CharacterInven.Find(c => c.Sid == sid);
	}

	public CandymonInfo GetCandymon(int sid)
	{
		return CandymonInven.Find(c => c.Sid == sid);
	}

	public void AddCharacter(int sid)
	{
		CharacterInven.Add(new CharacterInfo() { Sid = sid, Level = 1 });
	}

	public void AddCandymon(int sid)
	{
		CandymonInven.Add(new CandymonInfo() { Sid = sid, Level = 1 });
	}

	/// <summary>
	/// A prize character: added at level 1, or one level up when owned (at most 10). The account's
	/// copy follows, as no reply will bring it.
	/// </summary>
	public void AddMyCharacter(int sid)
	{
		CharacterInfo character = GetCharacter(sid);
		if (character == null)
		{
			AddCharacter(sid);
			Account.Instance.AddCharacter(sid);
		}
		else if (character.Level < 10)
		{
			character.Level += 1;
			Account.Instance.SetCharacterLv(sid, character.Level);
		}
		Save();
	}

	/// <summary>
	/// A prize partner, as AddMyCharacter.
	/// </summary>
	public void AddCandyMonster(int sid)
	{
		CandymonInfo candymon = GetCandymon(sid);
		if (candymon == null)
		{
			AddCandymon(sid);
			Account.Instance.AddMyPartner(sid);
		}
		else if (candymon.Level < 10)
		{
			candymon.Level += 1;
			Account.Instance.SetPartnerLv(sid, candymon.Level);
		}
		Save();
	}

	/// <summary>
	/// A partner from a mail gift: added to the db and the account when not yet owned.
	/// </summary>
	public void AddGiftCandymon(int sid)
	{
		if (GetCandymon(sid) == null)
		{
			AddCandymon(sid);
			Account.Instance.AddMyPartner(sid);
		}
	}

	public void SetLotteryPoint(int point)
	{
		mLotteryPointNifo.mLotteryPoint = point;
	}

	public void AddLotteryPoint(eGetLotteryType type, int point)
	{
		mLotteryPointNifo.mLotteryPoint += point;
		Save();
	}

	/// <summary>
	/// Adds a run's counts to today's totals (RollDailyProcess, cleared by RollManager each day,
	/// whose goals for the day are drawn first); score keeps the best single run, as its goal is a
	/// score in one run.
	/// </summary>
	public void processRollDailyTarget(PlayResult result)
	{
		RollManager.Instance.resetDailyTarget();
		PlayResult total = getRollDailyProcess();
		JsonData json = new JsonData();
		foreach (FieldInfo field in typeof(PlayResult).GetFields())
		{
			int run = (AHInt)field.GetValue(result);
			int sum = (AHInt)field.GetValue(total);
			json[field.Name] = field.Name == "score" ? Math.Max(sum, run) : sum + run;
		}
		RollDailyProcess = json.ToJson();
		Save();
	}

	public PlayResult getRollDailyProcess()
	{
		PlayResult total = new PlayResult();
		if (RollDailyProcess != string.Empty)
		{
			JsonData json = JsonMapper.ToObject(RollDailyProcess);
			foreach (FieldInfo field in typeof(PlayResult).GetFields())
			{
				field.SetValue(total, (AHInt)(int)json[field.Name]);
			}
		}
		return total;
	}
}
