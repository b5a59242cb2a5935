/*
 * Holds the shared waiting cover and the handlers for most out-game replies. Request shows the
 * cover, then passes the request and a handler to NetConn. Most On… handlers hide the cover and
 * let NetUtil.HandleFailed deal with a failed reply. On success they copy the server's totals into
 * Account.Instance, then have OutGameManager and the slot lists redraw. Where the reply lacks a
 * value, such as the chosen character or the event index, the handler reads it from the request.
 * The ability and booster replies end by refreshing the open buy window, whether the purchase
 * succeeded or not.
 */
using UnityEngine;

/// <summary>
/// The "waiting for the server" cover, shown while a request is out. The scenes that send requests
/// (OutGame, InGame) each hold one; scenes without it (the Gate) leave Self null, which NetConn and
/// NetUtil allow for.
/// </summary>
public class NetReqWindow : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so the most recently awakened cover is the one Request shows.
	/// </summary>
	public static NetReqWindow Self = null;

	/// <summary>
	/// True while the cover's GameObject is active itself, which Show and Hide switch.
	/// </summary>
	public bool shown
	{
		get { return gameObject.activeSelf; }
	}

	void Awake()
	{
		Self = this;
		// The cover starts hidden and appears only once a request goes out.
		Hide();
	}

	public void Show()
	{
		gameObject.SetActive(true);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}

	public static void Request(Protocol.Protocol req, NetConn.HandlerFunc action, bool alone = false)
	{
		// The cover is shown before sending, so it stays up for the whole round trip until the
		// handler hides it; alone is passed on unchanged.
		Self.Show();
		NetConn.Request(req, action, alone);
	}

	public void OnSelectCharacter(NFUN.ReqAndRes rar)
	{
		Hide();
		// When HandleFailed returns true, the handler stops before touching the account, so a
		// failed reply leaves all local state as it was.
		if (NetUtil.HandleFailed(rar.Req.ProtocolID, rar.Result))
		{
			return;
		}
		// The reply is not read here; the chosen Sid comes from the request that was sent.
		Account.Instance.MyInfo.UsedCharacterSid = ((SelectCharacterReq)rar.Req).Sid;
	}

	public void OnSetNextCharacterReq(NFUN.ReqAndRes rar)
	{
		if (NetUtil.HandleFailed(rar.Req.ProtocolID, rar.Result))
		{
			return;
		}
		// Unlike OnSelectCharacter, the Sid comes from the reply, not the request.
		Account.Instance.MyInfo.NextCharacterSid = ((SetNextCharacterRes)rar.Res).Sid;
	}

	public void OnInvitedFriendList(NFUN.ReqAndRes rar)
	{
		Hide();
		if (NetUtil.HandleFailed(rar.Req.ProtocolID, rar.Result))
		{
			return;
		}
		Account.Instance.InviteFriends = ((InvitedFriendList2Res)rar.Res).InviteFriends;
		// The same list just stored on the account is handed to the slots, so both stay in step.
		InviteFriendSlot.UpdateList(Account.Instance.InviteFriends);
	}

	/// <summary>
	/// The review reward is in; the store page opens for the review.
	/// </summary>
	public void OnReview(NFUN.ReqAndRes rar)
	{
		Hide();
		if (NetUtil.HandleFailed(rar.Req.ProtocolID, rar.Result))
		{
			return;
		}
		// The account's coin is set before OutGameManager.SetCoin refreshes the display on the
		// next line.
		Account.Instance.SetCoin(((ReviewRes)rar.Res).MyCoin);
		Account.Instance.MyInfo.review = true;
		OutGameManager.Instance.SetCoin();
		Application.OpenURL("market://details?id=com.example.jellycoaster");
	}

	// The event is complete; CheckEvent moves on to the next one.
	public void OnEventDone(NFUN.ReqAndRes rar)
	{
		Hide();
		if (NetUtil.HandleFailed(rar.Req.ProtocolID, rar.Result))
		{
			return;
		}
		// The reply carries no index, so the completed event is identified from the request.
		int idx = (rar.Req as EventDoneReq).eventidx;
		Account.Instance.EventListRes.listMyEvent.Find(e => e.idx == idx).iscomplete = true;
		// The event is marked complete first, so CheckEvent already sees it as done.
		OutGameManager.Instance.CheckEvent();
	}

	public void OnEnterGame(NFUN.ReqAndRes rar)
	{
		if (NetUtil.HandleFailed(rar.Req.ProtocolID, rar.Result))
		{
			return;
		}
		Hide();
		// The server's energy-candy total replaces the local one; UseEnergyCandy then gets the
		// count spent, taken from the request.
		Account.Instance.SetEnergyCandy(((EnterGameRes)rar.Res).MyEnergyCandy);
		OutGameManager.Instance.UseEnergyCandy(((EnterGameReq)rar.Req).useEnergyCandyCount);
	}

	public void OnBuyAbility(NFUN.ReqAndRes rar)
	{
		Hide();
		if (!NetUtil.HandleFailed(rar.Req.ProtocolID, rar.Result))
		{
			BuyAbilityRes res = rar.Res as BuyAbilityRes;
			AHMyInfo info = Account.Instance.MyInfo;
			// All four ability levels are copied from the reply, whichever one was bought.
			info.PointUpLevel = res.PointUpLevel;
			info.ExpUpLevel = res.ExpUpLevel;
			info.PowerUpLevel = res.PowerUpLevel;
			info.CcTimeLevel = res.CcTimeLevel;
			Account.Instance.SetCoin(res.MyCoin);
			OutGameManager.Instance.SetCoin();
			// AbilityType indexes {2, 1, 3, 0} on the next line, so it must be 0 to 3. For
			// example, type 0 maps to button 2 and type 3 to button 0.
			OutGameManager.Instance.SetUpgradeItems();
			// the play menu button of each ability type (OutGameManager.ShowBuyFX)
			OutGameManager.Instance.ShowBuyOkWindow(new int[] { 2, 1, 3, 0 }[res.AbilityType]);
		}
		// This call sits outside the success branch, so the buy window refreshes after a failed
		// purchase too.
		UpdateBuyWindow(BuyAbWindow.Self);
	}

	public void OnBuyBoosterItem(NFUN.ReqAndRes rar)
	{
		Hide();
		if (!NetUtil.HandleFailed(rar.Req.ProtocolID, rar.Result))
		{
			BuyBoosterItemRes res = rar.Res as BuyBoosterItemRes;
			Account.Instance.SetCoin(res.MyCoin);
			// The reply's Sid doubles as the booster type. BoosterCount is the new count for that
			// type.
			Account.Instance.SetBoosterItem((SysTable.BOOSTER.TYPE)res.Sid, res.BoosterCount);
			OutGameManager.Instance.SetCoin();
			OutGameManager.Instance.SetBoosterItemCount();
			// The OK popup appears only from the buy window. Sid 2 gives button 5; Sid 4 gives -1.
			if (BuyWindow.Self.IsShow)
			{
				// the boosters 1 to 3 have play menu buttons (BoostButton01-03)
				OutGameManager.Instance.ShowBuyOkWindow(res.Sid <= 3 ? res.Sid + 3 : -1);
			}
		}
		UpdateBuyWindow(BuyWindow.Self);
	}

	public void OnBuyRandomBoosterItem(NFUN.ReqAndRes rar)
	{
		Hide();
		if (NetUtil.HandleFailed(rar.Req.ProtocolID, rar.Result))
		{
			return;
		}
		BuyRandomBoosterItemRes res = rar.Res as BuyRandomBoosterItemRes;
		Account.Instance.SetCoin(res.MyCoin);
		Account.Instance.AddRandomBoosterItem(res.Sid);
		OutGameManager.Instance.SetCoin();
		// The random-booster purchase passes a fixed 9 to ShowBuyOkWindow.
		OutGameManager.Instance.ShowBuyOkWindow(9);
	}

	public void OnBuyCharacter(NFUN.ReqAndRes rar)
	{
		Hide();
		if (NetUtil.HandleFailed(rar.Req.ProtocolID, rar.Result))
		{
			return;
		}
		BuyCharacterRes res = rar.Res as BuyCharacterRes;
		// The character is added before the lists are rebuilt below, so they include it.
		Account.Instance.AddCharacter(res.Sid);
		Account.Instance.SetCoin(res.MyCoin);
		Account.Instance.SetDiamond(res.MyDiamond);
		OutGameManager.Instance.SetCoin();
		OutGameManager.Instance.SetCash();
		OutGameManager.Instance.SetCharacterList();
		OutGameManager.Instance.SetWalkTagList();
		WalkTagSlot.ResetSlots();
	}

	public void OnDrawCandymon(NFUN.ReqAndRes rar)
	{
		Hide();
		if (NetUtil.HandleFailed(rar.Req.ProtocolID, rar.Result))
		{
			return;
		}
		DrawCandymonRes res = rar.Res as DrawCandymonRes;
		// The old level is read before AddMyPartner and SetPartnerLv change it; reading it
		// afterwards would lose the new-partner case.
		int oldLevel = Account.Instance.GetPartnerLv(res.CballSid);
		Account.Instance.AddMyPartner(res.CballSid);
		Account.Instance.SetPartnerLv(res.CballSid, res.Level);
		Account.Instance.SetCoin(res.MyCoin);
		Account.Instance.SetDiamond(res.MyDiamond);
		OutGameManager.Instance.SetCoin();
		OutGameManager.Instance.SetCash();
		OutGameManager.Instance.SetPartnerList();
		CandymonBookSlot.SetDatas();
		SysTable.PARTNER data = SysTable.Get<SysTable.PARTNER>(res.CballSid);
		// oldLevel 0 means a new partner, so PickOk shows. Going from 2 to 3 shows the level-up
		// window. An unchanged level shows the coin window.
		if (oldLevel == 0)
		{
			CandymonPickOkWindow.Self.Show(data);
		}
		else if (res.Level > oldLevel)
		{
			CandymonPickLevelupWindow.Self.Show(data, res.Level);
		}
		else
		{
			CandymonPickCoinWindow.Self.Show(data);
		}
	}

	public void OnLevelUpCharacter(NFUN.ReqAndRes rar)
	{
		Hide();
		if (NetUtil.HandleFailed(rar.Req.ProtocolID, rar.Result))
		{
			return;
		}
		LevelUpCharacterRes res = rar.Res as LevelUpCharacterRes;
		Account.Instance.SetCharacterLv(res.Sid, res.Level);
		Account.Instance.SetCoin(res.MyCoin);
		// If the levelled character is the selected one, its SkillLevel is kept equal to the new
		// level.
		if (Account.Instance.SelectCharacter.Data.ID == res.Sid)
		{
			Account.Instance.SelectCharacter.SkillLevel = res.Level;
		}
		OutGameManager.Instance.SetCoin();
		CharacterSlot.ResetSlots();
	}

	public void OnLevelUpCandymon(NFUN.ReqAndRes rar)
	{
		Hide();
		if (NetUtil.HandleFailed(rar.Req.ProtocolID, rar.Result))
		{
			return;
		}
		LevelUpCandymonRes res = rar.Res as LevelUpCandymonRes;
		Account.Instance.SetPartnerLv(res.Sid, res.Level);
		Account.Instance.SetCoin(res.MyCoin);
		// The same sync as for characters: the selected partner's SkillLevel follows its new
		// level.
		if (Account.Instance.SelectPartner.Data.ID == res.Sid)
		{
			Account.Instance.SelectPartner.SkillLevel = res.Level;
		}
		OutGameManager.Instance.SetCoin();
		PartnerSlot.ResetSlots();
	}

	public void OnBuyProduct(NFUN.ReqAndRes rar)
	{
		Hide();
		if (NetUtil.HandleFailed(rar.Req.ProtocolID, rar.Result))
		{
			return;
		}
		BuyProductRes res = rar.Res as BuyProductRes;
		Account.Instance.SetCoin(res.MyCoin);
		Account.Instance.SetDiamond(res.MyDiamond);
		// A product may change any of the three currencies, so all three are taken from the reply.
		Account.Instance.SetEnergyCandy(res.MyEnergyCandy);
		OutGameManager.Instance.SetCoin();
		OutGameManager.Instance.SetCash();
		OutGameManager.Instance.SetLifeCount();
		// Called with no argument, unlike the other purchases.
		OutGameManager.Instance.ShowBuyOkWindow();
	}

	// After a shop reply the open buy window shows the new level, count and cost, its buttons back on.
	static void UpdateBuyWindow(PopupWindow window)
	{
		// A hidden window is left alone; only a shown one is refreshed.
		if (window.IsShow)
		{
			OutGameManager.Instance.UpdateShopItemBuyPopup();
		}
	}

	/// <summary>
	/// The run's result is saved: the account takes the server's totals, ResultWindow learns of a
	/// level-up and the rank, and shows.
	/// </summary>
	public void OnPlayResult(NFUN.ReqAndRes rar)
	{
		Hide();
		if (NetUtil.HandleFailed(rar.Req.ProtocolID, rar.Result))
			return;
		PlayResultRes res = rar.Res as PlayResultRes;
		Account account = Account.Instance;
		// The comparison runs before MyInfo.Level is overwritten below.
		if (res.Level > account.Level)
		{
			ResultWindow.Self.mLevelUp = true;
			account.ShowLevelup = true;
			// Levels 2 and 3 have their part of the lobby tutorial, started when the lobby opens.
			if (res.Level == 2 || res.Level == 3)
			{
				// For example, a reply level of 4 raises the level-up flags but starts no tutorial
				// part.
				GameSystem.leveltutorial = res.Level;
			}
		}
		account.MyInfo.Level = res.Level;
		account.MyInfo.Exp = res.MyExp;
		account.SetCoin(res.MyCoin);
		account.SetDiamond(res.MyDiamond);
		account.SetFortunePoint(res.MyFortunePoint);
		// Added with +=, so the three fortune-point parts pile up on whatever AddPlayFPoint
		// already holds.
		account.AddPlayFPoint += res.BestScoreFPoint + res.WeekBestScoreFPoint + res.WinRewardFoutunePoints;
		// The rank is set before Show, so the window has it when it opens.
		ResultWindow.Self.mRank = res.Rank;
		ResultWindow.Self.Show();
	}

	public void OnInviteFriend(NFUN.ReqAndRes rar)
	{
		Hide();
		if (NetUtil.HandleFailed(rar.Req.ProtocolID, rar.Result))
		{
			return;
		}
		SendOkWindow.Self.Show("已发送好友邀请");
	}

	public void OnSetMsgBlock(NFUN.ReqAndRes rar)
	{
		Hide();
		// The result is only handed to HandleFailed; success changes nothing else.
		NetUtil.HandleFailed(rar.Req.ProtocolID, rar.Result);
	}
}
