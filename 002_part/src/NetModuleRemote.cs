/*
 * Queues protocol requests and drains them in order from a Unity coroutine that checks the queue
 * every 0.1 seconds. RequestImpl appends to requestQueue and returns the request's index. The head
 * entry stays in the queue until its turn ends, so the drain loop and the 15-second NetworkTimeOut
 * guard both treat index 0 as the outstanding request. A request with a NetClass is fetched with
 * WWW, and a JSON reply whose ret is 1000 goes to OnResponse, which picks a handler by ProtocolID.
 * Each handler builds a typed response from reply fields, from Account, or from fixed values, and
 * OnResponse marks it successful and passes it to EnqueueResponse.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using Protocol;
using G.Util;

using LitJson;

public class NetModuleRemote : NetModule
{
	/// <summary>
	/// Index source for the first RequestImpl overload; each call takes the current value and then
	/// increments it, so the first request gets 0, the next 1, and so on.
	/// </summary>
	private uint nextPacketIndex = 0;
	/// <summary>
	/// While this is true, the drain loop in Start leaves the queue alone; the RequestImpl overload
	/// that takes a ReqAndRes clears it.
	/// </summary>
	private bool errorOccurred = false;
	/// <summary>
	/// Pending requests in arrival order. Index 0 is the one in flight: it is removed only after
	/// its reply, error or timeout has been handled.
	/// </summary>
	private List<NFUN.ReqAndRes> requestQueue = new List<NFUN.ReqAndRes>();
	private XXTea xxtea1 = new XXTea();
	private XXTea xxtea2 = new XXTea();
	
	string url = string.Empty;
	
	public long Suid = 0;
	public uint Hash = 0;
	
	public override void InitModule(NetConn parent)
	{
		base.InitModule(parent);
		
		url = parent.url;
	}
	
	/// <summary>
	/// Wraps req in a new ReqAndRes under the next index and queues it; the index returned is the
	/// one that ReqAndRes carries.
	/// </summary>
	public override uint RequestImpl(Protocol.Protocol req, bool alone)
	{
		uint idx = nextPacketIndex++;
		requestQueue.Add(new NFUN.ReqAndRes(idx, req, alone));

		return idx;
	}

	/// <summary>
	/// Queues a ready-made ReqAndRes under its own Index without touching nextPacketIndex, and
	/// clears errorOccurred first so the drain loop can run again.
	/// </summary>
	public override uint RequestImpl(NFUN.ReqAndRes rar)
	{
		errorOccurred = false;
		requestQueue.Add(rar);
		return rar.Index;
	}
	
	/// <summary>
	/// Unity runs an IEnumerator Start as a coroutine. The outer loop never ends: it drains the
	/// queue while errorOccurred is false, then waits 0.1 s and checks again, so a request queued
	/// later is picked up within that interval.
	/// </summary>
	IEnumerator Start()
	{
		while (true)
		{
			while (errorOccurred == false && requestQueue.Count > 0)
			{
				NFUN.ReqAndRes outstandingRAR = requestQueue[0];
				ProtocolID pid = outstandingRAR.Req.ProtocolID;
				NetClass requstNet = null;

				// A protocol with no request built for it is reported and dropped, and the loop goes
				// on with the next.
				if (requstNet == null)
				{
					SysDlg_OK.Push("Not handled protocol" + outstandingRAR.Req.ProtocolID,
						"Not handled", "确定");
					requestQueue.RemoveAt(0);
					continue;
				}

				// Only one timeout may be pending: an earlier one is cancelled before a fresh
				// 15-second timer starts for this request.
				if (IsInvoking("NetworkTimeOut") == true)
				{
					CancelInvoke("NetworkTimeOut");
				}
				Invoke("NetworkTimeOut", 15f);


				UnityEngine.Debug.Log("address : " + requstNet.port);
				WWW www;
				if(requstNet.form != null)
					www = new WWW(requstNet.port, requstNet.form);
				else
					www = new WWW(requstNet.port);

				// Suspends the coroutine until the WWW request finishes; the timer set above can
				// fire during this wait.
				yield return www;

				// On a transport error the request gets no response; it is still removed from the
				// queue below, and the loop moves on.
				if(www.error != null)
				{
					UnityEngine.Debug.Log("[Error:]" + www.error + "[Port:]"+ requstNet.port);
					CancelInvoke("NetworkTimeOut");
					NetReqWindow.Self.Hide();
					SysDlg_OK.Push("无法连接服务器！", "错误", "确定");
				}
				else
				{
					CancelInvoke("NetworkTimeOut");
					UnityEngine.Debug.Log("HTTPRequest : " + www.text);
					
					// The reply must be a JSON object with ret and data keys. ret is compared as
					// text, so only 1000 counts as success.
					JsonData jd = JsonMapper.ToObject(www.text);
					
					if(jd["ret"].ToString() == "1000")
					{
						OnResponse(outstandingRAR, jd["data"]);
					}
					else
					{
						// Any other ret is shown in an error dialog, and the request is dropped
						// without a response.
						SysDlg_OK.Push("服务器错误:" + jd["ret"].ToString(), "错误", "确定");
						NetReqWindow.Self.Hide();
					}
				}

				// Removing the head only here keeps it at index 0 during the wait, which
				// NetworkTimeOut relies on when it removes index 0.
				requestQueue.RemoveAt(0);
				outstandingRAR = null;
			}
			yield return new WaitForSeconds(0.1f);
		}
	}
	
	/// <summary>
	/// Runs when 15 s pass without a reply. StopAllCoroutines also ends the Start loop, and the
	/// head request is dropped from the queue; the loop then starts again for the rest.
	/// </summary>
	private void NetworkTimeOut()
	{
		StopAllCoroutines();
		SysDlg_OK.Push("网络连接超时", "错误", "确定");
		LFCoverTouch.Instance.End();
		requestQueue.RemoveAt(0);
		StartCoroutine(Start());
	}
	
	/// <summary>
	/// Turns a successful reply into a typed response. A protocol ID with no case leaves res null,
	/// so nothing is enqueued and that request gets no response. Every response that is built is
	/// marked Success, whatever its fields hold.
	/// </summary>
	void OnResponse(NFUN.ReqAndRes rar, JsonData data)
	{			
		Protocol.Protocol res = null;
		
		switch (rar.Req.ProtocolID)
		{
		case ProtocolID.MyInfo:
			res = HandleRequestMyInfo(data);
			break;
		case ProtocolID.CheckEnergyCandy:
			res = HandleRequestCheckEnergyCandy(data);
			break;
		case ProtocolID.BuyAbility:
			res = HandleRequestBuyAbility(data);
			break;
		case ProtocolID.SetNextCharacter:
			res = HandleRequestSetNextCharacter(data);
			break;
		case ProtocolID.PlayResult:
			res = HandleRequestPlayResult(data);
			break;
		case ProtocolID.BuyBoosterItem:
			res = HandleRequestBuyBoosterItem(data);
			break;
		case ProtocolID.BuyRandomBoosterItem:
			res = HandleRequestBuyRandomBoosterItem(data);
			break;
		case ProtocolID.BuyCharacter:
			res = HandleRequestBuyCharacter(data);
			break;
		case ProtocolID.DrawCandymon:
			res = HandleRequestDrawCandymon(data);
			break;
		case ProtocolID.BuyProduct:
			res = HandleRequestBuyProduct(data);
			break;
		case ProtocolID.DrawFortuneCandy:
			res = HandleRequestDrawFortuneCandy(data);
			break;
		case ProtocolID.EnterGame:
			res = HandleRequestEnterGame(data);
			break;
		case ProtocolID.LevelUpCandymon:
			res = HandleRequestLevelUpCandymon(data);
			break;
		case ProtocolID.LevelUpCharacter:
			res = HandleRequestLevelUpCharacter(data);
			break;
		case ProtocolID.SelectCandymon:
			res = HandleRequestSelectCandymon(data);
			break;
		case ProtocolID.SelectCharacter:
			res = HandleRequestSelectCharacter(data);
			break;
		case ProtocolID.UseBoosterItem:
			res = HandleRequestUseBoosterItem(data);
			break;
		case ProtocolID.LastRun:
			res = HandleLastRun(data);
			break;
		case ProtocolID.EventList:
			res = HandleEventList();
			break;
		case ProtocolID.Tutorial:
			res = HandleRequestTutorial(data);
			break;
		default:
			break;
		}
		
		if(res != null)
		{
			rar.Result = (short)Result.Success;
			rar.Res = res;
			
			// Enqueue for result handling
			EnqueueResponse(rar);
		}
	}
	/// <summary>
	/// Ignores the reply and reports a fixed 300 coins.
	/// </summary>
	private Protocol.Protocol HandleRequestTutorial(JsonData data)
	{
		TutorialRes tutorialRes = new TutorialRes ();
		tutorialRes.getCoin = 300;
		return tutorialRes;

	}
	/// <summary>
	/// Returns a response holding two empty lists; the reply is not read.
	/// </summary>
	private Protocol.Protocol HandleEventList()
	{
		EventListRes res = new EventListRes ();
		res.listEvent = new List<DataEventInfo> ();
		res.listMyEvent = new List<MyEventInfo> ();

		return res;
	}
	/// <summary>
	/// Returns a new UseBoosterItemRes with default fields; the reply is not read.
	/// </summary>
	private Protocol.Protocol HandleLastRun(JsonData data)
	{
		UseBoosterItemRes res = new UseBoosterItemRes ();
		return res;
	}
	/// <summary>
	/// Fixed values, Sid 1 and Count 0, independent of the reply.
	/// </summary>
	private Protocol.Protocol HandleRequestUseBoosterItem(JsonData data)
	{
		UseBoosterItemRes res = new UseBoosterItemRes ();
		res.Sid = 1;
		res.Count = 0;
		return res;
	}
	/// <summary>
	/// Returns an empty SelectCharacterRes; the reply is not read.
	/// </summary>
	private Protocol.Protocol HandleRequestSelectCharacter(JsonData data)
	{
		SelectCharacterRes selCharacterRes = new SelectCharacterRes();

		return selCharacterRes;
	}
	private Protocol.Protocol HandleRequestSelectCandymon(JsonData data)
	{
		SelectCandymonRes selCandymonRes = new SelectCandymonRes();
		
		return selCandymonRes;
	}

	/// <summary>
	/// Takes the role index, its new level and the coin total from the reply, and each int cast
	/// needs an int value in that field. Fortune points come from Account.Instance instead.
	/// </summary>
	private Protocol.Protocol HandleRequestLevelUpCharacter(JsonData data)
	{

		LevelUpCharacterRes levelUpCharacterRes = new LevelUpCharacterRes();
		levelUpCharacterRes.Sid = (int)data["updateRoleIndex"];
		levelUpCharacterRes.Level = (int)data["updateRoleLv"];
		levelUpCharacterRes.MyCoin = (int)data["coinCount"];
		levelUpCharacterRes.MyFortunePoint = Account.Instance.FortunePoint;


		return levelUpCharacterRes;
	}
	
	/// <summary>
	/// Mirrors the character level-up, reading updatePetLv and updatePetIndex; fortune points again
	/// come from Account.Instance.
	/// </summary>
	private Protocol.Protocol HandleRequestLevelUpCandymon(JsonData data)
	{
		LevelUpCandymonRes levelUpCandymonRes = new LevelUpCandymonRes();
		levelUpCandymonRes.Level = (int)data["updatePetLv"];
		levelUpCandymonRes.Sid = (int)data["updatePetIndex"];
		levelUpCandymonRes.MyCoin = (int)data["coinCount"];
		levelUpCandymonRes.MyFortunePoint = Account.Instance.FortunePoint;
		return levelUpCandymonRes;
	}
	
	/// <summary>
	/// Builds a fixed response, with all four item counts at 0 and five energy candies; the reply
	/// is not read.
	/// </summary>
	private Protocol.Protocol HandleRequestEnterGame(JsonData data)
	{
		EnterGameRes enterGameRes = new EnterGameRes();
		enterGameRes.ItemExp = 0;
		enterGameRes.ItemLife = 0;
		enterGameRes.ItemPower = 0;
		enterGameRes.ItemRandom = 0;
		enterGameRes.MyEnergyCandy = 5;
		return enterGameRes;
	}
	
	/// <summary>
	/// FortuneCandySid is set to 1 whatever the reply holds.
	/// </summary>
	private Protocol.Protocol HandleRequestDrawFortuneCandy(JsonData data)
	{
		int lotcount= (int)data["lotteryPoint"];
		
		DrawFortuneCandyRes drawFortuneCandyRes = new DrawFortuneCandyRes();
		drawFortuneCandyRes.FortuneCandySid = 1;
	
		return drawFortuneCandyRes;
	}
	
	/// <summary>
	/// Coin, diamond and fortune-point totals come from the reply, and the energy-candy count from
	/// the nested phyPower.phyCount. Sid is fixed at 0.
	/// </summary>
	private Protocol.Protocol HandleRequestBuyProduct(JsonData data)
	{
		BuyProductRes buyProductRes = new BuyProductRes();
		buyProductRes.Sid = 0;
		buyProductRes.MyCoin = (int)data["coinCount"];
		buyProductRes.MyDiamond = (int)data["diamondCount"];
		buyProductRes.MyEnergyCandy = (int)data["phyPower"]["phyCount"];
		buyProductRes.MyFortunePoint = (int)data["lotteryPoint"];
		return buyProductRes;
	}
	
	private Protocol.Protocol HandleRequestDrawCandymon(JsonData data)
	{

		DrawCandymonRes drawCandymonRes = new DrawCandymonRes();
		drawCandymonRes.CballSid = (int)data["getPet"];
		return drawCandymonRes;
	}
	
	/// <summary>
	/// The role id comes from the nested role object, and fortune points come from
	/// Account.Instance.
	/// </summary>
	private Protocol.Protocol HandleRequestBuyCharacter(JsonData data)
	{
		BuyCharacterRes buyCharacterRes = new BuyCharacterRes();
		buyCharacterRes.Sid = (int)data["role"]["id"];
		buyCharacterRes.MyCoin = (int)data["coinCount"];
		buyCharacterRes.MyDiamond = (int)data["diamondCount"];
		buyCharacterRes.MyFortunePoint = Account.Instance.FortunePoint;
		return buyCharacterRes;
	}
	
	private Protocol.Protocol HandleRequestBuyRandomBoosterItem(JsonData data)
	{
		
		BuyRandomBoosterItemRes buyRandomBoosterItemRes = new BuyRandomBoosterItemRes();
		int boosterSid = (int)data["randPropItemId"];
		
		// Maps the server's item id to a booster Sid: 1 to 7, 2 to 5, 3 to 1, 4 to 3 and 5 to 2.
		// Any other value passes through unchanged, so 9 stays 9. HandleRequestBuyBoosterItem and
		// MakeMyInfo repeat this table.
		switch(boosterSid)
		{
		case 1:
			boosterSid = 7;
			break;
		case 2:
			boosterSid = 5;
			break;
		case 3:
			boosterSid = 1;
			break;
		case 4:
			boosterSid = 3;
			break;
		case 5:
			boosterSid = 2;
			break;
		}
		
		buyRandomBoosterItemRes.MyCoin = (int)data["coinCount"];
		buyRandomBoosterItemRes.MyFortunePoint =Account.Instance.FortunePoint;
		buyRandomBoosterItemRes.Sid = boosterSid;

		return buyRandomBoosterItemRes;
	}
	
	/// <summary>
	/// Uses the same id-to-Sid table, so buyIndex 2 yields Sid 5. BoosterCount is read from
	/// propItemCount.
	/// </summary>
	private Protocol.Protocol HandleRequestBuyBoosterItem(JsonData data)
	{

		
		
		BuyBoosterItemRes buyBoosterItemRes = new BuyBoosterItemRes();
		int boosterSid = (int)data["buyIndex"];
		
		switch(boosterSid)
		{
		case 1:
			boosterSid = 7;
			break;
		case 2:
			boosterSid = 5;
			break;
		case 3:
			boosterSid = 1;
			break;
		case 4:
			boosterSid = 3;
			break;
		case 5:
			boosterSid = 2;
			break;
		}
		
		buyBoosterItemRes.Sid = boosterSid;
		buyBoosterItemRes.MyFortunePoint = Account.Instance.FortunePoint;
		buyBoosterItemRes.MyCoin = (int)data["coinCount"];
		buyBoosterItemRes.BoosterCount = (int)data["propItemCount"];
		
		return buyBoosterItemRes;
	}
	
	/// <summary>
	/// Only level, coins, diamonds and experience come from the reply. Fortune points come from
	/// Account.Instance, and the rank, reward and win fields are set to 0.
	/// </summary>
	private Protocol.Protocol HandleRequestPlayResult(JsonData data)
	{
		PlayResultRes playResultRes = new PlayResultRes();
		playResultRes.Level = (int)data["gameLv"];
		playResultRes.MyCoin = (int)data["coinCount"];
		playResultRes.MyDiamond = (int)data["diamondCount"];
		playResultRes.MyExp = (int)data["gameExp"];
		playResultRes.MyFortunePoint = Account.Instance.FortunePoint;
		playResultRes.Rank = 0;
		playResultRes.LevelUpRewardDiamonds = 0;
		playResultRes.LevelUpRewardCoins = 0;
		playResultRes.BestScoreFPoint = 0;
		playResultRes.WeekBestScoreFPoint = 0;
		playResultRes.WinRewardFoutunePoints = 0;

		playResultRes.WinCount = 0;

		
		return playResultRes;
	}
	
	/// <summary>
	/// Sid is fixed at 1; the reply is not read.
	/// </summary>
	private Protocol.Protocol HandleRequestSetNextCharacter(JsonData data)
	{
		SetNextCharacterRes setNextCharacterRes = new SetNextCharacterRes();
		setNextCharacterRes.Sid = 1;

		return setNextCharacterRes;
	}
	
	/// <summary>
	/// AbilityType comes from updateIndex, and the four level fields are copied from candyPoint,
	/// expPoint, revelryTime and candyTime.
	/// </summary>
	private Protocol.Protocol HandleRequestBuyAbility(JsonData data)
	{
		
		BuyAbilityRes buyAbilityRes = new BuyAbilityRes();
		buyAbilityRes.AbilityType = (int)data["updateIndex"];
		buyAbilityRes.MyCoin = (int)data["coinCount"];
		buyAbilityRes.PointUpLevel =  (int)data["candyPoint"];
		buyAbilityRes.ExpUpLevel = (int)data["expPoint"] ;
		buyAbilityRes.PowerUpLevel = (int)data["revelryTime"];
		buyAbilityRes.CcTimeLevel = (int)data["candyTime"];
		return buyAbilityRes;
	}
	
	/// <summary>
	/// The candy count and the server date come from the reply's phyPower object, with the count
	/// narrowed to short. The bonus is 0, the count date is LFServerManager's current time, and
	/// Suid is NetConn.mySuid.
	/// </summary>
	private Protocol.Protocol HandleRequestCheckEnergyCandy(JsonData data)
	{

		
		CheckEnergyCandyRes checkEnergyCandyRes = new CheckEnergyCandyRes();
		checkEnergyCandyRes.EnergyCandyInfo = new EnergyCandyInfo();
		checkEnergyCandyRes.EnergyCandyInfo.bonusEnergyCandy = 0;
		checkEnergyCandyRes.EnergyCandyInfo.energyCandyCount_date = LFServerManager.Instance.GetNowTime();
		checkEnergyCandyRes.EnergyCandyInfo.myEnergyCandy = (short)data["phyPower"]["phyCount"];
		checkEnergyCandyRes.EnergyCandyInfo.Suid = NetConn.mySuid;
		checkEnergyCandyRes.server_date = SRUserData.GetServerDate((int)data["phyPower"]["time"]);
		return checkEnergyCandyRes;
	}
	
	private Protocol.Protocol HandleRequestMyInfo(JsonData data)
	{ 
		MyInfoRes myInfoRes = new MyInfoRes();
		myInfoRes.myInfo = MakeMyInfo(data);
		
		return myInfoRes;
	}
	
	/// <summary>
	/// Builds the full player state from a MyInfo reply. Fortune points, rank and the used
	/// character and candymon levels are fixed at 0, 0, 1 and 1 rather than read from the reply.
	/// </summary>
	public static MyInfo MakeMyInfo(JsonData data)
	{
		MyInfo myinfo = new MyInfo();
		// isTutorial true gives Probation; false gives None.
		myinfo.tutorial = ((bool)data["isTutorial"] == true? eTutorialType.Probation : eTutorialType.None);
		myinfo.PointUpLevel = (int)data["candyPoint"];
		myinfo.ExpUpLevel = (int)data["expPoint"];
		myinfo.PowerUpLevel = (int)data["revelryTime"];
		myinfo.CcTimeLevel = (int)data["candyTime"];
		myinfo.Exp = (int)data["gameExp"];
		myinfo.FortunePoints = 0;
		myinfo.Highscore = (int)data["maxScore"];
		myinfo.Level = (int)data["gameLv"];
		myinfo.NextCharacterSid = (int)data["nextRoleId"];
		myinfo.Nickname = data["gameName"].ToString();
		myinfo.NumCoins = (int)data["coinCount"];
		myinfo.NumDiamonds = (int)data["diamondCount"];
		myinfo.NumEnergyCandies = (int)data["phyPower"]["phyCount"];
		myinfo.Rank = 0;
		myinfo.UsedCandymonLevel = 1;
		myinfo.UsedCandymonSid = (int)data["curPet"];
		myinfo.UsedCharacterLevel = 1;
		myinfo.UsedCharacterSid = (int)data["curRole"];
		myinfo.WeeklyHighscore = (int)data["weeklyMaxScore"];
		
		myinfo.CharacterInven = new List<CharacterInfo>();
		// Only roles with a level above 0 enter the inventory, so entries with lv 0, 2 and 0 add a
		// single CharacterInfo.
		for(int i = 0; i < data["roleArray"].Count; i++)
		{
			if((int)data["roleArray"][i]["lv"] > 0)
			{
				CharacterInfo add_info = new CharacterInfo();
				add_info.Sid = (int)data["roleArray"][i]["id"];
				add_info.Level = (int)data["roleArray"][i]["lv"];
				myinfo.CharacterInven.Add(add_info);
			}
		}
		
		myinfo.CandymonInven = new List<CandymonInfo>();
		// Pets use the same filter. Their level is read as a short, and the date and use fields
		// start at 0.
		for(int i = 0; i < data["petArray"].Count; i++)
		{
			if((short)data["petArray"][i]["lv"] > 0)
			{
				CandymonInfo add_info = new CandymonInfo();
				add_info.Sid = (int)data["petArray"][i]["id"] ;
				add_info.Level = (short)data["petArray"][i]["lv"];
				add_info.GetDate = 0;
				add_info.UseCount = 0;
				add_info.UseDate = 0;
				myinfo.CandymonInven.Add(add_info);
			}
		}
		
		myinfo.ItemInven = new ItemInventory();
		myinfo.ItemInven.Items = new List<ItemInfo>();
		// propItemArray needs at least five entries, and position decides the Sid: positions 0 to
		// 4 feed Sids 7, 5, 1, 3 and 2. This matches the id table below, since each position
		// equals id minus 1.
		myinfo.ItemInven.Items.Add(new ItemInfo{Sid =1, Count =(int)data["propItemArray"][2]["count"]});
		myinfo.ItemInven.Items.Add(new ItemInfo{Sid =2, Count =(int)data["propItemArray"][4]["count"]});
		myinfo.ItemInven.Items.Add(new ItemInfo{Sid =3, Count =(int)data["propItemArray"][3]["count"]});
		myinfo.ItemInven.Items.Add(new ItemInfo{Sid =5, Count =(int)data["propItemArray"][1]["count"]});
		myinfo.ItemInven.Items.Add(new ItemInfo{Sid =7, Count =(int)data["propItemArray"][0]["count"]});
		
		// randPropItemId goes through the same id-to-Sid table as the two booster purchases.
		int randomBoosterSid = (int)data["randPropItemId"];
		
		switch(randomBoosterSid)
		{
		case 1:
			randomBoosterSid = 7;
			break;
		case 2:
			randomBoosterSid = 5;
			break;
		case 3:
			randomBoosterSid = 1;
			break;
		case 4:
			randomBoosterSid = 3;
			break;
		case 5:
			randomBoosterSid = 2;
			break;
		}
		
		myinfo.ItemInven.RandomBoosterSid = randomBoosterSid;

		return myinfo;
	}
}
