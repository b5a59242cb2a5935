using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using Protocol;

/// <summary>
/// The game's server in this build (NetConn always builds this module). Each request is answered
/// from NetModuleLocal.db and the tables on the module's next Update, because NetModule registers
/// the handler only after RequestImpl has returned. Every answer has a Res and a Result; a failed
/// precondition gets a negative Result and changes nothing.
/// </summary>
public class NetModuleLocal : NetModule
{
	const int ABILITY_MAX_LEVEL = 30;
	const int SKILL_MAX_LEVEL = 10;
	const int BOOSTER_MAX_COUNT = 99;
	const int DRAW_COINS = 3000;
	const int DRAW_DIAMONDS = 50;
	// A drawn partner already at the top level is paid out in coins, as an owned invite reward is.
	const int FULL_PARTNER_COINS = 10000;
	const int TUTORIAL_COINS = 300;
	const int REVIEW_COINS = 5000;

	public static NetLocalDB db = LoadDB();

	uint mNextIndex;
	List<NFUN.ReqAndRes> mRequests = new List<NFUN.ReqAndRes>();
	Result mResult;

	static NetLocalDB LoadDB()
	{
		NetLocalDB loaded = new NetLocalDB();
		loaded.Load();
		return loaded;
	}

	public override uint RequestImpl(Protocol.Protocol req, bool alone)
	{
		return RequestImpl(new NFUN.ReqAndRes(mNextIndex++, req, alone));
	}

	public override uint RequestImpl(NFUN.ReqAndRes rar)
	{
		mRequests.Add(rar);
		return rar.Index;
	}

	protected override void Update()
	{
		List<NFUN.ReqAndRes> requests = mRequests;
		mRequests = new List<NFUN.ReqAndRes>();
		foreach (NFUN.ReqAndRes rar in requests)
		{
			mResult = Result.Success;
			rar.Res = Answer(rar.Req);
			rar.Result = (short)mResult;
			db.SetDirty();
			EnqueueResponse(rar);
		}
		// A payment's requests are sent with the flag set and answered together in this batch.
		OutGameManager.isShopItem = false;
		db.SaveIfModified();
	}

	Protocol.Protocol Fail(Result result, Protocol.Protocol res)
	{
		mResult = result;
		return res;
	}

	Protocol.Protocol Answer(Protocol.Protocol req)
	{
		switch (req.ProtocolID)
		{
		case ProtocolID.MyInfo:
			db.RefillEnergyCandies();
			CheckWeek();
			return new MyInfoRes() { myInfo = MakeMyInfo() };
		case ProtocolID.CheckEnergyCandy:
			db.RefillEnergyCandies();
			EnergyCandyInfo info = new EnergyCandyInfo() { myEnergyCandy = (short)db.NumEnergyCandies, energyCandyCount_date = db.EnergyCandyDate, Suid = NetConn.mySuid };
			return new CheckEnergyCandyRes() { EnergyCandyInfo = info, server_date = DateTime.Now };
		case ProtocolID.EnterGame:
			return EnterGame((EnterGameReq)req);
		case ProtocolID.BuyAbility:
			return BuyAbility((BuyAbilityReq)req);
		case ProtocolID.BuyBoosterItem:
			return BuyBoosterItem(((BuyBoosterItemReq)req).Sid);
		case ProtocolID.BuyRandomBoosterItem:
			return BuyRandomBoosterItem();
		case ProtocolID.BuyCharacter:
			return BuyCharacter(((BuyCharacterReq)req).Sid);
		case ProtocolID.LevelUpCharacter:
			return LevelUpCharacter(((LevelUpCharacterReq)req).Sid, false);
		case ProtocolID.ATMLevelupCharacter:
			return LevelUpCharacter(((ATMLevelupCharacterReq)req).Sid, ((ATMLevelupCharacterReq)req).OneKeyFull1);
		case ProtocolID.LevelUpCandymon:
			return LevelUpCandymon(((LevelUpCandymonReq)req).Sid);
		case ProtocolID.DrawCandymon:
			return DrawCandymon(((DrawCandymonReq)req).CballClass);
		case ProtocolID.BuyProduct:
			return BuyProduct(((BuyProductReq)req).Sid);
		case ProtocolID.DrawFortuneCandy:
			// The lottery points are taken by LotteryManager; the candy is the one the client knows.
			return new DrawFortuneCandyRes() { FortuneCandySid = 1 };
		case ProtocolID.SelectCharacter:
			return SelectCharacter(((SelectCharacterReq)req).Sid);
		case ProtocolID.SelectCandymon:
			return SelectCandymon(((SelectCandymonReq)req).Sid);
		case ProtocolID.SetNextCharacter:
			return SetNextCharacter(((SetNextCharacterReq)req).Sid);
		case ProtocolID.UseBoosterItem:
			return UseBoosterItem(((UseBoosterItemReq)req).Sid);
		case ProtocolID.LastRun:
			// The revive is paid on the client; nothing is stored.
			return new UseBoosterItemRes();
		case ProtocolID.PlayResult:
			return SavePlayResult((PlayResultReq)req);
		case ProtocolID.Tutorial:
			return FinishTutorial();
		case ProtocolID.TutorialSub:
			db.tutorial_sub = ((TutorialSubReq)req).tutorial_sub;
			return new TutorialSubRes();
		case ProtocolID.Review:
			if (db.review)
			{
				return Fail(Result.InvalidRequest, new ReviewRes() { MyCoin = db.NumCoins });
			}
			db.review = true;
			db.NumCoins += REVIEW_COINS;
			return new ReviewRes() { MyCoin = db.NumCoins };
		case ProtocolID.EventList:
			return new EventListRes() { listEvent = new List<DataEventInfo>(db.Events), listMyEvent = db.MyEvents.ConvertAll(e => new MyEventInfo() { idx = e.idx, iscomplete = e.iscomplete, state = e.state }) };
		case ProtocolID.EventStart:
			return StartEvent(((EventStartReq)req).eventidx);
		case ProtocolID.EventDone:
			return FinishEvent(((EventDoneReq)req).eventidx);
		case ProtocolID.Unreg:
			PlayerPrefs.DeleteAll();
			db.Load();
			return new UnregRes();
		case ProtocolID.SetMsgBlock:
			db.friendblocktype = ((SetMsgBlockReq)req).friendblocktype;
			return new SetMsgBlockRes();
		// There are no other players here to invite or befriend.
		case ProtocolID.InviteFriend:
			return new InviteFriendRes();
		case ProtocolID.InvitedFriendList2:
			return new InvitedFriendList2Res() { InviteFriends = new List<InviteFriendInfo2>() };
		case ProtocolID.AcceptFriend:
			return new AcceptFriendRes();
		}
		throw new NotSupportedException(req.ProtocolID.ToString());
	}

	public static MyInfo MakeMyInfo()
	{
		MyInfo info = new MyInfo();
		info.tutorial = db.tutorial;
		info.tutorial_sub = db.tutorial_sub;
		info.review = db.review;
		info.friendblocktype = db.friendblocktype;
		info.Nickname = db.Nickname;
		info.Level = db.Level;
		info.Exp = db.Exp;
		info.Rank = db.Rank;
		info.Highscore = db.Highscore;
		info.WeeklyHighscore = db.WeeklyHighscore;
		info.NumCoins = db.NumCoins;
		info.NumDiamonds = db.NumDiamonds;
		info.NumEnergyCandies = db.NumEnergyCandies;
		info.FortunePoints = db.FortunePoints;
		info.PointUpLevel = db.PointUpLevel;
		info.ExpUpLevel = db.ExpUpLevel;
		info.PowerUpLevel = db.PowerUpLevel;
		info.CcTimeLevel = db.CcTimeLevel;
		info.UsedCharacterSid = db.UsedCharacterSid;
		info.UsedCharacterLevel = db.UsedCharacterLevel;
		info.UsedCandymonSid = db.UsedCandymonSid;
		info.UsedCandymonLevel = db.UsedCandymonLevel;
		info.NextCharacterSid = db.NextCharacterSid;
		info.CharacterInven = db.CharacterInven.ConvertAll(c => new CharacterInfo() { Sid = c.Sid, Level = c.Level });
		info.CandymonInven = db.CandymonInven.ConvertAll(c => new CandymonInfo() { Sid = c.Sid, Level = (short)c.Level, GetDate = c.GetDate, UseCount = c.UseCount, UseDate = c.UseDate });
		info.ItemInven = new ItemInventory();
		info.ItemInven.Items = db.ItemInven.ConvertAll(i => new ItemInfo() { Sid = i.Sid, Count = i.Count });
		info.ItemInven.RandomBoosterSid = db.RandomBoosterItemSid;
		return info;
	}

	/// <summary>
	/// The game server's user record (the login reply's "data") has the same form the remote
	/// module reads.
	/// </summary>
	public static MyInfo MakeMyInfo(JsonData data)
	{
		return NetModuleRemote.MakeMyInfo(data);
	}

	// The weekly best starts again every Sunday at 22:00.
	static void CheckWeek()
	{
		DateTime now = DateTime.Now;
		DateTime weekStart = now.Date.AddDays(-(int)now.DayOfWeek).AddHours(22);
		if (weekStart > now)
		{
			weekStart = weekStart.AddDays(-7);
		}
		if (db.WeeklyHighscoreDate < weekStart)
		{
			db.WeeklyHighscore = 0;
		}
		db.WeeklyHighscoreDate = now;
	}

	/// <summary>
	/// Up one level for its coin cost, or straight to the top after a payment.
	/// </summary>
	int LevelUp(int level, int maxLevel, int cost, bool paid)
	{
		if (level >= maxLevel)
		{
			mResult = Result.MaxLevel;
			return level;
		}
		if (paid)
		{
			return maxLevel;
		}
		if (db.NumCoins < cost)
		{
			mResult = Result.CoinNotEnough;
			return level;
		}
		db.NumCoins -= cost;
		return level + 1;
	}

	/// <summary>
	/// Ability types: 0 candy points, 1 exp, 2 candy power, 3 fever time. The real-money callers
	/// set OutGameManager.isShopItem before sending; such a request fills the ability up.
	/// </summary>
	Protocol.Protocol BuyAbility(BuyAbilityReq req)
	{
		bool paid = OutGameManager.isShopItem;
		int type = req.AbilityType;
		int[] levels = { db.PointUpLevel, db.ExpUpLevel, db.PowerUpLevel, db.CcTimeLevel };
		if (type < 0 || type >= levels.Length)
		{
			mResult = Result.InvalidRequest;
		}
		else
		{
			SysTable.AVILITY next = SysTable.TryGet<SysTable.AVILITY>(levels[type] + 1);
			int[] costs = next == null ? new int[levels.Length] : new int[] { next.PointUpCost, next.XpUpCost, next.CandyPowerUpCost, next.FeverTimeUpCost };
			levels[type] = LevelUp(levels[type], ABILITY_MAX_LEVEL, costs[type], paid);
		}
		db.PointUpLevel = levels[0];
		db.ExpUpLevel = levels[1];
		db.PowerUpLevel = levels[2];
		db.CcTimeLevel = levels[3];
		return new BuyAbilityRes() { AbilityType = type, MyCoin = db.NumCoins, PointUpLevel = db.PointUpLevel, ExpUpLevel = db.ExpUpLevel, PowerUpLevel = db.PowerUpLevel, CcTimeLevel = db.CcTimeLevel };
	}

	// a character's or partner's level: C_upcostLv / P_upcostLv hold the cost from each level
	int LevelUpSkill(int level, int[] costs, bool paid)
	{
		return LevelUp(level, SKILL_MAX_LEVEL, level < costs.Length ? costs[level] : 0, paid);
	}

	Protocol.Protocol LevelUpCharacter(int sid, bool paid)
	{
		NetLocalDB.CharacterInfo character = db.GetCharacter(sid);
		if (character == null)
		{
			return Fail(Result.NotOwned, new LevelUpCharacterRes() { Sid = sid, MyCoin = db.NumCoins, MyFortunePoint = db.FortunePoints });
		}
		character.Level = LevelUpSkill(character.Level, SysTable.Get<SysTable.CHARACTERSKILL>(SysTable.Get<SysTable.CHARACTER>(sid).CharacterSkill).C_upcostLv, paid);
		if (sid == db.UsedCharacterSid)
		{
			db.UsedCharacterLevel = character.Level;
		}
		return new LevelUpCharacterRes() { Sid = sid, Level = character.Level, MyCoin = db.NumCoins, MyFortunePoint = db.FortunePoints };
	}

	Protocol.Protocol LevelUpCandymon(int sid)
	{
		NetLocalDB.CandymonInfo candymon = db.GetCandymon(sid);
		if (candymon == null)
		{
			return Fail(Result.NotOwned, new LevelUpCandymonRes() { Sid = sid, MyCoin = db.NumCoins, MyFortunePoint = db.FortunePoints });
		}
		candymon.Level = LevelUpSkill(candymon.Level, SysTable.Get<SysTable.PARTNERSKILL>(SysTable.Get<SysTable.PARTNER>(sid).Skill).P_upcostLv, false);
		if (sid == db.UsedCandymonSid)
		{
			db.UsedCandymonLevel = candymon.Level;
		}
		return new LevelUpCandymonRes() { Sid = sid, Level = candymon.Level, MyCoin = db.NumCoins, MyFortunePoint = db.FortunePoints };
	}

	/// <summary>
	/// One booster for its coin cost; free when it comes in a bundle already paid for
	/// (SRPayManager.addPayReward sets OutGameManager.isShopItem).
	/// </summary>
	Protocol.Protocol BuyBoosterItem(int sid)
	{
		int cost = OutGameManager.isShopItem ? 0 : SysTable.Get<SysTable.BOOSTER>(sid).Cost;
		NetLocalDB.ItemInfo item = db.GetItem(sid);
		if (item != null && item.Count >= BOOSTER_MAX_COUNT)
		{
			mResult = Result.MaxLevel;
		}
		else if (db.NumCoins < cost)
		{
			mResult = Result.CoinNotEnough;
		}
		else
		{
			db.NumCoins -= cost;
			if (item == null)
			{
				item = new NetLocalDB.ItemInfo() { Sid = sid };
				db.ItemInven.Add(item);
			}
			item.Count += 1;
		}
		return new BuyBoosterItemRes() { Sid = sid, MyCoin = db.NumCoins, MyFortunePoint = db.FortunePoints, BoosterCount = item == null ? 0 : item.Count };
	}

	/// <summary>
	/// Draws one RANDOMBOOSTER row for the next run; half price while one is held (it is replaced).
	/// </summary>
	Protocol.Protocol BuyRandomBoosterItem()
	{
		int cost = SysTable.Get<SysTable.BOOSTER>((int)SysTable.BOOSTER.TYPE.RANDOM).Cost;
		if (db.RandomBoosterItemSid > 0)
		{
			cost /= 2;
		}
		if (db.NumCoins < cost)
		{
			mResult = Result.CoinNotEnough;
		}
		else
		{
			db.NumCoins -= cost;
			List<int> ids = new List<int>(SysTable.Datas<SysTable.RANDOMBOOSTER>().Keys);
			db.RandomBoosterItemSid = ids[UnityEngine.Random.Range(0, ids.Count)];
		}
		return new BuyRandomBoosterItemRes() { Sid = db.RandomBoosterItemSid, MyCoin = db.NumCoins, MyFortunePoint = db.FortunePoints };
	}

	/// <summary>
	/// A character sold in the shop (no condition text) costs C_upcostLv[0], the coins from level 0
	/// to 1; one with a condition comes only in a bundle, sent after its payment, and is free.
	/// </summary>
	Protocol.Protocol BuyCharacter(int sid)
	{
		SysTable.CHARACTER data = SysTable.Get<SysTable.CHARACTER>(sid);
		string condition;
		int cost = data.OpenCondition(out condition) ? SysTable.Get<SysTable.CHARACTERSKILL>(data.CharacterSkill).C_upcostLv[0] : 0;
		if (db.GetCharacter(sid) != null)
		{
			mResult = Result.InvalidRequest;
		}
		else if (db.NumCoins < cost)
		{
			mResult = Result.CoinNotEnough;
		}
		else
		{
			db.NumCoins -= cost;
			db.AddCharacter(sid);
			// read by the "buy a new character" main task
			db.MaintaskBuyPerson = 1;
		}
		return new BuyCharacterRes() { Sid = sid, MyCoin = db.NumCoins, MyDiamond = db.NumDiamonds, MyFortunePoint = db.FortunePoints };
	}

	/// <summary>
	/// Candy ball classes: 1 costs 3000 coins, 2 costs 50 diamonds, 3 and 4 are sent after a
	/// payment. The partner is one of the class's CANDYBALL prizes: new at level 1, owned one level
	/// up, at the top level paid out in coins.
	/// </summary>
	Protocol.Protocol DrawCandymon(int ballClass)
	{
		DrawCandymonRes res = new DrawCandymonRes();
		List<int> prizes = new List<int>();
		foreach (SysTable.CANDYBALL ball in SysTable.Datas<SysTable.CANDYBALL>().Values)
		{
			if (ball.Cball_class == ballClass)
			{
				prizes.Add(ball.Cball_Prize);
			}
		}
		int coins = ballClass == 1 ? DRAW_COINS : 0;
		int diamonds = ballClass == 2 ? DRAW_DIAMONDS : 0;
		if (prizes.Count == 0)
		{
			mResult = Result.InvalidRequest;
		}
		else if (db.NumCoins < coins)
		{
			mResult = Result.CoinNotEnough;
		}
		else if (db.NumDiamonds < diamonds)
		{
			mResult = Result.DiamondNotEnough;
		}
		else
		{
			db.NumCoins -= coins;
			db.NumDiamonds -= diamonds;
			res.CballSid = prizes[UnityEngine.Random.Range(0, prizes.Count)];
			NetLocalDB.CandymonInfo candymon = db.GetCandymon(res.CballSid);
			if (candymon == null)
			{
				db.AddCandymon(res.CballSid);
			}
			else if (candymon.Level < SKILL_MAX_LEVEL)
			{
				candymon.Level += 1;
			}
			else
			{
				db.NumCoins += FULL_PARTNER_COINS;
			}
			res.Level = db.GetCandymon(res.CballSid).Level;
		}
		res.MyCoin = db.NumCoins;
		res.MyDiamond = db.NumDiamonds;
		return res;
	}

	Protocol.Protocol BuyProduct(int sid)
	{
		SysTable.SHOP product = SysTable.Get<SysTable.SHOP>(sid);
		if (db.NumDiamonds < product.Price)
		{
			mResult = Result.DiamondNotEnough;
		}
		else
		{
			db.NumDiamonds -= product.Price;
			if (product.ShopType == SysTable.SHOP.SHOP_TYPE.COIN)
			{
				db.NumCoins += product.Count;
			}
			else
			{
				db.NumEnergyCandies += product.Count;
			}
		}
		return new BuyProductRes() { Sid = sid, MyCoin = db.NumCoins, MyDiamond = db.NumDiamonds, MyEnergyCandy = db.NumEnergyCandies, MyFortunePoint = db.FortunePoints };
	}

	/// <summary>
	/// A run costs its energy candies (refilled first); it also takes one of each held EXP, shield
	/// and candy power booster and the random booster, which the reply lists. The walk tag is
	/// taken only when used (UseBoosterItem).
	/// </summary>
	Protocol.Protocol EnterGame(EnterGameReq req)
	{
		EnterGameRes res = new EnterGameRes();
		db.RefillEnergyCandies();
		if (db.NumEnergyCandies < req.useEnergyCandyCount)
		{
			mResult = Result.EnergyCandyNotEnough;
		}
		else
		{
			db.NumEnergyCandies -= req.useEnergyCandyCount;
			res.ItemExp = TakeBooster(SysTable.BOOSTER.TYPE.EXPx2);
			res.ItemLife = TakeBooster(SysTable.BOOSTER.TYPE.LIFEPLUS);
			res.ItemPower = TakeBooster(SysTable.BOOSTER.TYPE.CANDYPOWERPLUS);
			res.ItemRandom = db.RandomBoosterItemSid;
			db.RandomBoosterItemSid = 0;
		}
		res.MyEnergyCandy = db.NumEnergyCandies;
		return res;
	}

	// 1 when one was held and is now used, else 0
	int TakeBooster(SysTable.BOOSTER.TYPE type)
	{
		NetLocalDB.ItemInfo item = db.GetItem((int)type);
		if (item == null || item.Count <= 0)
		{
			return 0;
		}
		item.Count -= 1;
		return 1;
	}

	Protocol.Protocol UseBoosterItem(int sid)
	{
		NetLocalDB.ItemInfo item = db.GetItem(sid);
		if (item == null || item.Count <= 0)
		{
			return Fail(Result.NotOwned, new UseBoosterItemRes() { Sid = sid });
		}
		item.Count -= 1;
		return new UseBoosterItemRes() { Sid = sid, Count = item.Count };
	}

	Protocol.Protocol SelectCharacter(int sid)
	{
		NetLocalDB.CharacterInfo character = db.GetCharacter(sid);
		if (character == null)
		{
			return Fail(Result.NotOwned, new SelectCharacterRes());
		}
		db.UsedCharacterSid = sid;
		db.UsedCharacterLevel = character.Level;
		return new SelectCharacterRes();
	}

	Protocol.Protocol SelectCandymon(int sid)
	{
		NetLocalDB.CandymonInfo candymon = db.GetCandymon(sid);
		if (candymon == null)
		{
			return Fail(Result.NotOwned, new SelectCandymonRes());
		}
		db.UsedCandymonSid = sid;
		db.UsedCandymonLevel = candymon.Level;
		return new SelectCandymonRes();
	}

	Protocol.Protocol SetNextCharacter(int sid)
	{
		if (db.GetCharacter(sid) == null)
		{
			return Fail(Result.NotOwned, new SetNextCharacterRes() { Sid = db.NextCharacterSid });
		}
		db.NextCharacterSid = sid;
		return new SetNextCharacterRes() { Sid = sid };
	}

	/// <summary>
	/// Adds the run's coins and exp, levelling up at each LEVEL row's XP mark (exp counts within the
	/// level), and keeps the best and the weekly best score. Tail counts and lottery points are
	/// kept by ResultWindow itself.
	/// </summary>
	Protocol.Protocol SavePlayResult(PlayResultReq req)
	{
		CheckWeek();
		db.NumCoins += req.Coin;
		db.Exp += req.Exp;
		SysTable.LEVEL level = SysTable.Get<SysTable.LEVEL>(db.Level);
		while (level.XP > 0 && db.Exp >= level.XP && SysTable.TryGet<SysTable.LEVEL>(db.Level + 1) != null)
		{
			db.Exp -= level.XP;
			db.Level += 1;
			level = SysTable.Get<SysTable.LEVEL>(db.Level);
		}
		db.Highscore = Math.Max(db.Highscore, req.Score);
		db.WeeklyHighscore = Math.Max(db.WeeklyHighscore, req.Score);
		return new PlayResultRes() { Level = db.Level, MyExp = db.Exp, MyCoin = db.NumCoins, MyDiamond = db.NumDiamonds, MyFortunePoint = db.FortunePoints };
	}

	// Only a running event starts; one already started stays as it is.
	Protocol.Protocol StartEvent(int idx)
	{
		DateTime now = DateTime.Now;
		DataEventInfo info = db.Events.Find(e => e.idx == idx);
		if (info == null || info.startDate > now || info.endDate <= now)
		{
			return Fail(Result.InvalidRequest, new EventStartRes());
		}
		if (!db.MyEvents.Exists(e => e.idx == idx))
		{
			db.MyEvents.Add(new MyEventInfo() { idx = idx });
		}
		return new EventStartRes();
	}

	Protocol.Protocol FinishEvent(int idx)
	{
		MyEventInfo myEvent = db.MyEvents.Find(e => e.idx == idx);
		if (myEvent == null)
		{
			return Fail(Result.InvalidRequest, new EventDoneRes());
		}
		myEvent.iscomplete = true;
		return new EventDoneRes();
	}

	/// <summary>
	/// The first tutorial's end: its coins once, and the gate stops forcing it.
	/// </summary>
	Protocol.Protocol FinishTutorial()
	{
		TutorialRes res = new TutorialRes();
		if (db.tutorial == eTutorialType.FALSE)
		{
			res.getCoin = TUTORIAL_COINS;
			db.NumCoins += TUTORIAL_COINS;
			db.tutorial = eTutorialType.None;
		}
		return res;
	}
}
