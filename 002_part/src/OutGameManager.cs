/*
 * Runs the lobby scene between games. Start finds the scene's UI objects by path, reconciles the
 * saved character, partner and tag-character choices with Account.Instance, builds the shop lists
 * and schedules the opening popups through Invoke. Update then scrolls the backgrounds, refreshes
 * the coin and booster badges, applies any pending menu switch from mNextMenu to mMenu, and runs
 * the energy-candy timer. Button handlers open windows, send requests through NetConn or
 * NetReqWindow, and redraw labels; many are reached by name through Invoke strings or tween
 * callWhenFinished. State is shared through the static Instance set in Awake, Account.Instance,
 * NetModuleLocal.db, AHPlayerPrefs keys and GameSystem statics.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Protocol;
using System.IO;
using System.Text;

public class OutGameManager : MonoBehaviour
{
	private enum RankingTab
	{
		Friend,
		GameFriend,

		MAX,
	}

	public int[] mPartner;
	public int j = 0;
	/// <summary>
	/// The screens Update can switch between. NONE in mNextMenu means no switch is pending, and
	/// Update ignores it.
	/// </summary>
	public enum MENU
	{
		NONE,

		READY,
		PLAY,
		SELECT,
	}

	/// <summary>
	/// Each value is an index into mSelectTab, mSelectLists and mSelectListRoots, which Start sizes
	/// as SENDGEM + 1 (nine entries); tab objects are found as Bar0 to Bar8 in this same order.
	/// </summary>
	public enum SELECTMENU
	{
		CHARACTER,
		PARTNER,
		COIN,
		ENEGYCANDY,
		GEM,
		WALKTAG,
		CANDYMONBUY,
		CANDYMONBOOK,
		SENDGEM,
	}

	/// <summary>
	/// The four *_UPGRADE values are ability upgrades, which ShowBuyWindow shows in BuyAbWindow.
	/// Every other value except NONE is a booster shown in BuyWindow. NONE marks that no popup item
	/// is selected.
	/// </summary>
	public enum SHOPITEM
	{
		NONE,

		CANDYPOINT_UPGRADE,
		EXP_UPGRADE,
		FEVERTIME_UPGRADE,
		CANDYPOWER_UPGRADE,

		SHIELD_BOOST,
		ZETCOASTER_BOOST,
		WALKTAG_BOOST,
		ITEMTIME_BOOST,
		EXP_BOOST,
		RANDOM_BOOST,
		CANDYPOWER_BOOST,
	}

	/// <summary>
	/// mMenu is the screen Update last applied, and mNextMenu is the one requested for the next
	/// frame. mPrevMenu records the screen to return to when HideSelectMenu leaves SELECT.
	/// </summary>
	public MENU mMenu = MENU.NONE;
	public MENU mNextMenu = MENU.NONE;
	public MENU mPrevMenu = MENU.NONE;

	/// <summary>
	/// The item whose popup was last filled by ShowShopItemBuyPopup; BuyShopItem and
	/// HideShopItemBuyPopup1 switch on it, and HideShopItemBuyPopup_Close resets it to NONE.
	/// </summary>
	private SHOPITEM mSelectShopItem = SHOPITEM.NONE;

	private bool mFirstUpdate = false;
	private bool mIsOpenEventDungeon = false;

	/// <summary>
	/// Price of the item in the open buy popup, set by ShowShopItemBuyPopup and compared with
	/// Account.Instance.Coin in BuyShopItem; it is 0 when an ability is already at level 30.
	/// </summary>
	AHInt mUseCoin = 0;
	
	/// <summary>
	/// Amounts waiting to be shown by ShowFPointText, one message per field in this order. That
	/// coroutine reads and zeroes them together, so amounts added during its run wait for the next
	/// run.
	/// </summary>
	public AHInt BuyShopItemFPoint = 0;
	public AHInt BuyItemFPoint = 0;
	public AHInt BuyCharFPoint = 0;
	public AHInt BuyDailyFPoint = 0;
	public AHInt BuyCandymonFPoint = 0;
	
	/// <summary>
	/// Update starts ShowFPointText whenever this is above zero and no run is active. Entering
	/// READY with FortunePoint at 3000 or more sets it to 1 just to trigger that run.
	/// </summary>
	public AHInt AddFPoint = 0;

	public TweenPosition mRootTween;

	UICamera mUICamera;
	/// <summary>
	/// Finds the camera lazily on first use; Start also assigns mUICamera directly, so after Start
	/// this only returns the cached component.
	/// </summary>
	public UICamera UICamera
	{
		get
		{
			if (mUICamera == null)
			{
				mUICamera = GameObject.Find("UI Root/Camera").GetComponent<UICamera>();
			}

			return mUICamera;
		}
	}

	public void EnableInput()
	{
	}

	public void DisableInput()
	{
	}
	
	/// <summary>
	/// Fits each shop list's view camera to the main UI camera's viewport. path[i] and path2[i]
	/// must name the same list, because each view camera is moved to its matching anchor's
	/// position.
	/// </summary>
	void InitViewport(Camera camera2d)
	{
		string[] path = new string[] {
			"CharacterList/View Camera",
			"CandymonBookList/View Camera",
			"CoinList/View Camera",
			"EnegyCandyList/View Camera",
			"GemList/View Camera",
			"PartnerList/View Camera",
			"WalkTagCharacterList/View Camera",
		};
		string[] path2 = new string[] {
			"CharacterList/Anchor",
			"CandymonBookList/Anchor",
			"CoinList/Anchor",
			"EnegyCandyList/Anchor",
			"GemList/Anchor",
			"PartnerList/Anchor",
			"WalkTagCharacterList/Anchor",
		};

		// 480 / (480 * h) reduces to 1 / h: a viewport height of 0.8 gives 1.25, and a full-height
		// viewport gives 1.
		float height = 480f / (480f * camera2d.rect.height);

		for (int i = 0; i < path.Length; ++i)
		{
			Camera viewCamera2d = GameObject.Find(path[i]).camera;
			viewCamera2d.GetComponent<UIViewport>().fullSize = height;
			viewCamera2d.transform.localPosition = GameObject.Find(path2[i]).transform.localPosition;
		}

		// The top layer's orthographic camera gets the same factor, so its layout scales like the
		// lists above.
		Camera topCamera = GameObject.Find("TopLayer/View Camera").camera;
		topCamera.orthographicSize = height;
	}

	IEnumerator EnableCheckEnergyCandy()
	{
		yield return new WaitForSeconds(10f);
		mIsCheckEnergyCandy = false;
	}

	void OnCheckEnergyCandy(NFUN.ReqAndRes rar)
	{
		// The re-enable is started whether or not the call failed, so UpdateTime checks again
		// after 10 s.
		StartCoroutine(EnableCheckEnergyCandy());

		if (NetUtil.Failed(rar.Result))
		{
			return;
		}
		
		// Both 0 and 1 count as usable results here once NetUtil.Failed has filtered out failures;
		// the energy info is stored with the server date and the life icons are redrawn.
		if ((rar.Result == 0) || (rar.Result == 1))
		{
			CheckEnergyCandyRes res = rar.Res as CheckEnergyCandyRes;		
			Account.Instance.SetEnergyCandyInfo(res.EnergyCandyInfo, res.server_date);
			SetLifeCount();
		}
	}

	void CheckAttendance()
	{

	}
	
	/// <summary>
	/// Reconciles the three saved choices in AHPlayerPrefs (main character, partner, tag character)
	/// with Account.Instance. A saved value of -1 means nothing was saved. A saved id that differs
	/// from the account's and is owned (level above 0) is kept and flagged for sending. An id of 0
	/// or one that is not owned is replaced by the account's current choice. The method ends by
	/// saving the prefs and calling SendSelected.
	/// </summary>
	void CheckSelected()
	{
		// The flags are cleared first so that only the mismatches found below cause requests in
		// SendSelected.
		Account.Instance.SendCharacterID		= false;
		Account.Instance.SendCandymonID			= false;
		Account.Instance.SendWalkTagCharacterID	= false;

		int SeletedCharactorID = AHPlayerPrefs.GetInt("SelectCharacterID", -1);
		// Example: saved 5, account 3, GetCharacterLv(5) = 2 gives SendCharacterID = true and
		// keeps 5; saved 5 with level 0 rewrites the pref to 3. A saved 1 or -1 falls to the else
		// branch.
		if ((SeletedCharactorID != 1) &&
			(SeletedCharactorID != -1) &&
			(SeletedCharactorID != Account.Instance.SelectCharacter.Data.ID))
		{
			int selectedLv = Account.Instance.GetCharacterLv(SeletedCharactorID);
			
			if ((SeletedCharactorID == 0) ||
				(selectedLv == 0))
			{
				AHPlayerPrefs.SetInt("SelectCharacterID", Account.Instance.SelectCharacter.Data.ID);
				SeletedCharactorID = Account.Instance.SelectCharacter.Data.ID;
			}
			else
			{
				Account.Instance.SendCharacterID = true;
			}
		}
		else
		{
			// When the saved value matches, is 1 or is missing, the account's character is stored
			// if it is owned; otherwise the pref falls back to id 1.
			int selectedLv = Account.Instance.GetCharacterLv(Account.Instance.SelectCharacter.Data.ID);
			if (selectedLv > 0)
			{
				AHPlayerPrefs.SetInt("SelectCharacterID", Account.Instance.SelectCharacter.Data.ID);
				SeletedCharactorID = Account.Instance.SelectCharacter.Data.ID;
			}
			else
			{
				AHPlayerPrefs.SetInt("SelectCharacterID", 1);
				SeletedCharactorID = 1;
			}
		}

		// Same rules as the main character, except that a saved 1 is not treated specially here.
		int SeletedPartnerID = AHPlayerPrefs.GetInt("SelectCandymonID", -1);
		if ((SeletedPartnerID != -1) &&
			(SeletedPartnerID != Account.Instance.SelectPartner.Data.ID))
		{
			int selectedLv = Account.Instance.GetPartnerLv(SeletedPartnerID);
			
			if ((SeletedPartnerID == 0) ||
				(selectedLv == 0))
			{
				AHPlayerPrefs.SetInt("SelectCandymonID", Account.Instance.SelectPartner.Data.ID);
			}
			else
			{
				Account.Instance.SendCandymonID = true;
			}
		}
		else
		{
			int selectedLv = Account.Instance.GetPartnerLv(Account.Instance.SelectPartner.Data.ID);
			if (selectedLv > 0)
			{
				AHPlayerPrefs.SetInt("SelectCandymonID", Account.Instance.SelectPartner.Data.ID);
			}
			else
			{
				AHPlayerPrefs.SetInt("SelectCandymonID", 1);
			}
		}
		
		// SeletedPartnerID is reused from here on to hold the tag character id. A tag equal to the
		// main character is cleared at once, both in Account and in the pref.
		SeletedPartnerID = AHPlayerPrefs.GetInt("SelectWalkTagCharacterID", -1);
		if (SeletedPartnerID != -1)
		{
			if (SeletedCharactorID == SeletedPartnerID)
			{
				if (Account.Instance.SelectWalkTagCharacter != null)
				{
					Account.Instance.SelectWalkTagCharacter = null;
				}

				AHPlayerPrefs.SetInt("SelectWalkTagCharacterID", -1);
			}
			else
			{
				if (Account.Instance.SelectWalkTagCharacter != null)
				{
					// Only a saved id that differs from the current tag object is checked; if they
					// match, nothing changes.
					if (SeletedPartnerID != Account.Instance.SelectWalkTagCharacter.Data.ID)
					{
						int selectedLv = Account.Instance.GetCharacterLv(SeletedPartnerID);
						
						// An id below 1, or a character not owned, is replaced in the pref by the
						// tag currently held in Account.
						if ((SeletedPartnerID < 1) ||
							(selectedLv == 0))
						{
							AHPlayerPrefs.SetInt("SelectWalkTagCharacterID", Account.Instance.SelectWalkTagCharacter.Data.ID);
						}
						else
						{
							Account.Instance.SelectWalkTagCharacter.SetCharacter(SeletedPartnerID);
							Account.Instance.SendWalkTagCharacterID = true;
						}
					}
				}
				else
				{
					// No tag object exists yet: one is created only if the saved character is
					// owned. Otherwise the pref is reset to -1.
					int selectedLv = Account.Instance.GetCharacterLv(SeletedPartnerID);
					if (selectedLv > 0)
					{
						Account.Instance.SendWalkTagCharacterID = true;
						
						if (Account.Instance.SelectWalkTagCharacter == null)
						{
							Account.Instance.SelectWalkTagCharacter = new CharacterData();
							Account.Instance.SelectWalkTagCharacter.SetCharacter(SeletedPartnerID);
						}
					}
					else
					{
						AHPlayerPrefs.SetInt("SelectWalkTagCharacterID", -1);
						Account.Instance.SelectWalkTagCharacter = null;
					}
				}
			}
		}
		
		// Runs after the reconciliation so that a tag still missing or equal to the main character
		// is chosen from the inventory before anything is sent.
		CheckWalkTagCharacter();

		AHPlayerPrefs.Save();
		
		SendSelected();
	}

	// Also run when a slot makes the tag partner the main character.
	public void CheckWalkTagCharacter()
	{
		if (Account.Instance.SelectWalkTagCharacter != null)
		{
			if (Account.Instance.SelectWalkTagCharacter.Data.ID == Account.Instance.SelectCharacter.Data.ID)
			{
				if (Account.Instance.GetCharacterCount() > 1)
				{
					// 첫번째 캐릭터가 선택되었을때 다른 캐릭터로 설정
					if (Account.Instance.MyInfo.CharacterInven[0].Sid == Account.Instance.SelectCharacter.Data.ID)
					{
						Account.Instance.SelectWalkTagCharacter.SetCharacter((int)Account.Instance.MyInfo.CharacterInven[1].Sid);
					}
					else
					{
						Account.Instance.SelectWalkTagCharacter.SetCharacter((int)Account.Instance.MyInfo.CharacterInven[0].Sid);
					}
				}
				
				Account.Instance.SendWalkTagCharacterID = true;
				AHPlayerPrefs.SetInt("SelectWalkTagCharacterID", Account.Instance.SelectWalkTagCharacter.Data.ID);
			}			
		}
		else
		{
			if (Account.Instance.GetCharacterCount() > 1)
			{
				Account.Instance.SelectWalkTagCharacter = new CharacterData();
				if (Account.Instance.MyInfo.CharacterInven[0].Sid == Account.Instance.SelectCharacter.Data.ID)
				{
					Account.Instance.SelectWalkTagCharacter.SetCharacter((int)Account.Instance.MyInfo.CharacterInven[1].Sid);
				}
				else
				{
					Account.Instance.SelectWalkTagCharacter.SetCharacter((int)Account.Instance.MyInfo.CharacterInven[0].Sid);
				}
				
				Account.Instance.SendWalkTagCharacterID = true;
				AHPlayerPrefs.SetInt("SelectWalkTagCharacterID", Account.Instance.SelectWalkTagCharacter.Data.ID);
			}
		}
	}

	/// <summary>
	/// Copies the saved ids into Account.Instance, using 1 as the default for the main character
	/// and the partner. A saved tag of -1 leaves any existing tag object as it is rather than
	/// clearing it.
	/// </summary>
	void SetMyCharacter()
	{
		int SeletedCharactorID = AHPlayerPrefs.GetInt("SelectCharacterID", 1);
		Account.Instance.SelectCharacter.SetCharacter(SeletedCharactorID);
		
		int SeletedWalkTagID = AHPlayerPrefs.GetInt("SelectWalkTagCharacterID", -1);
		if (SeletedWalkTagID != -1)
		{
			if (Account.Instance.SelectWalkTagCharacter == null)
			{
				Account.Instance.SelectWalkTagCharacter = new CharacterData();
			}

			Account.Instance.SelectWalkTagCharacter.SetCharacter(SeletedWalkTagID);
		}
		
		int SeletedPartnerID = AHPlayerPrefs.GetInt("SelectCandymonID", 1);
		Account.Instance.SelectPartner.SetPartner(SeletedPartnerID);
	}

	/// <summary>
	/// Applies the prefs through SetMyCharacter, then sends one request for each send flag. Each
	/// flag is cleared before its request so that a later call does not send it again. The
	/// character request shows NetReqWindow, while the tag and partner go straight through NetConn,
	/// and only the partner request has no callback.
	/// </summary>
	void SendSelected()
	{
		SetMyCharacter();

		if (Account.Instance.SendCharacterID)
		{
			Account.Instance.SendCharacterID = false;
			
			int SeletedCharactorID = AHPlayerPrefs.GetInt("SelectCharacterID", 1);
			
			NetReqWindow.Request(new SelectCharacterReq() {
				Sid = SeletedCharactorID,
			}, NetReqWindow.Self.OnSelectCharacter, false);
		}

		if (Account.Instance.SendWalkTagCharacterID)
		{
			Account.Instance.SendWalkTagCharacterID = false;
			
			// The tag request falls back to 0, unlike the other two keys, which fall back to 1.
			int SeletedPartnerID = AHPlayerPrefs.GetInt("SelectWalkTagCharacterID", 0);
			
			NetConn.Request(new SetNextCharacterReq() {
				Sid = SeletedPartnerID,
			}, NetReqWindow.Self.OnSetNextCharacterReq);
		}
		
		if (Account.Instance.SendCandymonID)
		{
			Account.Instance.SendCandymonID = false;
			
			int SeletedPartnerID = AHPlayerPrefs.GetInt("SelectCandymonID", 1);
			
			NetConn.Request(new SelectCandymonReq() {
				Sid = SeletedPartnerID,
			});
		}
	}

	/// <summary>
	/// Waits 0.1 s before asking for the invited-friend list.
	/// </summary>
	IEnumerator SendFriendUpdate()
	{
		yield return new WaitForSeconds(0.1f);

		// 새로운 친구 목록 받아오기
		NetReqWindow.Request(new InvitedFriendList2Req(), NetReqWindow.Self.OnInvitedFriendList);
	}

	/// <summary>
	/// Stores the event list on success. waitEventList is cleared on every path except the early
	/// return taken when NetUtil.HandleFailedAsCritical returns true.
	/// </summary>
	void OnEventList(NFUN.ReqAndRes rar)
	{
		if (NetUtil.HandleFailedAsCritical(rar.Req.ProtocolID, rar.Result))
		{
			return;
		}

		if (NetUtil.Succeeded(rar.Result))
		{
			Account.Instance.EventListRes = rar.Res as EventListRes;
		}

		waitEventList = false;
	}

	/// <summary>
	/// Set while an EventListReq is in flight; CheckEventDeley yields each frame until OnEventList
	/// clears it.
	/// </summary>
	bool waitEventList = false;
	/// <summary>
	/// Asks for a new event list only when the login's day of the month differs from today's. Only
	/// Day is compared, so a login on the 5th still matches the 5th of a later month. After one
	/// second, pending play fortune points move into AddFPoint so that Update displays them. Once
	/// the reply arrives, or at once if nothing was sent, CheckEvent runs.
	/// </summary>
	public IEnumerator CheckEventDeley()
	{
		waitEventList = false;

		if (Account.Instance.LoginTime.Day != DateTime.Now.Day)
		{
			EventListReq sendData = new EventListReq();
			sendData.ver = 2;
			waitEventList = true;

			NetConn.Request(sendData, OnEventList);
		}

		yield return new WaitForSeconds(1.0f);

		if(Account.Instance.AddPlayFPoint > 0)
		{		
			AddFPoint += Account.Instance.AddPlayFPoint;
			Account.Instance.AddPlayFPoint = 0;
		}
		while (waitEventList)
		{
			yield return null;
		}

		CheckEvent();
	}
	
	/// <summary>
	/// Instance must be set here, before any Start runs, because other scripts and this class's own
	/// callbacks use OutGameManager.Instance.
	/// </summary>
	void Awake()
	{
		Instance = this;
	}
	/// <summary>
	/// These static flags outlive the scene. ShowTimeLimitGift1 sets IskMoreGame false once all
	/// four time-limited gifts are bought, after which TimeLimitGift opens the shop instead.
	/// IsshowA gates the attendance window in Start. StartGame sets startgame false when it sends
	/// the player to a purchase. IsPartner is false while the partner preview is on.
	/// </summary>
	public static bool IskMoreGame = true;
	public static bool IsshowA = true;
	public static bool startgame = true;
	public static bool IsPartner = true;
	/// <summary>
	/// After a 0.1 s delay, opens the character shop and scrolls its list to
	/// GameSystem.experimentalCharID by setting the view camera's local x.
	/// </summary>
	IEnumerator ExperimentalCharacterShow(int sid)
	{
		yield return new WaitForSeconds(0.1f);

		GoCharacterShop();
		Vector3 v = mSelectListRoots[(int)SELECTMENU.CHARACTER].transform.localPosition;
		v.x = CharacterSlot.GetScrollPosition(GameSystem.experimentalCharID);
		mSelectListRoots[(int)SELECTMENU.CHARACTER].transform.localPosition = v;
	}
	
	/// <summary>
	/// Resolves the scene, applies the selections, builds every list, then schedules the first
	/// popups. The popups run through Invoke after 0.1 s, so they fire after all the object lookups
	/// below have finished.
	/// </summary>
	void Start()
	{
		// A rating prompt opens when the stored Comment counter is 6 or a multiple of 30; because
		// of the >= 0 check, a value of 0 also triggers it (0 % 30 == 0).
		if (NetModuleLocal.db.Comment >= 0)
		{
			if (NetModuleLocal.db.Comment == 6 || NetModuleLocal.db.Comment % 30 == 0) {
				SRPayManager.Instance.inviteRate();
			}
		}

		DateTime cur = DateTime.Now;
		// gifttime holds the day of the year of the last gift display (ShowTimeLimitGift1).
		// GiftTimeLimit is reset to 0 whenever that is not today.
		if (NetModuleLocal.db.gifttime != cur.DayOfYear) {
			NetModuleLocal.db.GiftTimeLimit = 0;
			NetModuleLocal.db.Save();
		}
		
		// begin receives the previous launch's timestamp string, then the pref is overwritten with
		// now; on a first launch both are now.
		begin = PlayerPrefs.GetString("begin", DateTime.Now.ToString()); 
		PlayerPrefs.SetString("begin", DateTime.Now.ToString());

		// During tutorial stages 2 or 3, or while Guide is set, the home tutorial starts through
		// NoticeEnd2; otherwise the review and milestone checks start at once.
		if(GameSystem.leveltutorial == 2 || GameSystem.leveltutorial == 3 || GameSystem.Guide)
		{
			Invoke("NoticeEnd2", 0.1f);
		}
		else
		{
			TutorialHomeLateProcess();
		}
		
		// Leaving the trial mode: the trial character is removed, the last used character and
		// partner are restored, and the shop is scrolled to the trial character.
		if (GameSystem.isExperimentalMode)
		{
			GameSystem.playMode = GameSystem.PlayMode.Normal;
			
			Account.Instance.RemoveCharacter(GameSystem.experimentalCharID);
			
			Account.Instance.SelectCharacter.SetCharacter((int)Account.Instance.MyInfo.UsedCharacterSid);
			Account.Instance.SelectPartner.SetPartner((int)Account.Instance.MyInfo.UsedCandymonSid);
			
			StartCoroutine(ExperimentalCharacterShow(GameSystem.experimentalCharID));
		}
		
		// CheckSelected must run before UpdateCharacter at the end of Start so that the models are
		// built from the reconciled selection.
		CheckSelected();
		
		CheckAttendance();
		
		StartCoroutine(CheckEventDeley());
		
		Time.timeScale = 1f;
		
		// Sets up the UI for an 800 x 480 reference resolution; InitViewport below relies on the
		// camera rect this produces.
		Helper.SetupResolutionUI(800f, 480f, false);
		
		Camera cam = GameObject.Find("UI Root/Camera").camera;
		mUICamera = cam.GetComponent<UICamera>();
		mReadyModelRoot = GameObject.Find("UI Root/Camera/CenterAnchor/Root/ReadyMenu/MyChar/ModelRoot");
		mPlayModelRoot = GameObject.Find("UI Root/Camera/CenterAnchor/Root/PlayMenu/ModelRoot");
		lotteryAlert = GameObject.Find("UI Root/Camera/CenterAnchor/Root/ReadyMenu/Lottery/alert");
		
		lotteryLable = 	Helper.FindObject<UILabel>("UI Root/Camera/CenterAnchor/Root/ReadyMenu/Lottery/alert/Label");
		
		LotteryAlert();
		mTimeLimitGiftCount = Helper.FindObject<UILabel>("UI Root/Camera/CenterAnchor/Root/ReadyMenu/TimeLimitGift/giftCount");
		
		// Copies of the material assets are made so that UpdateBg scrolls the copies' texture
		// offsets and not the shared assets; HideAndDontSave keeps the copies out of the scene.
		mBgMaterial = new Material(Resources.Load("UI/Materials/upgrade_character_bg", typeof(Material)) as Material);
		mTileMaterial = new Material(Resources.Load("UI/Materials/tm_candy_down", typeof(Material)) as Material);
		
		mBgMaterial.hideFlags |= HideFlags.HideAndDontSave;
		mTileMaterial.hideFlags |= HideFlags.HideAndDontSave;
		
		mMenuRoot = GameObject.Find("UI Root/Camera/CenterAnchor/Root");
		mRootTween = mMenuRoot.GetComponent<TweenPosition>();
		
		// The root tween stays disabled until ShowPlayMenu or ShowReadyMenu plays it forward or
		// back.
		mRootTween.enabled = false;
		
		mQuitWindow = GameObject.Find("TopLayer/Anchor/QuitWindow");
		mQuitWindow.SetActive(false);
		
		mReadyMenuRoot = GameObject.Find("UI Root/Camera/CenterAnchor/Root/ReadyMenu");
		mPlayMenuRoot = GameObject.Find("UI Root/Camera/CenterAnchor/Root/PlayMenu");
		mTopMenuRoot = GameObject.Find("UI Root/Camera/CenterAnchor/Top");
		mBuyOkWindowRoot = GameObject.Find("TopLayer/Anchor/BuyOkWindow");		
		mRedhatpic = GameObject.Find("UI Root/Camera/CenterAnchor/Root/PlayMenu/WalkTagCharacter/Background");
		mRedhatpic1 = GameObject.Find("UI Root/Camera/CenterAnchor/Root/PlayMenu/WalkTagCharacter/Background1");
		mBinRoll = GameObject.Find("UI Root/Camera/CenterAnchor/Root/PlayMenu/MainCharacter/Background");
		mBinRoll1 = GameObject.Find("UI Root/Camera/CenterAnchor/Root/PlayMenu/MainCharacter/Background1");
		mGodLight = GameObject.Find("UI Root/Camera/CenterAnchor/Root/PlayMenu/Partner/Background");
		mGodLight1 = GameObject.Find("UI Root/Camera/CenterAnchor/Root/PlayMenu/Partner/Background1");
		// The Background1 objects mark which preview (tag, main or partner) is on.
		// WalkTagCharacter, MainCharacter and MainPartner toggle them, and all three start hidden.
		mRedhatpic1.SetActive(false);
		mBinRoll1.SetActive(false);
		mGodLight1.SetActive(false);
		
		mStartButton = Helper.FindObject<UIButton>("UI Root/Camera/CenterAnchor/Root/PlayMenu/StartButton");
				
		mCandyPointLv = Helper.FindObject<UILabel>("UI Root/Camera/CenterAnchor/Root/PlayMenu/CandyPointUpButton/Level");
		mXPLv = Helper.FindObject<UILabel>("UI Root/Camera/CenterAnchor/Root/PlayMenu/ExpUpButton/Level");
		mCandyPowerLv = Helper.FindObject<UILabel>("UI Root/Camera/CenterAnchor/Root/PlayMenu/CandyPowerUpButton/Level");
		mFeverLv = Helper.FindObject<UILabel>("UI Root/Camera/CenterAnchor/Root/PlayMenu/FeverTimeUpButton/Level");
		mCandySortIcon = Helper.FindObject<UISprite>("UI Root/Camera/CenterAnchor/CharacterSelectMenu/Bar1/Board/Button2/icon");
		mPartnerCountLabel = Helper.FindObject<UILabel>("UI Root/Camera/CenterAnchor/CharacterSelectMenu/Bar7/Board/CountLabel");
		
		mCharacterSelectMenuRoot = GameObject.Find("UI Root/Camera/CenterAnchor/CharacterSelectMenu");
		mCharacterList = GameObject.Find("CharacterList");
		
		mLevel = Helper.FindObject<UILabel>("UI Root/Camera/CenterAnchor/Top/Level/Count");
		mCash = Helper.FindObject<UILabel>("UI Root/Camera/CenterAnchor/Top/CashBar/Label");
		mCoin = Helper.FindObject<UILabel>("UI Root/Camera/CenterAnchor/Top/CoinBar/Label");
		mLevelBar = Helper.FindObject<UISlider>("UI Root/Camera/CenterAnchor/Top/Level/LevelProgressBar");
		mLevelBarText = Helper.FindObject<UILabel>("UI Root/Camera/CenterAnchor/Top/Level/LevelProgressBar/Label");
		// The first tweener's object is hidden until ShowLevelBonus turns it on; all tweeners on
		// the root animate together.
		mLevelBonusTweeners = GameObject.Find("UI Root/Camera/CenterAnchor/Top/LevelMaxTextRoot").GetComponents<UITweener>();
		mLevelBonusTweeners[0].gameObject.SetActive(false);
		mFPointTweeners = GameObject.Find("UI Root/Camera/CenterAnchor/Top/FPointTextRoot").GetComponents<UITweener>();
		mFPointText = Helper.FindObject<UILabel>("UI Root/Camera/CenterAnchor/Top/FPointTextRoot/Text");
		mFPointTweeners[0].gameObject.SetActive(false);
		
		mMyChar = GameObject.Find("UI Root/Camera/CenterAnchor/Root/ReadyMenu/MyChar");
		mFriendChar = GameObject.Find("UI Root/Camera/CenterAnchor/Root/ReadyMenu/FriendChar");
		mGameFriendChar = GameObject.Find("UI Root/Camera/CenterAnchor/Root/ReadyMenu/GameFriendChar");

	   shopflag = GameObject.Find("UI Root/Camera/CenterAnchor/Root/ReadyMenu/SelectButton/shopatler");
		shopflag.SetActive(false);
		 shopflaglabel = GameObject.Find("UI Root/Camera/CenterAnchor/Root/ReadyMenu/SelectButton/Label");
		shopflaglabel1 = GameObject.Find("UI Root/Camera/CenterAnchor/Root/ReadyMenu/SelectButton/Label1");
		
		mFriendCharLv = Helper.FindObject<UILabel>("UI Root/Camera/CenterAnchor/Root/ReadyMenu/FriendChar/Level");
		mFriendCharName = Helper.FindObject<UILabel>("UI Root/Camera/CenterAnchor/Root/ReadyMenu/FriendChar/Name");
		mFriendCharScore = Helper.FindObject<UILabel>("UI Root/Camera/CenterAnchor/Root/ReadyMenu/FriendChar/Score");
		mFriendCharPhoto = Helper.FindObject<UIProfileImage>("UI Root/Camera/CenterAnchor/Root/ReadyMenu/FriendChar/Photo");
		mFriendCharModelRoot = GameObject.Find("UI Root/Camera/CenterAnchor/Root/ReadyMenu/FriendChar/ModelRoot");
		mFriendCharSendFPointBtn = Helper.FindObject<UIButton>("UI Root/Camera/CenterAnchor/Root/ReadyMenu/FriendChar/SendF");
		
		mGameFriendCharLv = Helper.FindObject<UILabel>("UI Root/Camera/CenterAnchor/Root/ReadyMenu/GameFriendChar/Level");
		mGameFriendCharName = Helper.FindObject<UILabel>("UI Root/Camera/CenterAnchor/Root/ReadyMenu/GameFriendChar/Name");
		mGameFriendCharScore = Helper.FindObject<UILabel>("UI Root/Camera/CenterAnchor/Root/ReadyMenu/GameFriendChar/Score");
		mGameFriendCharPhoto = Helper.FindObject<UIProfileImage>("UI Root/Camera/CenterAnchor/Root/ReadyMenu/GameFriendChar/Photo");
		mGameFriendCharModelRoot = GameObject.Find("UI Root/Camera/CenterAnchor/Root/ReadyMenu/GameFriendChar/ModelRoot");
		
		mLifeBack = GameObject.Find("UI Root/Camera/CenterAnchor/Top/LifeBar/UI_FX_info_guage_back");
		mLifeBack.SetActive(false);
		
		// Three life icons, Life1 to Life3. SetLifeCount, UseEnergyCandy and UpdateTime all treat
		// 3 as the life count that fills the bar.
		mLifeSlots = new UISprite[3];
		for (int i = 0; i < mLifeSlots.Length; ++i)
		{
			mLifeSlots[i] = Helper.FindObject<UISprite>("UI Root/Camera/CenterAnchor/Top/LifeBar/Life" + (i + 1));
		}
		
		mLifeCountText = Helper.FindObject<UILabel>("UI Root/Camera/CenterAnchor/Top/LifeBar/Label");
		mTimeText = Helper.FindObject<UILabel>("UI Root/Camera/CenterAnchor/Root/ReadyMenu/Ranking/Time");

		OnekeyFullABButotn = Helper.FindObject<UIButton>("TopLayer/Anchor/BuyAbWindow/Button1");
		
		CandyPowerUpButton =GameObject.Find("UI Root/Camera/CenterAnchor/Root/PlayMenu/boostericon/CandyPowerUpButtonIcon");
		FeverTimeUpButton =GameObject.Find("UI Root/Camera/CenterAnchor/Root/PlayMenu/boostericon/FeverTimeUpButtonIcon");
		CandyPointUpButton =GameObject.Find("UI Root/Camera/CenterAnchor/Root/PlayMenu/boostericon/CandyPointUpButtonIcon");
		ExpUpButton =GameObject.Find("UI Root/Camera/CenterAnchor/Root/PlayMenu/boostericon/ExpUpButtonIcon");
		// Only three booster badges exist (BoostButton01 to 03), but the text array has six
		// entries. Index 5 holds the random-booster label, and indices 3 and 4 are never assigned
		// here.
		mBoostItemCounts = new GameObject[3];
		mBoostItemCountTexts = new UILabel[6];
		for (int i = 0; i < mBoostItemCounts.Length; ++i)
		{
			mBoostItemCounts[i] = GameObject.Find("UI Root/Camera/CenterAnchor/Root/PlayMenu/BoostButton0" + (i + 1) + "/Count");
			mBoostItemCountTexts[i] = Helper.FindObject<UILabel>("UI Root/Camera/CenterAnchor/Root/PlayMenu/BoostButton0" + (i + 1) + "/Count/Count");
		}
		
		mBoostItemCountTexts[5] = Helper.FindObject<UILabel>("UI Root/Camera/CenterAnchor/Root/PlayMenu/RandomBoosterTextRoot/Text");
		mRandomBoostTextRoot = GameObject.Find("UI Root/Camera/CenterAnchor/Root/PlayMenu/RandomBoosterTextRoot");
		
		mWalktagBtn = Helper.FindObject<UISprite>("UI Root/Camera/CenterAnchor/Root/PlayMenu/BoostButton03/Background");

		// Tab objects are named Bar0 to Bar8, so a tab's name must follow its SELECTMENU value.
		mSelectTab = new GameObject[(int)SELECTMENU.SENDGEM + 1];
		for (int i = 0; i < mSelectTab.Length; ++i)
		{
			mSelectTab[i] = GameObject.Find("UI Root/Camera/CenterAnchor/CharacterSelectMenu/Bar" + i);
		}
		
		mSelectListCloseButton = GameObject.Find("UI Root/Camera/CenterAnchor/CharacterSelectMenu/CloseButton");
		
		mSelectLists = new UIGrid[(int)SELECTMENU.SENDGEM + 1];
		mSelectListRoots = new GameObject[(int)SELECTMENU.SENDGEM + 1];

		mWalktagEmptyMark = GameObject.Find("UI Root/Camera/CenterAnchor/CharacterSelectMenu/Bar5/Board/Empty");
		
		mListRoot = GameObject.Find("ListRoot");
		mSelectLists[(int)SELECTMENU.CHARACTER] = GameObject.Find("ListRoot/CharacterList/Anchor/Offset").GetComponent<UIGrid>();
		mSelectLists[(int)SELECTMENU.PARTNER] = GameObject.Find("ListRoot/PartnerList/Anchor/Offset").GetComponent<UIGrid>();
		mSelectLists[(int)SELECTMENU.COIN] = GameObject.Find("ListRoot/CoinList/Anchor/Offset").GetComponent<UIGrid>();
		mSelectLists[(int)SELECTMENU.ENEGYCANDY] = GameObject.Find("ListRoot/EnegyCandyList/Anchor/Offset").GetComponent<UIGrid>();
		mSelectLists[(int)SELECTMENU.GEM] = GameObject.Find("ListRoot/GemList/Anchor/Offset").GetComponent<UIGrid>();
		mSelectLists[(int)SELECTMENU.WALKTAG] = GameObject.Find("ListRoot/WalkTagCharacterList/Anchor/Offset").GetComponent<UIGrid>();
		// CANDYMONBUY, CANDYMONBOOK and SENDGEM have no grid; CANDYMONBUY also has no view camera,
		// so ShowListUI and HideListUI skip that index. SENDGEM shares the gem list's camera.
		mSelectLists[(int)SELECTMENU.CANDYMONBUY] = null;
		mSelectLists[(int)SELECTMENU.CANDYMONBOOK] = null;
		mSelectLists[(int)SELECTMENU.SENDGEM] = null;
		
		mCandymonBookList = GameObject.Find("ListRoot/CandymonBookList/Anchor/Offset").GetComponent<UITable>();
		
		mSelectListRoots[(int)SELECTMENU.CHARACTER] = GameObject.Find("ListRoot/CharacterList/View Camera");
		mSelectListRoots[(int)SELECTMENU.PARTNER] = GameObject.Find("ListRoot/PartnerList/View Camera");
		mSelectListRoots[(int)SELECTMENU.COIN] = GameObject.Find("ListRoot/CoinList/View Camera");
		mSelectListRoots[(int)SELECTMENU.ENEGYCANDY] = GameObject.Find("ListRoot/EnegyCandyList/View Camera");
		mSelectListRoots[(int)SELECTMENU.GEM] = GameObject.Find("ListRoot/GemList/View Camera");
		mSelectListRoots[(int)SELECTMENU.WALKTAG] = GameObject.Find("ListRoot/WalkTagCharacterList/View Camera");
		mSelectListRoots[(int)SELECTMENU.CANDYMONBUY] = null;
		mSelectListRoots[(int)SELECTMENU.CANDYMONBOOK] = GameObject.Find("ListRoot/CandymonBookList/View Camera");
		mSelectListRoots[(int)SELECTMENU.SENDGEM] = GameObject.Find("ListRoot/GemList/View Camera");

		// Four buy buttons are found, but EnableCandyMonBuyBtns and DisableCandyMonBuyBtns change
		// only the first three.
		mCandyMonBuyBtns = new UIButton[4];
		for (int i = 0; i < mCandyMonBuyBtns.Length; ++i)
		{
			mCandyMonBuyBtns[i] = GameObject.Find("UI Root/Camera/CenterAnchor/CharacterSelectMenu/Bar6/Slot" + i + "/SelectButton").GetComponent<UIButton>();
		}
		
		mMainTaskAlertIcon = GameObject.Find("UI Root/Camera/CenterAnchor/Root/ReadyMenu/MainTaskButton/alert");
		mMainTaskAlertIcon.SetActive(false);
		
		mMainTaskAlertLabel = Helper.FindObject<UILabel>("UI Root/Camera/CenterAnchor/Root/ReadyMenu/MainTaskButton/alert/Label");
		
		mMailAlert = GameObject.Find("UI Root/Camera/CenterAnchor/Root/ReadyMenu/Buttons/email/alert");
		mMailAlertLabel = Helper.FindObject<UILabel>("UI Root/Camera/CenterAnchor/Root/ReadyMenu/Buttons/email/alert/Label");
		
		mGiftPetCount = GameObject.Find("UI Root/Camera/CenterAnchor/CharacterSelectMenu/Bar7/Board/Button/alert");
		mGiftPetCountLabel = Helper.FindObject<UILabel>("UI Root/Camera/CenterAnchor/CharacterSelectMenu/Bar7/Board/Button/alert/count");

		timeLimitGiftSprite = Helper.FindObject<UISprite>("UI Root/Camera/CenterAnchor/Root/ReadyMenu/TimeLimitGift/redhat");
		
		highlight = GameObject.Find("UI Root/Camera/CenterAnchor/Root/ReadyMenu/TimeLimitGift/high_light");
		starlight01 = GameObject.Find("UI Root/Camera/CenterAnchor/Root/ReadyMenu/TimeLimitGift/star_light");
		starlight02 = GameObject.Find("UI Root/Camera/CenterAnchor/Root/ReadyMenu/TimeLimitGift/star_light1");
		starlight03 = GameObject.Find("UI Root/Camera/CenterAnchor/Root/ReadyMenu/TimeLimitGift/star_light2");
		lowlight = GameObject.Find("UI Root/Camera/CenterAnchor/Root/ReadyMenu/Panel/TimeGift/low_light");
		highlight.SetActive(false);
		starlight01.SetActive(false);
		starlight02.SetActive(false);
		starlight03.SetActive(false);
		lowlight.SetActive(false);
		ShowHighlight();
		
		// Setting mNextMenu rather than mMenu lets the first Update place the menu roots for
		// READY.
		mNextMenu = MENU.READY;
		SetLevel();
		SetExpPercentage();
		SetCash();
		SetCoin();
		SetLifeCount();
		SetUpgradeItems();
		SetBoosterItemCount();
		SetFortunePoint();
		SetMailCount();
		SetCharacterList();
		SetPartnerList();
		SetCoinList();
		SetEnegyCandyList();
		SetGemList();
		SetWalkTagList();
		SetCandymonBookList();
		ShowTimeLimitGift();
		// IsCharacter 0 with IsPartner true means no preview is on, so the play menu shows the
		// real selection.
		IsCharacter = 0;
		IsPartner = true;
		UpdateCharacter(Account.Instance.SelectCharacter.Data.ModelName, Account.Instance.SelectPartner.Data.ModelName);
		levelupflag();
		GameFriendSlot.UpdateList();
		
		InitViewport(mUICamera.camera);
		// Copies GameSystem.jumpLevel into this instance's jumpLevel field.
		jumpLevel = GameSystem.jumpLevel;
		CCSceneFade.FadeIn(0.1f, 0f);
		if (!CCSound.IsPlaying("bgm_lobby"))
		{
			CCSound.Play("bgm_lobby", 1, 1, 0, 0);
		}
		
		if (Account.Instance.ShowLevelup)
		{
			Account.Instance.ShowLevelup = false;			
			StartCoroutine(ShowLevelBonus());
		}

		// Character slots are shifted by the number of trial characters.
		CharacterSlot.IndexOffset = GameSystem.GetExperimentalCharCount();
	
		// On iPhone with NetConn.couponNo set, the gem-sending controls are hidden and the
		// neighbouring controls are moved and resized to fill the gap.
		if (Application.platform == RuntimePlatform.IPhonePlayer && NetConn.couponNo) {
			GameObject.Find("UI Root/Camera/CenterAnchor/Root/ReadyMenu/FriendChar/SendGem").SetActive(false);
			GameObject.Find("UI Root/Camera/CenterAnchor/Root/ReadyMenu/FriendChar/SendF").transform.localPosition = new Vector3(225, -78, 0);
			GameObject.Find("UI Root/Camera/CenterAnchor/CharacterSelectMenu/Bar4/Board/Button").SetActive(false);
			GameObject.Find("UI Root/Camera/CenterAnchor/CharacterSelectMenu/Bar4/Board/Board1").transform.localScale = new Vector3(736, 55, 1);
			GameObject.Find("UI Root/Camera/CenterAnchor/CharacterSelectMenu/Bar4/Board/Count").transform.localPosition = new Vector3(33, 106, -10);
			
		}
		
		// The opening gift popup comes from NoticeEnd1 only when OutGameLoader.mRandomNumber is
		// false and no tutorial is running.
		if (!OutGameLoader.mRandomNumber)
		{
			if(GameSystem.leveltutorial != 2 && GameSystem.leveltutorial != 3 && !GameSystem.Guide)
			{
				Invoke("NoticeEnd1", 0.1f);
			}
		}

		if (!GameSystem.Guide && IsshowA)
		{		
			Invoke("ShowAttendanceWindow", 0.1f);
		}
		
		if (GameSystem.isGuestUser)
		{
			hiddenTaskAlerts();
		}

		if (SRMailManager.connectedCount > 0)
		{
			SRMailManager.Self.ResetAlertCount();
		}
	}
	
	/// <summary>
	/// Shows the shop badge when a character or partner can be levelled with the current coins. It
	/// checks at most the first 10 characters and the first 16 partners, and only those below level
	/// 10. Each loop stops at its first affordable entry, so flagcount ends at 0, 1 or 2. For
	/// example, one affordable character and no affordable partner gives 1, which shows
	/// shopflaglabel.
	/// </summary>
	public void levelupflag()
	{

		int flagcount = 0;
		int counts = 0;
		int boxcount = 0;
		foreach( NetLocalDB.CharacterInfo character in NetModuleLocal.db.CharacterInven )
		{
			counts++;
			mData = SysTable.Get<SysTable.CHARACTER>(character.Sid);
			mSkillData = SysTable.Get<SysTable.CHARACTERSKILL>(mData.CharacterSkill);
			if(character.Level < 10)
			{
				// The cost is read from C_upcostLv at the index equal to the character's current
				// level.
				int requireCoin = mSkillData.C_upcostLv[character.Level];
				if(requireCoin <= Account.Instance.Coin)
				{
					flagcount++;
					shopflag.SetActive(true);
					break;
				}
				else
				{
					// In the character loop, every entry that is too expensive hides the badge;
					// the partner loop below hides it only while nothing affordable has been
					// found.
					shopflag.SetActive(false);
				}
			}
			if( counts >= 10 )
				break;
		}
		foreach( NetLocalDB.CandymonInfo partner in NetModuleLocal.db.CandymonInven )
		{
			boxcount++;			
			mDatas = SysTable.Get<SysTable.PARTNER>(partner.Sid);
            mSkillDatas = SysTable.Get<SysTable.PARTNERSKILL>(mDatas.Skill);
			if(partner.Level < 10)
			{
				int requireCoin2 = mSkillDatas.P_upcostLv[partner.Level];
				if(requireCoin2 <= Account.Instance.Coin)
				{
					flagcount++;
					shopflag.SetActive(true);					
					break;
				}
				else if(flagcount == 0)
				{
					shopflag.SetActive(false);
				}
			}
			if( boxcount >= 16 )
				break;
		}
				
		// The shopclose flags decide first. Both false hides the badge and both labels, and
		// exactly one true shows the first label. Only when both are true does flagcount choose: 0
		// hides everything, 1 shows the first label and 2 shows the second.
		if(GameSystem.shopclose1 == false && GameSystem.shopclose == false)
		{
			shopflag.SetActive(false);
			shopflaglabel.SetActive(false);
			shopflaglabel1.SetActive(false);
		}
		else if(GameSystem.shopclose1 == false && GameSystem.shopclose == true)
		{	
			shopflaglabel1.SetActive(false);
			shopflaglabel.SetActive(true);
		}
		else if(GameSystem.shopclose1 == true && GameSystem.shopclose == false)
		{	
			shopflaglabel1.SetActive(false);
			shopflaglabel.SetActive(true);
		}
		
		else if(flagcount == 0)
		{	
			shopflag.SetActive(false);
			shopflaglabel.SetActive(false);
			shopflaglabel1.SetActive(false);
		}
		
		else if(flagcount == 1 )
		{	
			shopflaglabel1.SetActive(false);
			shopflaglabel.SetActive(true);
		}
		
		else if(flagcount == 2)
		{	
			shopflaglabel.SetActive(false);
			shopflaglabel1.SetActive(true);
		}
	}
	
	/// <summary>
	/// First step of a looping glow on the gift icon: a bar sweeps from x -166 to 158 in 0.3 s,
	/// then the star steps 1, 2 and 3 follow. The chain runs through callWhenFinished strings, so
	/// renaming any step method stops the loop.
	/// </summary>
	void ShowHighlight()
	{

		starlight03.SetActive(false);
		highlight.SetActive(true);	
		TweenPosition tween = TweenPosition.Begin(highlight, 0.3f, new Vector3(-1000f, 0f, 0f));
		tween.from = new Vector3(-166f, 0f, 0f);
		tween.to = new Vector3(158f, 0f, 0f);
		tween.eventReceiver = gameObject;
		tween.callWhenFinished = "ShowHighlight1";
	}
	void ShowHighlight1()
	{
		highlight.SetActive(false);
		starlight01.SetActive(true);
		// The rotation passed to Begin is replaced by from and to just below. Each star grows from
		// 0.1 to (93, 83, 1) in 0.6 s while it spins from 0 to 225 degrees in 0.4 s. Only the
		// scale tween calls the next step.
		Quaternion rotation = Quaternion.Euler(transform.eulerAngles);
		TweenScale tween = TweenScale.Begin(starlight01, 0.6f, new Vector3(0f, 0f, 0f));
		TweenRotation  tween1 = TweenRotation.Begin(starlight01, 0.4f, rotation);
		tween.from = new Vector3(0.1f, 0.1f, 0.1f);		
		tween1.from = new Vector3(0f, 0f, 0f);
		tween.to = new Vector3(93f, 83f, 1f);
		tween1.to = new Vector3(0f, 0f, 225f);
		tween1.use360 = true;
		tween.eventReceiver = gameObject;
		tween.callWhenFinished = "ShowHighlight2";
	}
	void ShowHighlight2()
	{
		starlight01.SetActive(false);
		starlight02.SetActive(true);
		Quaternion rotation = Quaternion.Euler(transform.eulerAngles);
		TweenScale tween = TweenScale.Begin(starlight02, 0.6f, new Vector3(0f, 0f, 0f));
		TweenRotation  tween1 = TweenRotation.Begin(starlight02, 0.4f, rotation);
		tween.from = new Vector3(0.1f, 0.1f, 0.1f);		
		tween1.from = new Vector3(0f, 0f, 0f);
		tween.to = new Vector3(93f, 83f, 1f);
		tween1.to = new Vector3(0f, 0f, 225f);
		tween1.use360 = true;
		tween.eventReceiver = gameObject;
		tween.callWhenFinished = "ShowHighlight3";
	}
	void ShowHighlight3()
	{
		starlight02.SetActive(false);
		starlight03.SetActive(true);
		Quaternion rotation = Quaternion.Euler(transform.eulerAngles);
		TweenScale tween = TweenScale.Begin(starlight03, 0.6f, new Vector3(0f, 0f, 0f));
		TweenRotation  tween1 = TweenRotation.Begin(starlight03, 0.4f, rotation);
		tween.from = new Vector3(0.1f, 0.1f, 0.1f);		
		tween1.from = new Vector3(0f, 0f, 0f);
		tween.to = new Vector3(93f, 83f, 1f);
		tween1.to = new Vector3(0f, 0f, 225f);
		tween1.use360 = true;
		tween.eventReceiver = gameObject;
		// The third star hands back to ShowHighlight, so the four steps repeat for as long as the
		// scene lives.
		tween.callWhenFinished = "ShowHighlight";
	}
	
	/// <summary>
	/// Sweeps the lowlight bar from x -139 to 134 in 0.3 s, then continues with the same
	/// ShowHighlight loop.
	/// </summary>
	void ShowHighlight4()
	{
		starlight03.SetActive(false);
		lowlight.SetActive(true);
		TweenPosition tween = TweenPosition.Begin(lowlight, 0.3f, new Vector3(-1000f, 0f, 0f));
		tween.from = new Vector3(-139f, 0f, -10f);
		tween.to = new Vector3(134f, 0f, -10f);
		tween.eventReceiver = gameObject;
		tween.callWhenFinished = "ShowHighlight";
	}
	
	void ShowTimeLimitGift()
	{
		ShowTimeLimitGift1(0);
	}
	/// <summary>
	/// Runs every frame from Update. An upgrade icon shows when coins cover a cost of base + step *
	/// (level - 1): 500 + 300 for candy points, 700 + 500 for XP, 800 + 600 for power and 600 + 400
	/// for fever. For example, PointUpLevel 3 costs 500 + 600 = 1100.
	/// </summary>
	void ShowOrHideBoosterLevelup()
	{
		if(500+300*(NetModuleLocal.db.PointUpLevel-1)<=Account.Instance.Coin){
			CandyPointUpButton.SetActive(true);
		}
		else
		{
			CandyPointUpButton.SetActive(false);
		}
		if(700+500*(NetModuleLocal.db.ExpUpLevel-1)<=Account.Instance.Coin){
			ExpUpButton.SetActive(true);
		}
		else
		{
			ExpUpButton.SetActive(false);
		}
		if(800+600*(NetModuleLocal.db.PowerUpLevel-1)<=Account.Instance.Coin){
			CandyPowerUpButton.SetActive(true);
		}
		else
		{
			CandyPowerUpButton.SetActive(false);
		}
		if(600+400*(NetModuleLocal.db.CcTimeLevel-1)<=Account.Instance.Coin){
			FeverTimeUpButton.SetActive(true);
		}
		else
		{
			FeverTimeUpButton.SetActive(false);
		}
	}
	
	/// <summary>
	/// Picks which time-limited gift the icon shows and writes the remaining-count label. giftcount
	/// rises by one on the first call of each new day of the year and wraps to 1 above 5, then
	/// skips forward once if the gift at that slot is already bought ("1" in TimeLimitGift). The
	/// loop below then moves to the first unbought of the four slots. If all four are bought, the
	/// icon uses GiftBox row 5, IskMoreGame becomes false and the count label is hidden.
	/// </summary>
	public void ShowTimeLimitGift1(int Count = 0)
	{
		DateTime cur = DateTime.Now;
		if (NetModuleLocal.db.gifttime !=  cur.DayOfYear)
		{
			NetModuleLocal.db.gifttime = cur.DayOfYear;
			NetModuleLocal.db.giftcount+=1;
		}	
		if(NetModuleLocal.db.giftcount > 5)
		{
			NetModuleLocal.db.giftcount = 1;
		}
		// At giftcount 5 the bought check reads slot 3, the last of the four slots, because index
		// 4 is past them.
		if(NetModuleLocal.db.giftcount == 5)
		{
			if(NetModuleLocal.db.TimeLimitGift[NetModuleLocal.db.giftcount - 2].Equals("1"))
			{
				NetModuleLocal.db.giftcount+=1;
			}
		}
		else if (NetModuleLocal.db.TimeLimitGift[NetModuleLocal.db.giftcount - 1].Equals("1"))
		{
			NetModuleLocal.db.giftcount+=1;
		}
		NetModuleLocal.db.Save();
		
		for(int i = 0; i < 4; i++)
		{
			if(NetModuleLocal.db.TimeLimitGift[i].Equals("0"))
			{
				// giftcount is raised to at least i + 1 for the first unbought slot i and wrapped
				// to 1 above 4. For example, slots bought as "1","1","0","0" with giftcount 1 give
				// giftcount 3.
				if(NetModuleLocal.db.giftcount <= i)
				{
					NetModuleLocal.db.giftcount = i +1;
				}
				
				if(NetModuleLocal.db.giftcount > 4)
				{
					NetModuleLocal.db.giftcount = 1;
				}
				mGiftBoxData = SysTable.Get<SysTable.GiftBox>(NetModuleLocal.db.giftcount);
				timeLimitGiftSprite.spriteName = mGiftBoxData.SpriteName;
				break;
			}
			
			if(i == 3)
			{
				mGiftBoxData = SysTable.Get<SysTable.GiftBox>(5);
				timeLimitGiftSprite.spriteName = mGiftBoxData.SpriteName;
				
				IskMoreGame = false;
				mTimeLimitGiftCount.enabled = false;
			}
		}
		// The displayed remaining count is 1000 minus a random value that grows through the day.
		// Each hour band has its own rate: 11 up to 8 o'clock, 25 until 12, 33 until 18 and 41
		// until 22. Random.Range with int arguments excludes the maximum. The Count argument is
		// subtracted only in the displayed text.
		int countRestrict=0;
		int limit;
		DateTime now = DateTime.Now;
		int nowDayofTime=now.Hour;

		if (now.Hour>=0 && now.Hour<=8)
		{
			// Hours 0 and 1 are both treated as 1, so the random range never starts below 0.
			if(now.Hour==0 || now.Hour==1)
			{
				nowDayofTime=1;
			}
			// On the first use of a day, GiftTimeLimit is 0 and the limit is hour * 11. Example:
			// hour 5 gives Range(44, 55), so the count is between 946 and 956. Later calls cap the
			// limit with the stored count.
			if(NetModuleLocal.db.GiftTimeLimit == 0)
			{
				limit = nowDayofTime*11;
				NetModuleLocal.db.GiftTimeLimit = countRestrict;
				NetModuleLocal.db.Save();
			}else{
				limit = Mathf.Min(1000-nowDayofTime*11 , NetModuleLocal.db.GiftTimeLimit);
			}
			Debug.Log(NetModuleLocal.db.GiftTimeLimit);
			Debug.Log(limit);
			int RanC = UnityEngine.Random.Range((nowDayofTime-1)*11,limit);
			countRestrict=1000-RanC;

			NetModuleLocal.db.GiftTimeLimit = countRestrict;
			NetModuleLocal.db.Save();
			mTimeLimitGiftCount.text = string.Format("今日仅剩{0}份（共1000份）",
			                                         countRestrict -Count);
			
		}if (now.Hour>8 && now.Hour<=12){
			if(NetModuleLocal.db.GiftTimeLimit == 0)
			{
				limit = nowDayofTime*25;			
				NetModuleLocal.db.GiftTimeLimit = countRestrict;
				NetModuleLocal.db.Save();
			}else{
				limit = Mathf.Min(1000- nowDayofTime*25 , NetModuleLocal.db.GiftTimeLimit);
			}
			
			// This band's range uses now.Hour directly. Example: hour 10 gives Range(225, 250), so
			// the text shows 751 to 775 minus Count.
			int RanC1 = UnityEngine.Random.Range((now.Hour-1)*25,(now.Hour)*25); 
			countRestrict=1000-RanC1;
			mTimeLimitGiftCount.text = string.Format("今日仅剩{0}份（共1000份）",
			                                         countRestrict -Count);
			NetModuleLocal.db.GiftTimeLimit = countRestrict;
			NetModuleLocal.db.Save();
		}if (now.Hour>12 && now.Hour<=18){
			if(NetModuleLocal.db.GiftTimeLimit == 0)
			{
				limit = nowDayofTime*33;
				NetModuleLocal.db.GiftTimeLimit = countRestrict;
				NetModuleLocal.db.Save();
			}else{
				limit = Mathf.Min(1000- nowDayofTime*33 , NetModuleLocal.db.GiftTimeLimit);
			}
			
			int RanC1 = UnityEngine.Random.Range((now.Hour-1)*33,(now.Hour)*33); 
			countRestrict=1000-RanC1;
			mTimeLimitGiftCount.text = string.Format("今日仅剩{0}份（共1000份）",
			                                         countRestrict -Count);
			NetModuleLocal.db.GiftTimeLimit = countRestrict;
			NetModuleLocal.db.Save();
		}if (now.Hour>18 && now.Hour<= 22){
			if(NetModuleLocal.db.GiftTimeLimit == 0)
			{
				limit = nowDayofTime*41;
				NetModuleLocal.db.GiftTimeLimit = countRestrict;
				NetModuleLocal.db.Save();
			}else{
				limit = Mathf.Min(1000- nowDayofTime*41 , NetModuleLocal.db.GiftTimeLimit);
			}
			
			int RanC1 = UnityEngine.Random.Range((now.Hour-1)*41,(now.Hour)*41); 
			countRestrict=1000-RanC1;
			mTimeLimitGiftCount.text = string.Format("今日仅剩{0}份（共1000份）",
			                                         countRestrict -Count);
			NetModuleLocal.db.GiftTimeLimit = countRestrict;
			NetModuleLocal.db.Save();
		}if (now.Hour>22 && now.Minute>20 && now.Minute<60 && now.Hour<=23){
			mTimeLimitGiftCount.text = string.Format("今日仅剩{0}份（共1000份）",
			                                         1);
		}
	}
	
	/// <summary>
	/// The lottery badge shows the number of rolls left and hides at zero or below.
	/// </summary>
	public void LotteryAlert()
	{
		if(NetModuleLocal.db.RollCountLeft > 0 )
		{
			lotteryAlert.SetActive(true);
			lotteryLable.text = string.Empty+ NetModuleLocal.db.RollCountLeft;
		}
		else
		{
			lotteryAlert.SetActive(false);
		}
	}
	
	/// <summary>
	/// Acts on the icon from ShowTimeLimitGift1. With every gift bought, it opens the shop instead.
	/// On a new day, giftcount 4 or more wraps to 1. Slots 1 to 3 each check their own
	/// GiftBagsState entry (21, 4 and 3) and open their window through Invoke. Slot 4 checks
	/// whether PowerUpLevel is already 30 and otherwise starts a payment that ends in
	/// timeLimitGiftonekeyfulllevel.
	/// </summary>
	void TimeLimitGift()
	{
		if(IskMoreGame  == false)
		{
			ShowSelectMenu();
			return ;
		}
		provenance = 1;
		
		DateTime cur = DateTime.Now;
		if (NetModuleLocal.db.gifttime !=  cur.DayOfYear)
		{
			NetModuleLocal.db.gifttime = cur.DayOfYear;
			if(NetModuleLocal.db.giftcount >= 4)
			{
				NetModuleLocal.db.giftcount = 1;
			}
			NetModuleLocal.db.Save();
		}
		
		
		if(NetModuleLocal.db.giftcount == 1)
		{
			if(NetModuleLocal.db.GiftBagsState[21].Equals("1"))
			{
				SysDlg_OK.Push("该礼包已购买",
				               string.Empty, "确定", null, 0, SysDlg.TimeoutAction.Yes);
				return ;
			}
			ATMSdk.Instance.onEvent("click_012");
			Invoke("Showxiannv", 0.1f);
		}
		if(NetModuleLocal.db.giftcount == 2)
		{
			if(NetModuleLocal.db.GiftBagsState[4].Equals("1"))
			{
				SysDlg_OK.Push("该礼包已购买",
				               string.Empty, "确定", null, 0, SysDlg.TimeoutAction.Yes);
				return ;
			}
			ATMSdk.Instance.onEvent("click_012");
			Invoke("Showxiaomo", 0.1f);
		}
		if(NetModuleLocal.db.giftcount == 3)
		{
			if(NetModuleLocal.db.GiftBagsState[3].Equals("1"))
			{
				SysDlg_OK.Push("该礼包已购买",
				               string.Empty, "确定", null, 0, SysDlg.TimeoutAction.Yes);
				return ;
			}
			Invoke("Showcry", 0.1f);
		}
		if (NetModuleLocal.db.giftcount == 4)
		{			   
			if (NetModuleLocal.db.PowerUpLevel == 30 )
			{
				SysDlg_OK.Push("该礼包你已经拥有",
				               string.Empty, "确定", null, 0, SysDlg.TimeoutAction.Yes);
				return ;
			}
			SRPayManager.Instance.StartPay(SRPayManager.PayType.PetUp, SRPayManager.UseType.def, timeLimitGiftonekeyfulllevel);
		}
	}
	
	/// <summary>
	/// Payment callback for gift slot 4. It sends the same ability request as the candy-power
	/// upgrade (type 2) and marks TimeLimitGift[3] bought locally before any reply. It then
	/// advances giftcount and redraws the gift icon and count.
	/// </summary>
	void timeLimitGiftonekeyfulllevel()
	{
		ATMSdk.Instance.onEvent("click_013",
		                        "type,1");
		isShopItem = true;
		BuyAbilityReq req;
		BuyBoosterItemReq req1;
		
		req = new BuyAbilityReq();
		req.AbilityType = 2;
			
		NetConn.Request(req, NetReqWindow.Self.OnBuyAbility, false);
		NetModuleLocal.db.TimeLimitGift[3] = "1";
		NetModuleLocal.db.Save();
		Instance.ShowBuyOkWindow(-1);
		
		NetModuleLocal.db.giftcount += 1;
		Instance.ShowTimeLimitGift1();
		
	}
	
	void timeLimitGiftredhat()
	{
		TimeLimitGiftWindowsredhat.Self.Show();
	}
	
	void timeLimitGiftbinluo()
	{
		TimeLimitWindowsbinluo.Self.Show();
	}
	void ShowGameNotice()
	{
		SRSysNoticeManager.Self.Show();
	}
	
	public void AttendanceEnd()
	{
		ShowGameNotice();
	}
	
	/// <summary>
	/// Runs only while Guide is set. The review and milestone checks follow when there is no
	/// tutorial manager, or when the manager reports that no tutorial is running.
	/// </summary>
	public void ShowTutorial()
	{
		if(GameSystem.Guide == true)
		{
			if (TutorialHomeManager.Instance != null)
			{
				TutorialHomeManager.Instance.TutorialHomeManager_Start();
				if (!TutorialHomeManager.Instance.tutorialFlag)
				{
					TutorialHomeLateProcess();
				}
			}
			else
			{
				TutorialHomeLateProcess();
			}
		}
	}
	
	/// <summary>
	/// Set to 1 by the lottery, main-task and shop entry points before they schedule NoticeEnd1,
	/// which then takes the short random-popup branch. That branch returns without resetting it, so
	/// only the other path sets it back to 0.
	/// </summary>
	public int mainTaskGiftBox = 0;
	/// <summary>
	/// Chooses one gift-bag popup at random. Ten keys of equal weight go to Helper.mRandomNumber,
	/// and e values 1 to 6 each open one window if that bag is not bought yet (or, for 5, if the
	/// player is not VIP); other values open nothing.
	/// </summary>
	public void NoticeEnd1()
	{
		Dictionary<string, int> probability = new Dictionary<string, int>();
		probability.Add("1", 8);
		probability.Add("2", 8);
		probability.Add("3", 8);
		probability.Add("4", 8);
		probability.Add("5", 8);
		probability.Add("6", 8);
		probability.Add("7", 8);
		probability.Add("8", 8);
		probability.Add("9", 8);
		probability.Add("10", 8);
		int e = Helper.mRandomNumber(probability);
		
		if(mainTaskGiftBox == 1)
		{
			if (e == 1 && NetModuleLocal.db.GiftBagsState[1].Equals("0")  )
			{
				GiftBox1yuanWindow.Self.Show();
			}
			if (e == 2 && NetModuleLocal.db.GiftBagsState[3].Equals("0"))
			{
				GiftBoxredhatWindow.Self.Show();
			}
			if (e == 3 && NetModuleLocal.db.GiftBagsState[4].Equals("0"))
			{
				GiftBoxBinrollWindow.Self.Show();
			}
			if (e == 4 && NetModuleLocal.db.GiftBagsState[0].Equals("0"))
			{
				GiftBoxNewplayerWindow.Self.Show();
			}
			if (e == 5 && SRUserData.Instance.mIsVIP == 0)
			{
				GiftBoxVipWindow.Self.Show();
			}
			if (e == 6 && NetModuleLocal.db.GiftBagsState[21].Equals("0"))
			{
				GiftBox_lyrewoman.Self.Show();
			}
			return;
		}
		// When OutGameLoader.mRandomNumber is set: && binds before ||, so the VIP window opens for
		// a non-VIP outside the guide, or whenever newplayergift is false.
		if(OutGameLoader.mRandomNumber) {
			provenance = 2;
			if(SRUserData.Instance.mIsVIP == 0 && GameSystem.Guide == false || GameSystem.newplayergift == false)
			{
				ATMSdk.Instance.onEvent("click_001");
				GiftBoxVipWindow.Self.Show();
			}
			if(SRUserData.Instance.mIsVIP == 1 &&
			   (NetModuleLocal.db.GiftBagsState[21].Equals("0") ||
			    NetModuleLocal.db.GiftBagsState[1].Equals("0") ||
			    NetModuleLocal.db.GiftBagsState[3].Equals("0")))
			{
				// Draws 0, 1 or 2 until it hits an unbought bag. The condition above guarantees
				// that one of bags 21, 1 or 3 is unbought, which ends the loop.
				for(int k = 0; k <= k;k++){
					int giftnumber;
					giftnumber = UnityEngine.Random.Range(0,3);
					if(giftnumber == 0)
					{
						if (NetModuleLocal.db.GiftBagsState[21].Equals("0"))
						{
							GiftBox_lyrewoman.Self.Show();
							break;
						}
					}
					else if(giftnumber == 1)
					{
						if (NetModuleLocal.db.GiftBagsState[1].Equals("0"))
						{
							GiftBox1yuanWindow.Self.Show();
							break;
						}
					}else if(giftnumber == 2){
						if (NetModuleLocal.db.GiftBagsState[3].Equals("0"))
						{
							GiftBoxredhatWindow.Self.Show();
							break;
						}
					}else if(giftnumber == 3){
						if (NetModuleLocal.db.GiftBagsState[4].Equals("0"))
						{
							GiftBoxBinrollWindow.Self.Show();
							break;
						}
					}else{}
				}
			}
			ShowTutorial();
		}else{
			ATMSdk.Instance.onEvent("click_026");
			provenance = 5;
			if (e == 1 && NetModuleLocal.db.GiftBagsState[1].Equals("0")  )
			{
				GiftBox1yuanWindow.Self.Show();
			}
			if (e == 2 && NetModuleLocal.db.GiftBagsState[3].Equals("0"))
			{
				GiftBoxredhatWindow.Self.Show();
			}
			if (e == 3 && NetModuleLocal.db.GiftBagsState[4].Equals("0"))
			{
				GiftBoxBinrollWindow.Self.Show();
			}
			if (e == 4 && NetModuleLocal.db.GiftBagsState[0].Equals("0"))
			{
				GiftBoxNewplayerWindow.Self.Show();
			}
			if (e == 5 && SRUserData.Instance.mIsVIP == 0)
			{
				GiftBoxVipWindow.Self.Show();
			}
			if (e == 6 && NetModuleLocal.db.GiftBagsState[21].Equals("0")){
				GiftBox_lyrewoman.Self.Show();
			}
		}
		mainTaskGiftBox = 0;
	}
	
	/// <summary>
	/// Starts the home tutorial; it requires TutorialHomeManager.Instance to exist, unlike
	/// ShowTutorial, which checks for null.
	/// </summary>
	public void NoticeEnd2()
	{
		TutorialHomeManager.Instance.TutorialHomeManager_Start();
		if (!TutorialHomeManager.Instance.tutorialFlag)
		{
			TutorialHomeLateProcess();
		}
	}
	
	void ShowGiftBox1yuanWindow()
	{
		GiftBox1yuanWindow.Self.Show();
	}
	
	void Showcry()
	{	
		GiftBoxredhatWindow.Self.Show();
	}
	
	void Showxiaomo()
	{
		GiftBoxBinrollWindow.Self.Show();
	}

	void Showxiannv()
	{
		GiftBox_lyrewoman.Self.Show();
	}
	
	void ShwoCreateUser()
	{
		CreateUserWindow.Self.Show();
	}
	
	/// <summary>
	/// Shows the attendance window once while mbIsShowSysNotice is set, clearing the flag;
	/// otherwise it goes straight to ShowTutorial.
	/// </summary>
	void ShowAttendanceWindow()
	{		
		if(SRUserData.Instance.mbIsShowSysNotice)
		{
			SRUserData.Instance.mbIsShowSysNotice = false;			
			SRAttendanceWindow.Self.Show();			
		}
		else{
		 ShowTutorial();
		}
	}
	
	void GetDailyTask()
	{
	}
	
	/// <summary>
	/// Both daily-task entry points parse the text into SRUserData, then recount the main-task
	/// badge.
	/// </summary>
	public void GetDailyTaskFinc(string _text)
	{
		SRUserData.Instance.GetDailyTaskFunc(_text);
		FlushTaskAlert();
	}
	
	void ShowDelayTask()
	{
	}
	
	public void GetDailyTaskFincAndShow(string _text)
	{
		SRUserData.Instance.GetDailyTaskFunc(_text);
		FlushTaskAlert();
	}

	void GetMainTase()
	{
	}
	
	public void GetMainTaskFinc(string _text)
	{
		SRUserData.Instance.GetMainTaskFunc(_text);
		FlushTaskAlert();
	}
	
	public void activityPanelWindow()
	{
		LotteryManager.Self.Show();	
	}
	
	public void worldFriend()
	{
		WorldGameFriendWindows.Self.Show();
	}
	
	/// <summary>
	/// Requests the world ranking data, then opens the world friend window 0.1 s later through
	/// Invoke.
	/// </summary>
	void ShowWorldFriend()
	{
		ATMSdk.Instance.onEvent("click_10");
		SRUserData.Instance.GetWorldLBDataFinc(null);
		Invoke("worldFriend", 0.1f);
	}
	
	/// <summary>
	/// Marks the popup source as 6 and schedules the short NoticeEnd1 branch unless the guide is
	/// running, then opens the lottery window.
	/// </summary>
	public void ShowLottery()
	{
		provenance = 6;
		mainTaskGiftBox = 1;
		if(GameSystem.Guide == false)
		{
			Invoke("NoticeEnd1", 0.1f);
		}
		NewLotteryWindow.Self.Show();
	}
	
	/// <summary>
	/// Loads the main-task table from the Tables/maintask text asset, parses it and opens the task
	/// window. Mobile and other platforms follow the same steps. The reader is closed before every
	/// return.
	/// </summary>
	void ShowMainTask()
	{
		provenance = 3;
		mainTaskGiftBox = 1;
		Invoke("NoticeEnd1", 0.1f);
		
        if ((Application.platform == RuntimePlatform.Android) || (Application.platform == RuntimePlatform.IPhonePlayer))
		{
			Debug.Log("Android maintask");
			
			System.IO.StringReader sr = Helper.LoadTextAsset("Tables/maintask");
			fileContent = sr.ReadToEnd();
			GetMainTaskFincAndShow(fileContent);
			
			sr.Close();
			sr.Dispose();
			return ;
		}
		else
		{
			Debug.Log("Android maintask");

			System.IO.StringReader sr = Helper.LoadTextAsset("Tables/maintask");
			fileContent = sr.ReadToEnd();
			GetMainTaskFincAndShow(fileContent);

			Debug.Log(fileContent);
			sr.Close();sr.Dispose();
			return;
		}
	}
	
	public void GetMainTaskFincAndShow(string _text)
	{
		SRUserData.Instance.GetMainTaskFunc(_text);
		
		SRMainTaskWindow.Self.Show();
		SRMainTaskSlot.ResetAll();
		FlushTaskAlert();
		
	}
	
	/// <summary>
	/// The badge counts tasks whose progress has reached the maximum but which are not yet
	/// finished; it stays hidden for guest users and when the count is 0.
	/// </summary>
	public void FlushTaskAlert()
	{
		mMainTaskAlertIcon.SetActive(false);
		if (GameSystem.isGuestUser) {
			return;
		}
		
		int count = 0;
		for (int i = 0; i < SRUserData.Instance.mMainTaskData.Count; i++)
		{
			MainTaskSlot data = SRUserData.Instance.mMainTaskData[i];
			if ((data.nowcount >= data.maxcount) && !data.isFinished)
			{
				count++;
			}
		}
		
		if (count > 0)
		{
			mMainTaskAlertIcon.SetActive(true);
			mMainTaskAlertLabel.text = "" + count;
		}
	}
	
	public void TutorialHomeLateProcess()
	{
		StartCoroutine(ShowReviewWindow());
	}

	void GoReview()
	{
		NetReqWindow.Request(new ReviewReq() { ver = 1 }, NetReqWindow.Self.OnReview, true);
	}
	
	void OnLocalUserComplete()
	{
	}
	
	void OnLocalUserError(string status, string message)
	{
	}

	void OnApplicationPause (bool pauseStatus)
	{
	}

	IEnumerator ShowWeekRankReward()
	{
		yield return new WaitForSeconds(0.1f);

		UpdateFriendList();

		if (Account.Instance.WeekRankRewardRes != null)
		{
			WeekRankRewardRes res = Account.Instance.WeekRankRewardRes;
			Account.Instance.WeekRankRewardRes = null;

			WeekRankWindow.Self.Show(res);
		}
	}

	/// <summary>
	/// After 0.1 s it shows two sub-tutorials, then handles the highest level milestone not yet
	/// flagged in tutorial_sub: bit 256 for level 15, 128 for 10 and 64 for 5. Only one milestone
	/// is handled per call. For example, level 12 with no bits set gets 128 now and 64 on a later
	/// call. Each handled milestone sends TutorialSubReq and opens the discount store for that
	/// level.
	/// </summary>
	IEnumerator ShowReviewWindow()
	{
		yield return new WaitForSeconds(0.1f);

		SubTutorialWindow.Self.Show((int)SubTutorialWindow.Type.Main);
		SubTutorialWindow.Self.Show((int)SubTutorialWindow.Type.Character);

		bool sendTutorialSubReq = false;
		
		int targetLv = 0;
		
		int lv = Account.Instance.Level;
		if ((lv >= 15) && ((Account.Instance.MyInfo.tutorial_sub & 256) == 0))
		{
			Account.Instance.MyInfo.tutorial_sub |= 256;
			sendTutorialSubReq = true;
			targetLv = 15;
		}
		else if ((lv >= 10) && ((Account.Instance.MyInfo.tutorial_sub & 128) == 0))
		{
			Account.Instance.MyInfo.tutorial_sub |= 128;
			sendTutorialSubReq = true;
			targetLv = 10;
		}
		else if ((lv >= 5) && ((Account.Instance.MyInfo.tutorial_sub & 64) == 0))
		{
			Account.Instance.MyInfo.tutorial_sub |= 64;
			sendTutorialSubReq = true;
			targetLv = 5;
		}

		if (sendTutorialSubReq)
		{
			NetConn.Request(new TutorialSubReq() {
				tutorial_sub = Account.Instance.MyInfo.tutorial_sub,
			});

			DiscountStoreWindow.Self.Show(targetLv);
		}

		// The review prompt appears on the call that finds the counter at 3 or more, and the
		// counter is then set to -7. The first prompt therefore comes on the fourth call, and each
		// later one after ten more calls without a prompt.
		if (!Account.Instance.MyInfo.review)
		{
			int playCount = AHPlayerPrefs.GetInt("ReviewPlayCount", 0);
			if (playCount >= 3)
			{
				AHPlayerPrefs.SetInt("ReviewPlayCount", -7);

				MessageWindow.Self.Show(
					"리뷰 등록",
					"리뷰를 등록해 주세요.\n지금 리뷰를 등록하면,\n코인 5000개를 드려요.",
					gameObject,
					"GoReview",
					-169.0f,
					"button_font_ok");
			}
			else
			{
				AHPlayerPrefs.SetInt("ReviewPlayCount", playCount + 1);
			}
		}
	}
	
	/// <summary>
	/// The four ability upgrades use BuyAbWindow; every other item is prepared with SetBuy and
	/// shown in BuyWindow.
	/// </summary>
	void ShowBuyWindow(SHOPITEM item)
	{
		if(item == SHOPITEM.CANDYPOINT_UPGRADE ||
			item == SHOPITEM.CANDYPOWER_UPGRADE ||
			item == SHOPITEM.EXP_UPGRADE ||
			item == SHOPITEM.FEVERTIME_UPGRADE)
		{
			BuyAbWindow.Self.Show();
		}
		else
		{
			BuyWindow.Self.SetBuy();
			BuyWindow.Self.Show();
		}
	}
	void Community()
	{
		ATMSdk.Instance.showKTPlay();
	}
	public void finishShowKTPlay(string message)
	{
		SysDlg_OK.Push(message,
		               string.Empty, "确定", null, 0, SysDlg.TimeoutAction.Yes);
	}
	void HideBuyWindow()
	{
		BuyAbWindow.Self.Hide();
		BuyWindow.Self.Hide();
	}

	/// <summary>
	/// Shows the OK window for 0.5 s, then hides it and plays the effect for upgradeIndex; -1 plays
	/// no effect.
	/// </summary>
	public void ShowBuyOkWindow(int upgradeIndex = -1)
	{
		BuyOkWindow.Self.Show("ui_com");
		StartCoroutine(HideBuyOkWindow(0.5f, upgradeIndex));
	}
	
	IEnumerator HideBuyOkWindow(float deley, int upgradeIndex)
	{
		yield return new WaitForSeconds(deley);
		HideBuyOkWindow();
		ShowBuyFX(upgradeIndex);
	}
	
	void HideBuyOkWindow()
	{
		BuyOkWindow.Self.Hide();
	}

	/// <summary>
	/// Shows the slot class for one shop tab and hides the others, updates the gift-partner badge
	/// when the book tab opens, then places the tab. Only the chosen tab's view camera and its
	/// UICamera stay enabled.
	/// </summary>
	void ShowListUI(int index)
	{
		if (index == (int)SELECTMENU.CANDYMONBOOK)
		{
			CandymonBookSlot.Show();
		}
		else
		{
			CandymonBookSlot.Hide();
		}
		
		if (index == (int)SELECTMENU.CHARACTER)
		{
			CharacterSlot.Show();
		}
		else
		{
			CharacterSlot.Hide();
		}
		
		if (index == (int)SELECTMENU.PARTNER)
		{
			PartnerSlot.Show();
		}
		else
		{
			PartnerSlot.Hide();
		}
		
		if (index == (int)SELECTMENU.WALKTAG)
		{
			WalkTagSlot.Show();
		}
		else
		{
			WalkTagSlot.Hide();
		}
		
		// A gift partner counts toward the badge when it is not owned and its mUnlockCount is
		// below the number of owned partners. For example, with 5 partners owned, an unowned entry
		// with an unlock count of 3 adds 1.
		if (index == (int)SELECTMENU.CANDYMONBOOK)
		{
			int count = 0;
			for (int i = 0; i < SRUserData.Instance.mGiftPartnerArr.Length; ++i)
			{
				List<AHCandymonInfo> myPartners = Account.Instance.MyPartners();
				
				bool have = false;
				for (int j = 0; j < myPartners.Count; ++j)
				{
					AHCandymonInfo partner = myPartners[j];
					if (partner.Sid == SRUserData.Instance.mGiftPartnerArr[i].mPid)
					{
						have = true;
						break;
					}
				}
				if (!have)
				{
					if (SRUserData.Instance.mGiftPartnerArr[i].mUnlockCount < myPartners.Count)
					{
						count++;
					}
				}
			}

			if (count > 0)
			{
				mGiftPetCount.SetActive(true);
				mGiftPetCountLabel.text = count.ToString();
			}
			else
			{
				mGiftPetCount.SetActive(false);
			}
		}

		ShowTab(index);
		
		for (int i = 0; i < mSelectListRoots.Length; ++i)
		{
			if (i == (int)SELECTMENU.CANDYMONBUY || i == index)
			{
				continue;
			}
			mSelectListRoots[i].camera.enabled = false;
			mSelectListRoots[i].GetComponent<UICamera>().enabled = false;
		}

		// CANDYMONBUY has no view camera, so every list camera stays disabled for that tab.
		if (index == (int)SELECTMENU.CANDYMONBUY)
		{
			return;
		}
		
		mSelectListRoots[index].camera.enabled = true;
		mSelectListRoots[index].GetComponent<UICamera>().enabled = true;
	}
	
	/// <summary>
	/// Disables every list camera and input except the null CANDYMONBUY entry, and hides all slot
	/// classes.
	/// </summary>
	void HideListUI()
	{
		for (int i = 0; i < mSelectListRoots.Length; ++i)
		{
			if (i == (int)SELECTMENU.CANDYMONBUY)
			{
				continue;
			}
			mSelectListRoots[i].camera.enabled = false;
			mSelectListRoots[i].GetComponent<UICamera>().enabled = false;
		}
		
		CandymonBookSlot.Hide();
		PartnerSlot.Hide();
		CharacterSlot.Hide();
		WalkTagSlot.Hide();
	}
	
	/// <summary>
	/// Scrolls the two lobby backgrounds at 0.1 and 1.1 texture widths per second. The loops keep
	/// each offset at 1 or below: 0.98 + 0.05 = 1.03 becomes 0.03.
	/// </summary>
	void UpdateBg()
	{
		Vector2 offset = mBgMaterial.mainTextureOffset;
		offset.x += Time.deltaTime * 0.1f;
		while (offset.x > 1)
		{
			offset.x -= 1;
		}
		mBgMaterial.mainTextureOffset = offset;
		
		offset = mTileMaterial.mainTextureOffset;
		offset.x += Time.deltaTime * 1.1f;
		while (offset.x > 1)
		{
			offset.x -= 1;
		}
		mTileMaterial.mainTextureOffset = offset;
	}

	/// <summary>
	/// Callback of EventStartReq. On success the event is recorded locally as joined and not
	/// complete, and CheckEvent runs again so the scan continues past this event.
	/// </summary>
	void AddMyEvent(NFUN.ReqAndRes rar)
	{
		NetReqWindow.Self.Hide();

		if (NetUtil.Succeeded(rar.Result))
		{
			EventStartReq req = rar.Req as EventStartReq;
			
			MyEventInfo myEvent = new MyEventInfo();
			myEvent.idx = req.eventidx;
			myEvent.iscomplete = false;
			
			Account.Instance.EventListRes.listMyEvent.Add(myEvent);
			
			CheckEvent();
		}
	}
	
	/// <summary>
	/// Sends EventStartReq only for an event that is active at the server time (start at or before
	/// it, end after it) and reports whether it did.
	/// </summary>
	bool AddMyEvent(DataEventInfo info)
	{
		if (info.startDate <= NetUtil.serverTime && info.endDate > NetUtil.serverTime)
		{
			NetReqWindow.Request(new EventStartReq() { eventidx = info.idx }, AddMyEvent, true);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Scans active events and sends at most one request per call. The first active event not yet
	/// joined is started. The first joined, incomplete event whose condition is met is reported
	/// done. The scan stops as soon as either request is sent.
	/// </summary>
	public void CheckEvent()
	{
		if (Account.Instance.EventListRes != null)
		{
			List<DataEventInfo> eventList = Account.Instance.EventListRes.listEvent;
			List<MyEventInfo> myEventList = Account.Instance.EventListRes.listMyEvent;
			
			for (int i = 0; i < eventList.Count; i++)
			{
				if (eventList[i].endDate <= NetUtil.serverTime)
				{
					continue;
				}
				
				if (eventList[i].startDate > NetUtil.serverTime)
				{
					continue;
				}
				
				MyEventInfo myEvent = null;
				for (int j = 0; j < myEventList.Count; j++)
				{
					if (eventList[i].idx == myEventList[j].idx)
					{
						myEvent = myEventList[j];
						break;
					}
				}
				
				if (myEvent == null)
				{
					if (AddMyEvent(eventList[i]))
					{
						return;
					}
				}
				
				if (myEvent != null && myEvent.iscomplete == false)
				{
					bool result = false;
					
					if (eventList[i].conditionType == eConditionType.PLAYER_LEVEL)
					{
						if (eventList[i].conditionValue <= Account.Instance.Level)
						{
							result = true;
						}
					}
					else if (eventList[i].conditionType == eConditionType.FRIEND_COUNT)
					{
						if (eventList[i].conditionValue <= Account.Instance.Friends.Count)
						{
							result = true;
						}
					}
					else if (eventList[i].conditionType == eConditionType.GAMEFRIEND_COUNT)
					{
						if (eventList[i].conditionValue <= Account.Instance.GetGameFriendCount())
						{
							result = true;
						}
					}
					else if (eventList[i].conditionType == eConditionType.LOGIN)
					{
						result = true;
					}
					else if (eventList[i].conditionType == eConditionType.PLAY_COUNT)
					{
						int lastPlayScore = AHPlayerPrefs.GetInt("LastPlayScore", 0);
						if (eventList[i].conditionValue <= lastPlayScore)
						{
							result = true;
						}
					}
					else if (eventList[i].conditionType == eConditionType.PLAY_SCORE)
					{
						
						int lastPlayScore = AHPlayerPrefs.GetInt("LastPlayScore", 0);
						if (eventList[i].conditionValue <= lastPlayScore)
						{
							result = true;
						}
					}
					else if (eventList[i].conditionType == eConditionType.VALUE_STACK)
					{
						if (eventList[i].conditionValue <= myEvent.state)
						{
							result = true;
						}
					}
					else if (eventList[i].conditionType == eConditionType.PACKAGE_BUY)
					{
					}
					else if (eventList[i].conditionType == eConditionType.VALUE_STATE)
					{
						if (eventList[i].conditionValue <= myEvent.state)
						{
							result = true;
						}
					}
					
					if (result)
					{
						NetReqWindow.Request(new EventDoneReq() { eventidx = eventList[i].idx }, NetReqWindow.Self.OnEventDone, true);
						return;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// One second after the scene opens, plays the level-bonus tweeners forward, holds for 2 s,
	/// then plays them back.
	/// </summary>
	IEnumerator ShowLevelBonus()
	{
		yield return new WaitForSeconds(1f);
		mLevelBonusTweeners[0].gameObject.SetActive(true);
		for (int i = 0; i < mLevelBonusTweeners.Length; ++ i)
		{
			mLevelBonusTweeners[i].Reset();
		}
		for (int i = 0; i < mLevelBonusTweeners.Length; ++ i)
		{
			mLevelBonusTweeners[i].Play(true);
		}
		yield return new WaitForSeconds(2f);
		for (int i = 0; i < mLevelBonusTweeners.Length; ++ i)
		{
			mLevelBonusTweeners[i].Play(false);
		}
	}
	
	/// <summary>
	/// Displays the pending fortune-point gains one message at a time. mShowFPointText stops Update
	/// from starting a second run. At 3000 or more points, all pending amounts are dropped and
	/// string 463 is shown instead. Otherwise each positive amount is shown for 3 s plus 0.3 s with
	/// the string id at the same index. For example, BuyItemFPoint 20 and AddFPoint 5 give two
	/// messages, about 6.6 s in all.
	/// </summary>
	IEnumerator ShowFPointText()
	{
		mShowFPointText = true;
		
		mFPointTweeners[0].gameObject.SetActive(true);
		
		if (Account.Instance.FortunePoint >= 3000)
		{
			BuyShopItemFPoint = 0;
			BuyItemFPoint = 0;
			BuyCharFPoint = 0;
			BuyDailyFPoint = 0;
			BuyCandymonFPoint = 0;
			
			AddFPoint = 0;
			
			mFPointText.text = StringTable.Get(463);
			
			for (int i = 0; i < mFPointTweeners.Length; ++i)
			{
				mFPointTweeners[i].Play(true);
			}
			yield return new WaitForSeconds(3f);
			for (int i = 0; i < mFPointTweeners.Length; ++i)
			{
				mFPointTweeners[i].Play(false);
			}
			yield return new WaitForSeconds(0.3f);
		}
		else
		{
			// The values are copied before the fields are zeroed, so amounts added while the
			// messages play are shown by the next run.
			int[] FPoints = new int[] {
				BuyShopItemFPoint,
				BuyItemFPoint,
				BuyCharFPoint,
				BuyDailyFPoint,
				BuyCandymonFPoint,
				AddFPoint,
			};
			
			int[] FPointTextIDs = new int[] {
				346,
				342,
				344,
				343,
				345,
				347
			};
			
			BuyShopItemFPoint = 0;
			BuyItemFPoint = 0;
			BuyCharFPoint = 0;
			BuyDailyFPoint = 0;
			BuyCandymonFPoint = 0;
			
			AddFPoint = 0;
			
			for (int i = 0; i < mFPointTweeners.Length; ++i)
			{
				mFPointTweeners[i].Reset();
			}
			
			for (int i = 0; i < FPoints.Length; ++i)
			{
				if (FPoints[i] > 0)
				{
					mFPointText.text = string.Format(StringTable.Get(FPointTextIDs[i]), FPoints[i]);
					
					for (int j = 0; j < mFPointTweeners.Length; ++j)
					{
						mFPointTweeners[j].Play(true);
					}
					yield return new WaitForSeconds(3f);
					for (int j = 0; j < mFPointTweeners.Length; ++j)
					{
						mFPointTweeners[j].Play(false);
					}
					yield return new WaitForSeconds(0.3f);
				}
			}
			
			// After the gains, reaching 9900 points adds one more message, string 406.
			if (Account.Instance.FortunePoint >= 9900)
			{
				mFPointText.text = StringTable.Get(406);
				
				for (int i = 0; i < mFPointTweeners.Length; ++i)
				{
					mFPointTweeners[i].Play(true);
				}
				yield return new WaitForSeconds(3f);
				for (int i = 0; i < mFPointTweeners.Length; ++i)
				{
					mFPointTweeners[i].Play(false);
				}
				yield return new WaitForSeconds(0.3f);
			}
		}
		
		mFPointTweeners[0].gameObject.SetActive(false);
		mShowFPointText = false;
		yield return null;
	}

	public void UpdateNewFriend()
	{
		if (Account.Instance.InviteFriends.Count > 0)
		{
			mNewFriendCount.text = Account.Instance.InviteFriends.Count.ToString();
			mNewFriendRoot.SetActive(true);
		}
		else
		{
			mNewFriendRoot.SetActive(false);
		}
	}
	/// <summary>
	/// Runs every frame in this order: upgrade icons, midnight reset, background scroll, coin
	/// label, fortune-point messages, the pending menu switch, the energy timer, then the Escape
	/// key.
	/// </summary>
	void Update()
	{
		ShowOrHideBoosterLevelup();
		// The shop flags are reset on every frame that falls within the second 00:00:00.
		if(DateTime.Now.Hour == 24 || DateTime.Now.Hour == 0 && DateTime.Now.Minute == 0 && DateTime.Now.Second == 0)
		{
			GameSystem.ShopShowFlag = 1;
			GameSystem.shopclose = true;
			GameSystem.shopclose1 = true;
			GameSystem.charcterhide = 0;
			GameSystem.partnerhide = 0;
			GameSystem.CharcterFlag = true;
			GameSystem.PartnerFlag = true;
		}
		UpdateBg();
		SetCoin();
		if (!mShowFPointText && AddFPoint > 0)
		{
			StartCoroutine(ShowFPointText());
		}
		
		// A menu switch is applied once, when the requested menu differs from the current one.
		// Menus are hidden by moving their roots to y -10000 rather than by deactivating them.
		if (mNextMenu != MENU.NONE && mNextMenu != mMenu)
		{
			mMenu = mNextMenu;
			
			switch (mMenu)
			{
				case MENU.READY:
					Vector3 menuPos = mMenuRoot.transform.localPosition;
					menuPos.y = 0f;
					mMenuRoot.transform.localPosition = menuPos;
					
					mCharacterSelectMenuRoot.transform.localPosition = new Vector3(0f, -10000f, 0f);
					HideListUI();
					// Entering READY with 3000 or more fortune points sets AddFPoint to 1 so that
					// ShowFPointText shows its cap message.
					if(Account.Instance.FortunePoint >= 3000)
					{
						AddFPoint = 1;
					}
					break;
					
				case MENU.PLAY:
					menuPos = mMenuRoot.transform.localPosition;
					menuPos.y = 0f;
					mMenuRoot.transform.localPosition = menuPos;
					
					mCharacterSelectMenuRoot.transform.localPosition = new Vector3(0f, -10000f, 0f);
					SetBoosterItemCount();
					HideListUI();
					break;
					
				case MENU.SELECT:
					menuPos = mMenuRoot.transform.localPosition;
					menuPos.y = -10000f;
					mMenuRoot.transform.localPosition = menuPos;
					
					mCharacterSelectMenuRoot.transform.localPosition = new Vector3(0f, 0f, 0f);
					break;
			}
		}

		UpdateTime();
		
		// Escape toggles the quit window and pauses the sound while it is open, but only when no
		// SysDlg dialog is pushed.
		if (SysDlg.IsPushedAny == false && Input.GetKeyDown(KeyCode.Escape))
		{
			CCSound.Play("ui_pop");
			mQuitWindow.SetActive(!mQuitWindow.activeSelf);
			if(mQuitWindow.activeSelf == false){
				SingletonMonoBehaviour<CCSound>.Instance.Paused = false;
			}else{
				SingletonMonoBehaviour<CCSound>.Instance.Paused = true;
			}
		}
	}
	
	void UIMoveEnd()
	{
		EnableInput();
	}
	
	/// <summary>
	/// Returns to the ready menu: clears all three previews, rebuilds the models from the real
	/// selection and plays the root tween backward.
	/// </summary>
	public void ShowReadyMenu()
	{
		mNextMenu = MENU.READY;
		IsCharacter = 0;
		IsPartner = true;
		UpdateCharacter(Account.Instance.SelectCharacter.Data.ModelName, Account.Instance.SelectPartner.Data.ModelName);
		mRedhatpic1.SetActive(false);
		mBinRoll1.SetActive(false);
		mGodLight1.SetActive(false);
		mRootTween.Play(false);
		DisableInput();
	}
	
	public void ShowPlayMenu()
	{
		mNextMenu = MENU.PLAY;
		mRootTween.Play(true);
		DisableInput();
		
		SubTutorialWindow.Self.Show((int)SubTutorialWindow.Type.MainItem);
		SubTutorialWindow.Self.Show((int)SubTutorialWindow.Type.WalkTag);
		
		ATMSdk.Instance.onEvent("click_09");
	}
	
	public void SceneFadeOutDone()
	{
		Application.LoadLevel("GameLoading");
	}
	
	/// <summary>
	/// Event dungeon entry from the play menu. It needs GameSystem.eventLevelECCount energy
	/// candies, otherwise it offers the energy shop, and it spends that many candies through
	/// EnterGameReq.
	/// </summary>
	void GoEventDungeon()
	{
		if (mMenu == MENU.PLAY)
		{
			if (Account.Instance.Life < GameSystem.eventLevelECCount)
			{
				MessageWindow.Self.Show("通知", StringTable.Get(350), Instance.gameObject, "GoECShop", -30f, "button_font_buy");
				return;
			}
			
			Account.Instance.UseBoostItemUpdate();
			
			mStartButton.isEnabled = false;
			DisableInput();
			
			AHPlayerPrefs.SetInt("LastPlayScore", 0);
			
			NetReqWindow.Request(new EnterGameReq() { useEnergyCandyCount = GameSystem.eventLevelECCount }, NetReqWindow.Self.OnEnterGame, true);
		}
	}
	
	void Buy1()
	{
		Invoke("Showxiaomo", 0.1f);
	}
	
	void Buy2()
	{
		Invoke("Showcry", 0.1f);
	}
	
	void Buy3()
	{
		Invoke("Showxiannv", 0.1f);
	}
	
	/// <summary>
	/// When e is 1 it opens the upgrade tips for the selected character; any other value starts the
	/// game.
	/// </summary>
	public void ShowUpgrade()
	{
		Dictionary<string, int> probability = new Dictionary<string, int>();
		int e = Helper.mRandomNumber(probability);
		
		probability.Add("1", 50);
		
		if (e == 1)
		{
			UpgradeTipsWindow.Self.SetCharacter(Account.Instance.SelectCharacter.Data);
		}
		else
		{
			StartGame();
		}
	}
	
	/// <summary>
	/// Starts a run from the play menu after checking for lives. An active preview is tied to a
	/// fixed character id. IsCharacter 1 goes with 20, IsCharacter 2 with 14, and the partner
	/// preview with 12, looked up in the character inventory. If that id is not owned, the player
	/// is sent to its purchase window, startgame is set false and nothing starts. If it is owned,
	/// it becomes the selected character and is saved as UsedCharacterSid. The run then spends one
	/// energy candy.
	/// </summary>
	public void StartGame()
	{
		if (mMenu == MENU.PLAY)
		{
			if (Account.Instance.Life <= 0)
			{
				MessageWindow.Self.Show("通知", StringTable.Get(350), Instance.gameObject, "GoECShop", -30f, "button_font_buy");
				return;
			}
			
			bool isSex = true;
			bool isLupin = true;
			bool isPiano = true;
			foreach (NetLocalDB.CharacterInfo character in NetModuleLocal.db.CharacterInven)
			{
				if (character.Sid == 14)
				{
					isSex = false;
					break;
				}
			}
			foreach (NetLocalDB.CharacterInfo character in NetModuleLocal.db.CharacterInven)
			{
				if (character.Sid == 20)
				{
					isLupin = false;
					break;
				}
			}
			foreach (NetLocalDB.CharacterInfo character in NetModuleLocal.db.CharacterInven)
			{
				if (character.Sid == 12 && IsPartner == false)
				{
					isPiano = false;
					break;
				}
			}

			if (isLupin && IsCharacter == 1)
			{
				startgame = false;
				Buy1();
				return;
			}
			if ( isLupin == false && IsCharacter== 1)
			{
				Account.Instance.SelectCharacter.SetCharacter(20);
				Account.Instance.SelectCharacter.Data.ID = 20;
				NetModuleLocal.db.UsedCharacterSid = 20;
				NetModuleLocal.db.Save();
			}
		
			if (isSex && IsCharacter == 2)
			{
				startgame = false;
				Buy2();
				return;
			}
			if ( isSex == false && IsCharacter== 2)
			{
				Account.Instance.SelectCharacter.SetCharacter(14);
				NetModuleLocal.db.UsedCharacterSid = 14;
				Account.Instance.SelectCharacter.Data.ID = 14;
				NetModuleLocal.db.Save();
			}
			
			
			if (isPiano && IsPartner == false)
			{
				startgame = false;
				Buy3();
				return;
			}
			if ( isPiano == false && IsPartner== false)
			{
				Account.Instance.SelectCharacter.SetCharacter(12);
				NetModuleLocal.db.UsedCharacterSid = 12;
				Account.Instance.SelectCharacter.Data.ID = 12;
				NetModuleLocal.db.Save();
			}
			ATMSdk.Instance.onEvent("click_15");
			Account.Instance.UseBoostItemUpdate();
			
			// The start button stays disabled after the request is sent here, so a second tap
			// cannot send a second EnterGameReq.
			mStartButton.isEnabled = false;
			DisableInput();
			
			AHPlayerPrefs.SetInt("LastPlayScore", 0);
			
			NetReqWindow.Self.Show();
			NetConn.Request(new EnterGameReq() { useEnergyCandyCount = 1 }, NetReqWindow.Self.OnEnterGame);
		}
	}
	
	void SetLevel()
	{
		mLevel.text = Account.Instance.Level.ToString();
	}

	/// <summary>
	/// Maps the experience ratio onto a slider range of 0.1 to 1, capped at 0.99, and shows the
	/// percentage capped at 99. For example, 450 of 1000 gives a slider of 0.505 and the text
	/// "45%". A level row with 0 XP shows 0.
	/// </summary>
	public void SetExpPercentage()
	{
		SysTable.LEVEL curLv = SysTable.Get<SysTable.LEVEL>(Account.Instance.Level);
		float exp = Account.Instance.Exp;
		float max = curLv.XP;
		
		if (max == 0)
		{
			mLevelBar.sliderValue = 0;
			mLevelBarText.text = "0%";
		}
		else
		{
			float expRatio = exp / max;
			float sliderValue = expRatio * 0.9f + 0.1f;
			float percent = expRatio * 100f;
			
			if (sliderValue >= 1f)
			{
				sliderValue = 0.99f;
			}
			
			if (percent >= 99)
			{
				percent = 99f;
			}
			
			mLevelBar.sliderValue = sliderValue;
			mLevelBarText.text = string.Format("{0:N0}%", percent);
		}
	}
	
	public void SetCash()
	{
		mCash.text = string.Format("{0:N0}", Account.Instance.Cash);
	}
	
	public void SetCoin()
	{
		mCoin.text = string.Format("{0:N0}", Account.Instance.Coin);
	}
	
	public void SetFortunePoint()
	{		
	}
	
	void OnMailList(NFUN.ReqAndRes rar)
	{
		MailListUpdate2Res res = rar.Res as MailListUpdate2Res;
		Account.Instance.SetMails(res.Mails);
		Account.Instance.LastPostUpdateTime = NetUtil.serverTime;
		SetMailCount();
	}
	
	/// <summary>
	/// Shows the invite reward message after a 1.5 s delay.
	/// </summary>
	IEnumerator ShowInviteKKOFriendEventMessage(string text)
    {
        yield return new WaitForSeconds(1.5f);
		
		OkWindow.Self.Show(text, -70, null, string.Empty);
    }

	/// <summary>
	/// Grants the reward listed for the current invite count; if no row exists for that count,
	/// nothing happens. A character or candymon reward that is already owned becomes 10000 coins
	/// instead. Afterwards every top-bar label is redrawn, whatever the reward type was.
	/// </summary>
	public void InviteKKOFriendEvent()
	{
		SysTable.INVITEREWARD info = SysTable.TryGet<SysTable.INVITEREWARD>(Account.Instance.InviteKKOFriendCount);
		if (info != null)
		{
			StartCoroutine(ShowInviteKKOFriendEventMessage(string.Format("{0}\n\n초대 보상으로 지급되었어요.", info.reward_name)));
			switch (info.reward_type)
			{
				case SysTable.INVITEREWARD.TYPE.Coin:
					Account.Instance.SetCoin(Account.Instance.Coin + info.reward_count);
					break;
				case SysTable.INVITEREWARD.TYPE.Item:
					Account.Instance.AddBoosterItem((SysTable.BOOSTER.TYPE)info.reward_id, info.reward_count);
					break;
				case SysTable.INVITEREWARD.TYPE.Character:
					if (Account.Instance.GetCharacterLv(info.reward_id) == 0)
					{
						Account.Instance.AddCharacter(info.reward_id);
						SetCharacterList();
					}
					else
					{
						Account.Instance.SetCoin(Account.Instance.Coin + 10000);
					}
					break;
				case SysTable.INVITEREWARD.TYPE.CandyMon:
					if (Account.Instance.GetPartnerLv(info.reward_id) == 0)
					{
						Account.Instance.AddMyPartner(info.reward_id);
						SetPartnerList();
					}
					else
					{
						Account.Instance.SetCoin(Account.Instance.Coin + 10000);
					}
					break;
				case SysTable.INVITEREWARD.TYPE.RandomItem:
					Account.Instance.AddRandomBoosterItem(info.reward_id);
					break;
				case SysTable.INVITEREWARD.TYPE.EnergyCandy:
					Account.Instance.AddEnergyCandy(info.reward_count);
					break;
				case SysTable.INVITEREWARD.TYPE.FortunePoint:
					Account.Instance.SetFortunePoint(Account.Instance.FortunePoint + info.reward_count);
					break;
				case SysTable.INVITEREWARD.TYPE.Diamond:
					Account.Instance.SetDiamond(Account.Instance.Cash + info.reward_count);
					break;
				default:
					break;
			}
			SetCoin();
			SetCash();
			SetFortunePoint();
			SetLifeCount();
			SetBoosterItemCount();
		}
	}

	public void SetMailCount()
	{		
	}
	
	/// <summary>
	/// Plays the candy-spend effect and moves to the game. It first sends EventStartReq with no
	/// callback for each active event not yet joined; those events are not added to the local list.
	/// A count of 1 or less is treated as 1, and more than 1 forces the event level.
	/// </summary>
	public void UseEnergyCandy(int useEnergyCandyCount)
	{
		if (Account.Instance.EventListRes != null)
		{
			List<DataEventInfo> eventList = Account.Instance.EventListRes.listEvent;
			List<MyEventInfo> myEventList = Account.Instance.EventListRes.listMyEvent;
			
			for (int i = 0; i < eventList.Count; i++)
			{
				if (eventList[i].endDate <= NetUtil.serverTime)
				{
					continue;
				}
				
				if (eventList[i].startDate > NetUtil.serverTime)
				{
					continue;
				}
				
				MyEventInfo myEvent = null;
				for (int j = 0; j < myEventList.Count; j++)
				{
					if (eventList[i].idx == myEventList[j].idx)
					{
						myEvent = myEventList[j];
						break;
					}
				}
				
				if (myEvent == null)
				{
					if (eventList[i].startDate <= NetUtil.serverTime && eventList[i].endDate > NetUtil.serverTime)
					{
						NetConn.Request(new EventStartReq() { eventidx = eventList[i].idx });
					}
				}
			}
		}
		
		if (useEnergyCandyCount <= 1)
		{
			useEnergyCandyCount = 1;
		}
		else
		{
			GameSystem.forceToEventLevel = true;
		}
		
		bool slow = false;
		
		// idx starts at the current life (0 at least) and drops by one per candy, and an effect is
		// spawned only while idx is 0 to 2. Example: life 2, one candy spawns an effect at slot 2.
		// Life 5 with three candies gives idx 5, 4, 3 and no effect, so slow stays false.
		int idx = Mathf.Max(Account.Instance.Life, 0);
		for (int i = 0; i < useEnergyCandyCount; ++i)
		{
			if ((idx < mLifeSlots.Length) && (idx >= 0))
			{
				GameObject go = Helper.CreateUIFX("candy_play_fx");
				if (go != null)
				{
					go.transform.parent = mTopMenuRoot.transform.parent;
					Vector3 pos = mLifeSlots[idx].transform.localPosition;
					pos.x += 14.5f;
					pos.y -= 13f;
					pos.z = -10f;
					go.transform.localPosition = pos;
					go.transform.localScale = Vector3.one;
					Helper.SetAnimation(go, "animation", false, 1f);
					slow = true;
				}
			}
			
			idx--;
		}
		
		SetLifeCount();
		
		StartCoroutine(EnterGame(slow));
	}

	/// <summary>
	/// Waits 1.2 s when an effect played, or one frame otherwise, then fades out; SceneFadeOutDone
	/// loads GameLoading.
	/// </summary>
	IEnumerator EnterGame(bool slow)
	{
		if (slow)
		{
			yield return new WaitForSeconds(1.2f);
		}
		else
		{
			yield return null;
		}
		
		CCSceneFade.FadeOut(0.1f, 0f, Instance.SceneFadeOutDone);
	}

	/// <summary>
	/// Lights one icon per life. At 3 lives or more, all icons light and the label shows "+N";
	/// below 3 the label is left to UpdateTime's countdown. Example: life 1 lights slot 0 and hides
	/// slots 1 and 2.
	/// </summary>
	public void SetLifeCount()
	{
		int life = Mathf.Max(Account.Instance.Life, 0);

		if (life >= mLifeSlots.Length)
		{
			for (int i = 0; i < mLifeSlots.Length; ++i)
			{
				mLifeSlots[i].enabled = true;
			}
			
			mLifeCountText.text = "+" + life;
		}
		else
		{
			for (int i = 0; i < life; ++i)
			{
				mLifeSlots[i].enabled = true;
			}
			for (int i = life; i < mLifeSlots.Length; ++i)
			{
				mLifeSlots[i].enabled = false;
			}
		}
	}
	
	/// <summary>
	/// Moves the random-booster back effect off screen for 0.5 s, then puts it back at its display
	/// position.
	/// </summary>
	private IEnumerator SetRandomBoosterFX()
	{
		Transform randomBoostBack = mRandomBoostTextRoot.transform.FindChild("boost_randomboost_back");
		randomBoostBack.localPosition = new Vector3(-10000,0,0);
		yield return new WaitForSeconds(0.5f);
		randomBoostBack.transform.localPosition = new Vector3(-486.05f, 5f, -25f);
	}

	/// <summary>
	/// Shows the random-booster root, then redraws the booster badges after 0.25 s.
	/// </summary>
	IEnumerator UpdateRandomBoosterText()
	{
		mRandomBoostTextRoot.SetActive(true);
		yield return new WaitForSeconds(0.25f);
		Instance.SetBoosterItemCount();
	}

	/// <summary>
	/// Plays the purchase effect for upgradeIndex. Index 9 replays the random-booster back
	/// animation and blanks its label until UpdateRandomBoosterText redraws it. Other indices spawn
	/// one effect on the buy window icon and one on a play-menu button: 0 fever, 1 XP, 2 candy
	/// point, 3 candy power, 4 to 6 the three booster buttons. Both effects are destroyed after 0.6
	/// s.
	/// </summary>
	public void ShowBuyFX(int upgradeIndex)
	{
		if (upgradeIndex < 0)
		{
			return ;
		}
		if (upgradeIndex == 9)
		{
			GameObject go = mRandomBoostTextRoot.transform.FindChild("boost_randomboost_back").gameObject;
			go.transform.localPosition = new Vector3(-486.05f, 5f, -25f);
			Helper.SetAnimation(go, "animation", false, 2);
			mBoostItemCountTexts[5].text = "";
			StartCoroutine(UpdateRandomBoosterText());
		}
		else
		{
			GameObject existFx = Helper.CreateUIFX("main_button_fx");
			if (existFx != null)
			{
				existFx.transform.parent = BuyWindow.Self.mBuyItemIconBg.transform;
				existFx.transform.localPosition = new Vector3(0f, 0f, -10f);
				existFx.transform.localScale = new Vector3(0.01f, 0.01f, 1f);
				
				Destroy(existFx, 0.6f);
			}
			
			existFx = Helper.CreateUIFX("main_button_fx");
			if (existFx != null)
			{
				Helper.SetAnimation(existFx, "animation", false, 1);
				Destroy(existFx, 0.6f);
				
				if (upgradeIndex == 0)
				{
					existFx.transform.parent = mPlayMenuRoot.transform.FindChild("FeverTimeUpButton");
				}
				else if (upgradeIndex == 1)
				{
					existFx.transform.parent = mPlayMenuRoot.transform.FindChild("ExpUpButton");
				}
				else if (upgradeIndex == 2)
				{
					existFx.transform.parent = mPlayMenuRoot.transform.FindChild("CandyPointUpButton");
				}
				else if (upgradeIndex == 3)
				{
					existFx.transform.parent = mPlayMenuRoot.transform.FindChild("CandyPowerUpButton");
				}
				else if (upgradeIndex == 4)
				{
					existFx.transform.parent = mPlayMenuRoot.transform.FindChild("boosterbackground/BoostButton01");
				}
				else if (upgradeIndex == 5)
				{
					existFx.transform.parent = mPlayMenuRoot.transform.FindChild("boosterbackground/BoostButton02");
				}
				else if (upgradeIndex == 6)
				{					
					existFx.transform.parent = mPlayMenuRoot.transform.FindChild("boosterbackground/BoostButton03");
				}
				
				Vector3 p = Vector3.zero;
				p.z = -100;
				
				existFx.transform.localPosition = p;
				existFx.transform.localScale = Vector3.one;
			}
		}
	}
	
	/// <summary>
	/// Writes the four ability levels as "LV." plus the level.
	/// </summary>
	public void SetUpgradeItems()
	{
		mCandyPointLv.text = "LV." + Account.Instance.PointUpLv;
		mXPLv.text = "LV." + Account.Instance.XpUpLv;
		mCandyPowerLv.text = "LV." + Account.Instance.CandyPowerUpLv;
		mFeverLv.text = "LV." + Account.Instance.FeverTimeUpLv;
	}

	/// <summary>
	/// Each of the three badges shows the count of booster type i + 1 and hides at zero. The random
	/// booster's count is used as a RANDOMBOOSTER row id whose Name becomes the label; for example,
	/// a count of 2 shows row 2's name.
	/// </summary>
	public void SetBoosterItemCount()
	{
		for (int i = 0; i < mBoostItemCounts.Length; ++i)
		{
			int count = 0;
			
			if (i == 3)
			{
				count = Account.Instance.GetBoosterItemCount(SysTable.BOOSTER.TYPE.CANDYPOWERPLUS);
			}
			else
			{
				count = Account.Instance.GetBoosterItemCount((SysTable.BOOSTER.TYPE)(i + 1));
			}
			
			if (count == 0)
			{
				mBoostItemCounts[i].SetActive(false);
			}
			else
			{
				mBoostItemCounts[i].SetActive(true);
				mBoostItemCountTexts[i].text = count.ToString();
			}
		}
		
		int randomCount = Account.Instance.GetBoosterItemCount(SysTable.BOOSTER.TYPE.RANDOM);
		if (randomCount > 0)
		{
			mRandomBoostTextRoot.SetActive(true);
			
			mBoostItemCountTexts[5].text = SysTable.Get<SysTable.RANDOMBOOSTER>(randomCount).Name;
		}
		else
		{
			mRandomBoostTextRoot.SetActive(false);
			mBoostItemCountTexts[5].text = "";
		}
	}

	/// <summary>
	/// Fills the tag list with every owned character except the main one, and shows the empty mark
	/// when at most one is owned. With fewer than 4 characters, the drag scale's x is set to 0 so
	/// the list does not scroll sideways.
	/// </summary>
	public void SetWalkTagList()
	{
		int mainCharacterID = Account.Instance.SelectCharacter.Data.ID;
		
		WalkTagSlot.ClearDatas();
		
		List<AHCharacterInfo> myCharacters = Account.Instance.MyCharacters();
		
		if (myCharacters.Count <= 1)
		{
			mWalktagEmptyMark.SetActive(true);
		}
		else
		{
			mWalktagEmptyMark.SetActive(false);
			
			for (int i = 0; i < myCharacters.Count; ++i)
			{
				AHCharacterInfo character = myCharacters[i];
				if ((int)character.Sid == mainCharacterID)
				{
					continue;
				}
				
				WalkTagSlot.SetData((int)character.Sid);
			}
		}
		if (myCharacters.Count < 4)
		{
			mSelectListRoots[(int)SELECTMENU.WALKTAG].GetComponent<UIDraggableCamera>().scale.x = 0;
		}
		else
		{
			mSelectListRoots[(int)SELECTMENU.WALKTAG].GetComponent<UIDraggableCamera>().scale.x = 1;
		}
	}
	
	/// <summary>
	/// Rebuilds the character shop from every CHARACTER row whose IsOpen is not 0, skipping ids
	/// already in the slot data, then sorts and redraws the slots.
	/// </summary>
	public void SetCharacterList()
	{
		Dictionary<int, SysTable.CHARACTER> datas = SysTable.Datas<SysTable.CHARACTER>();
		
		CharacterSlot.ClearDatas();
		
		foreach (KeyValuePair<int, SysTable.CHARACTER> pair in datas)
		{
			bool alreadyExist = false;
			for (int i = 0; i < CharacterSlot.mDatas.Count; ++i)
			{
				if (pair.Key == CharacterSlot.mDatas[i].ID)
				{
					alreadyExist = true;
					break;
				}
			}
			
			if (alreadyExist)
			{
				continue;
			}

			if (pair.Value.IsOpen == 0)
			{
				continue;
			}

			CharacterSlot.SetData(pair.Value);
		}
		
		CharacterSlot.SortData();
		CharacterSlot.ResetSlots();
	}

	void SetCandymonBookList()
	{
		CandymonBookSlot.SetDatas();
	}
	
	/// <summary>
	/// Advances the saved partner sort order through 0, 1, 2, 3 and back to 0 (3 + 1 = 4 wraps to
	/// 0), then re-sorts.
	/// </summary>
	void PartnerSort()
	{
		int sortOrder = AHPlayerPrefs.GetInt("CandymonSort", 0) + 1;
		if (sortOrder > 3)
		{
			sortOrder = 0;
		}
		
		AHPlayerPrefs.SetInt("CandymonSort", sortOrder);
		SortPartnerList();
	}
	
	/// <summary>
	/// Picks the sort icon for orders 0 to 3; any other value keeps the current icon but is still
	/// passed to PartnerSlot.Sort.
	/// </summary>
	public void SortPartnerList()
	{
		int sortOrder = AHPlayerPrefs.GetInt("CandymonSort", 0);
		if (sortOrder == 0)
		{
			mCandySortIcon.spriteName = "store_candymon_sort01";
		}
		else if (sortOrder == 1)
		{
			mCandySortIcon.spriteName = "store_candymon_sort02";
		}
		else if (sortOrder == 2)
		{
			mCandySortIcon.spriteName = "store_candymon_sort03";
		}
		else if (sortOrder == 3)
		{
			mCandySortIcon.spriteName = "store_candymon_sort04";
		}
		
		PartnerSlot.Sort(sortOrder);
		mCandySortIcon.MakePixelPerfect();
	}

	/// <summary>
	/// Lists owned partners first, then every other PARTNER row with a positive CashCost as a
	/// level-0 placeholder built from an empty CandymonInfo. An owned sid missing from the table
	/// throws. With fewer than 3 owned partners, horizontal drag is disabled.
	/// </summary>
	public void SetPartnerList()
	{
		List<AHCandymonInfo> missingList = new List<AHCandymonInfo>();
		{
			Dictionary<int, SysTable.PARTNER> datas = SysTable.Datas<SysTable.PARTNER>();
			foreach (KeyValuePair<int, SysTable.PARTNER> pair in datas)
			{
				CandymonInfo c = new CandymonInfo();
				c.CandymonClass = 0;
				c.GetDate = 0;
				c.Level = 0;
				c.Sid = pair.Value.ID;
				c.UseCount = 0;
				c.UseDate = 0;
				missingList.Add(AHCandymonInfo.From(c));
			}
		}
		
		List<AHCandymonInfo> partners = Account.Instance.MyPartners();
		
		PartnerSlot.ClearDatas();
		
		for (int i = 0; i < partners.Count; ++i)
		{
			AHCandymonInfo partner = partners[i];
			SysTable.PARTNER data = SysTable.Get<SysTable.PARTNER>(partner.Sid);
			if (data == null)
			{
				throw new System.Exception(string.Format("PARTNER {0} is illegal", partner.Sid));
			}
			
			PartnerSlot.SetData(data, partner);
		}
		
		for (int i = 0; i < missingList.Count; ++i)
		{
			AHCandymonInfo m = missingList[i];
			SysTable.PARTNER d = SysTable.Get<SysTable.PARTNER>(m.Sid);
			if (d == null)
			{
				continue;
			}
			
			if (d.CashCost <= 0)
			{
				continue;
			}
			
			bool alreadyExist = false;
			for (int j = 0; j < PartnerSlot.mDatas.Count; ++j)
			{
				PartnerSlotData data = PartnerSlot.mDatas[j];
				if (data.DATA.ID == d.ID)
				{
					alreadyExist = true;
				}
			}
			
			if (!alreadyExist)
			{
				PartnerSlot.SetData(d, m);
			}
		}
		
		missingList.Clear();
		
		PartnerSlot.ResetSlots();
		SortPartnerList();
		if(partners.Count < 3)
		{
			mSelectListRoots[(int)SELECTMENU.PARTNER].GetComponent<UIDraggableCamera>().scale.x = 0;
		}
		else
		{
			mSelectListRoots[(int)SELECTMENU.PARTNER].GetComponent<UIDraggableCamera>().scale.x = 1;
		}
	}

	void SetCoinList()
	{
		mCoinSlots = SetShopList(mCoinSlots, SELECTMENU.COIN, SysTable.SHOP.SHOP_TYPE.COIN);
	}

	void SetEnegyCandyList()
	{
		mEnegyCandySlots = SetShopList(mEnegyCandySlots, SELECTMENU.ENEGYCANDY, SysTable.SHOP.SHOP_TYPE.ENEGYCANDY);
	}

	// The SHOP rows of one type in their tab, a slot (prefab UI/<slot class>) a row.
	List<T> SetShopList<T>(List<T> slots, SELECTMENU menu, SysTable.SHOP.SHOP_TYPE type) where T : CoinSlot
	{
		// The prefab is loaded from UI/ plus the slot class name, so each slot type needs a prefab
		// of the same name.
		UIDraggableCamera cam = mSelectListRoots[(int)menu].GetComponent<UIDraggableCamera>();
		UIGrid content = mSelectLists[(int)menu];
		
		UnityEngine.Object prefab =  Resources.Load("UI/" + typeof(T).Name);
		
		if (slots != null)
		{
			for (int i = 0; i < slots.Count; ++i)
			{
				// DestroyImmediate removes the old slots before the grid repositions, so they do
				// not take part in the new layout.
				DestroyImmediate(slots[i].gameObject);
			}
			slots.Clear();
		}
		else
		{
			slots = new List<T>();
		}
		
		Dictionary<int, SysTable.SHOP> datas = SysTable.Datas<SysTable.SHOP>();
		foreach (KeyValuePair<int, SysTable.SHOP> pair in datas)
		{
			if (pair.Value.ShopType == type)
			{
				GameObject go = Instantiate(prefab) as GameObject;
				go.transform.parent = content.transform;
				go.transform.localScale = Vector3.one;
				go.transform.localPosition = Vector3.zero;
				
				T slot = go.GetComponent<T>();
				slot.SetData(pair.Key);
				slots.Add(slot);
				
				// Each slot forwards its drags to the list's draggable camera so that the list
				// scrolls when a slot is dragged.
				slot.GetComponent<UIDragCamera>().draggableCamera = cam;
			}
		}
		content.repositionNow = true;
		return slots;
	}
	
	/// <summary>
	/// Resets each existing gem slot; if the gem list has not been built, it returns at once.
	/// </summary>
	public void ResetGemList()
	{
		if (mGemSlots == null)
		{
			return;
		}
		
		for (int i = 0; i < mGemSlots.Count; ++i)
		{
			mGemSlots[i].Reset();
		}
	}
	
	/// <summary>
	/// Rebuilds the gem list with one slot per DATACASH row, replacing the old slots the same way
	/// SetShopList does.
	/// </summary>
	public void SetGemList()
	{
		UIDraggableCamera cam = mSelectListRoots[(int)SELECTMENU.GEM].GetComponent<UIDraggableCamera>();
		UIGrid content = mSelectLists[(int)SELECTMENU.GEM];
		
		UnityEngine.Object prefab =  Resources.Load("UI/GemSlot");
		
		if (mGemSlots != null)
		{
			for (int i = 0; i < mGemSlots.Count; ++i)
			{
				DestroyImmediate(mGemSlots[i].gameObject);
			}
			mGemSlots.Clear();
		}
		else
		{
			mGemSlots = new List<GemSlot>();
		}
		
		Dictionary<int, SysTable.DATACASH> datas = SysTable.Datas<SysTable.DATACASH>();
		
		foreach (KeyValuePair<int, SysTable.DATACASH> pair in datas)
		{
			GameObject go = Instantiate(prefab) as GameObject;
			go.transform.parent = content.transform;
			go.transform.localScale = Vector3.one;
			go.transform.localPosition = Vector3.zero;
			
			GemSlot slot = go.GetComponent<GemSlot>();
			slot.SetData(pair.Key);
			
			mGemSlots.Add(slot);
			
			slot.GetComponent<UIDragCamera>().draggableCamera = cam;
		}
		
		content.repositionNow = true;
	}
	
	/// <summary>
	/// Maps a booster popup item to its BOOSTER type and, as a side effect, sets the buy window's
	/// icon. A random booster already owned gets the discount icon over a background, which matches
	/// the half price set in ShowShopItemBuyPopup. Upgrades and NONE return -1.
	/// </summary>
	int GetBoosterID(SHOPITEM item)
	{
		switch (item)
		{
			case SHOPITEM.SHIELD_BOOST:
				BuyWindow.Self.mBuyItemIcon.spriteName = "boost_button_shield";
				return (int)SysTable.BOOSTER.TYPE.SHIELD;
			
			case SHOPITEM.ZETCOASTER_BOOST:
				BuyWindow.Self.mBuyItemIcon.spriteName = "boost_button_jet";
				return (int)SysTable.BOOSTER.TYPE.ZETCOASTER;
			
			case SHOPITEM.EXP_BOOST:
				BuyWindow.Self.mBuyItemIcon.spriteName = "boost_button_xp";
				return (int)SysTable.BOOSTER.TYPE.EXPUP;
			
			case SHOPITEM.ITEMTIME_BOOST:
				BuyWindow.Self.mBuyItemIcon.spriteName = "boost_button_shield";
				return (int)SysTable.BOOSTER.TYPE.ITEMTIMEUP;
			
			case SHOPITEM.WALKTAG_BOOST:
				BuyWindow.Self.mBuyItemIcon.spriteName = "boost_button_run";
				return (int)SysTable.BOOSTER.TYPE.WALKTAG;
			
			case SHOPITEM.CANDYPOWER_BOOST:
				BuyWindow.Self.mBuyItemIcon.spriteName = "boost_button_power";
				return (int)SysTable.BOOSTER.TYPE.CANDYPOWERPLUS;
			
			case SHOPITEM.RANDOM_BOOST:
				if (Account.Instance.GetBoosterItemCount(SysTable.BOOSTER.TYPE.RANDOM) > 0)
				{
					BuyWindow.Self.mBuyItemIcon.spriteName = "boost_button_random_50dis";
					BuyWindow.Self.mBuyItemIconBg.spriteName = "boost_button_random";
				}
				else
				{
					BuyWindow.Self.mBuyItemIcon.spriteName = "boost_button_random";
				}
				return (int)SysTable.BOOSTER.TYPE.RANDOM;
		}
		
		return -1;
	}
	
	/// <summary>
	/// A delay of 0 or less plays the sound now; otherwise a coroutine waits for the delay first.
	/// </summary>
	public void PlayAudio(string name, float deley)
	{
		if (deley <= 0)
		{
			CCSound.Play(name);
		}
		else
		{
			StartCoroutine(PlayAudioTrue(name, deley));
		}
	}
	
	IEnumerator PlayAudioTrue(string name, float deley)
	{
		yield return new WaitForSeconds(deley);
		CCSound.Play(name);
	}
	
	/// <summary>
	/// Refreshes the open popup for the same item after a purchase, without the buy sound and
	/// without re-showing the window.
	/// </summary>
	public void UpdateShopItemBuyPopup()
	{
		ShowShopItemBuyPopup(mSelectShopItem, true);
	}
	
	/// <summary>
	/// Fills the buy popup for one item and sets mUseCoin. update is true for a refresh, so the
	/// sound and ShowBuyWindow are skipped. Both windows are reset first, because one item can
	/// follow another in the same window.
	/// </summary>
	void ShowShopItemBuyPopup(SHOPITEM item, bool update = false)
	{		

		if(update == false)
		{
			CCSound.Play("ui_buy");
		}

		mSelectShopItem = item;
		BuyWindow.Self.mBuyItemIconBg.enabled   = false;
		BuyWindow.Self.BuyBtnEnable(true);
		BuyWindow.Self.CancelBtnEnable(true);
		BuyWindow.Self.mBuyItemIconBg.spriteName = "upgrade_button_back";
		BuyWindow.Self.mBuyItemIcon.transform.localPosition = new Vector3(0.5f, 72f, 0f);
		
		int nextLv = 0;

		if (item == SHOPITEM.CANDYPOINT_UPGRADE)
		{
			
			if( !update )
			{
			ShowBuyWindow(item);
			}
			SysTable.AVILITY cur = SysTable.Get<SysTable.AVILITY>(Account.Instance.PointUpLv);

			BuyAbWindow.Self.mOldLevel.text = "" + Account.Instance.PointUpLv;
			nextLv = Account.Instance.PointUpLv + 1;
			BuyAbWindow.Self.mBuyItemIcon.spriteName = "upgrade_icon_candy";
			// Percent values are the table factor times 100 rounded to one decimal; a PointUp of
			// 0.125 shows 12.5.
			BuyAbWindow.Self.mOldDesc.text = string.Format(StringTable.Get(162), System.Math.Round((cur.PointUp * 100.0f), 1));
			
			// Abilities stop at level 30: once the next level would be 31, buying is disabled, the
			// cost is 0 and string 748 replaces the next-level text.
			if (nextLv > 30)
			{
				BuyAbWindow.Self.BuyBtnEnable(false);
				bool enble = true;
				OnekeyFullABButotn.isEnabled = enble;
				if(enble)
				{
					BuyAbWindow.Self.OneKeyFullButton(false);
				}
				BuyAbWindow.Self.mNewDesc.text = StringTable.Get(748);
				BuyAbWindow.Self.mNewLevel.text = string.Empty;

				nextLv = 30;
				mUseCoin = 0;
			}
			else
			{
				BuyAbWindow.Self.BuyBtnEnable(true);
				bool enble = false;
				OnekeyFullABButotn.isEnabled = enble;
				if(enble)
				{
					BuyAbWindow.Self.OneKeyFullButton(true);
				}
				else
				{
					BuyAbWindow.Self.OneKeyFullButton(true);
					
				}
				// The cost of an upgrade is read from the AVILITY row of the next level, not the
				// current one.
				SysTable.AVILITY req = SysTable.Get<SysTable.AVILITY>(nextLv);
				mUseCoin = req.PointUpCost;
				
				BuyAbWindow.Self.mNewDesc.text = string.Format(StringTable.Get(162), System.Math.Round((req.PointUp * 100), 1));
				BuyAbWindow.Self.mNewLevel.text = nextLv.ToString();
			}
			
			BuyAbWindow.Self.mBuyItemName.text = "糖果分数升级";
		}
		else if (item == SHOPITEM.EXP_UPGRADE)
		{	
			if( !update )
			{
			ShowBuyWindow(item);
			}
			SysTable.AVILITY cur = SysTable.Get<SysTable.AVILITY>(Account.Instance.XpUpLv);

			BuyAbWindow.Self.mOldDesc.text = string.Format(StringTable.Get(163), System.Math.Round((cur.XpUp * 100.0f), 1));
			
			BuyAbWindow.Self.mOldLevel.text = "" + Account.Instance.XpUpLv;
			nextLv = Account.Instance.XpUpLv + 1;
			BuyAbWindow.Self.mBuyItemIcon.spriteName = "upgrade_icon_xp";
			
			if (nextLv > 30)
			{
				BuyAbWindow.Self.BuyBtnEnable(false);
				bool enble = true;
				OnekeyFullABButotn.isEnabled = enble;
				if(enble)
				{
					BuyAbWindow.Self.OneKeyFullButton(false);
				}
				nextLv = 30;
				mUseCoin = 0;
				BuyAbWindow.Self.mNewDesc.text = StringTable.Get(748);
				BuyAbWindow.Self.mNewLevel.text = string.Empty;

			}
			else
			{
				BuyAbWindow.Self.BuyBtnEnable(true);
				bool enble = false;
				OnekeyFullABButotn.isEnabled = enble;
				if(enble)
				{
					BuyAbWindow.Self.OneKeyFullButton(true);
				}
				else
				{
					BuyAbWindow.Self.OneKeyFullButton(true);
				}
				SysTable.AVILITY req = SysTable.Get<SysTable.AVILITY>(nextLv);
				mUseCoin = req.XpUpCost;
				
				BuyAbWindow.Self.mNewDesc.text = string.Format(StringTable.Get(163), System.Math.Round((req.XpUp * 100), 1));
				BuyAbWindow.Self.mNewLevel.text = nextLv.ToString();
			}
			
			BuyAbWindow.Self.mBuyItemName.text = "经验值升级";
		}
		else if (item == SHOPITEM.FEVERTIME_UPGRADE)
		{
			if( !update )
			{
			ShowBuyWindow(item);
			}
			SysTable.AVILITY cur = SysTable.Get<SysTable.AVILITY>(Account.Instance.FeverTimeUpLv);			
			BuyAbWindow.Self.mOldDesc.text = string.Format(StringTable.Get(165), cur.FeverTimeUp);
			
			BuyAbWindow.Self.mOldLevel.text = "" + Account.Instance.FeverTimeUpLv;
			nextLv = Account.Instance.FeverTimeUpLv + 1;
			BuyAbWindow.Self.mBuyItemIcon.spriteName = "upgrade_icon_fever";
			
			if (nextLv > 30)
			{
				BuyAbWindow.Self.BuyBtnEnable(false);
				bool enble = true;
				OnekeyFullABButotn.isEnabled = enble;
				if(enble)
				{
					BuyAbWindow.Self.OneKeyFullButton(false);
				}
				nextLv = 30;
				mUseCoin = 0;
				BuyAbWindow.Self.mNewDesc.text = StringTable.Get(748);
				BuyAbWindow.Self.mNewLevel.text = string.Empty;

			}
			else
			{
				BuyAbWindow.Self.BuyBtnEnable(true);
				bool enble = false;
				OnekeyFullABButotn.isEnabled = enble;
				if(enble)
				{
					BuyAbWindow.Self.OneKeyFullButton(true);
				}
				else
				{
					BuyAbWindow.Self.OneKeyFullButton(true);
					
				}
				SysTable.AVILITY req = SysTable.Get<SysTable.AVILITY>(nextLv);
				mUseCoin = req.FeverTimeUpCost;
				BuyAbWindow.Self.mNewDesc.text = string.Format(StringTable.Get(165), req.FeverTimeUp);
				BuyAbWindow.Self.mNewLevel.text = nextLv.ToString();
			}
			
			BuyAbWindow.Self.mBuyItemName.text = "狂欢时间升级";
		}
		else if (item == SHOPITEM.CANDYPOWER_UPGRADE)
		{
			if( !update )
			{
			ShowBuyWindow(item);
			}
			SysTable.AVILITY cur = SysTable.Get<SysTable.AVILITY>(Account.Instance.CandyPowerUpLv);
			
			BuyAbWindow.Self.mOldDesc.text = string.Format(StringTable.Get(164), cur.CandyPowerUp);
			
			BuyAbWindow.Self.mOldLevel.text = "" + Account.Instance.CandyPowerUpLv;
			nextLv = Account.Instance.CandyPowerUpLv + 1;
			BuyAbWindow.Self.mBuyItemIcon.spriteName = "upgrade_icon_power";
			
			if (nextLv > 30)
			{
				BuyAbWindow.Self.BuyBtnEnable(false);
				bool enble = true;
				OnekeyFullABButotn.isEnabled = enble;
				if(enble)
				{
					BuyAbWindow.Self.OneKeyFullButton(false);
				}
				
				nextLv = 30;
				mUseCoin = 0;
				BuyAbWindow.Self.mNewDesc.text = StringTable.Get(748);
				BuyAbWindow.Self.mNewLevel.text = string.Empty;

			}
			else
			{
				BuyAbWindow.Self.BuyBtnEnable(true);
				bool enble = false;
				OnekeyFullABButotn.isEnabled = enble;
				if(enble)
				{
					BuyAbWindow.Self.OneKeyFullButton(true);
				}
				else
				{
					BuyAbWindow.Self.OneKeyFullButton(true);
					
				}
				SysTable.AVILITY req = SysTable.Get<SysTable.AVILITY>(nextLv);
				mUseCoin = req.CandyPowerUpCost;
				
				BuyAbWindow.Self.mNewDesc.text = string.Format(StringTable.Get(164), req.CandyPowerUp);
				BuyAbWindow.Self.mNewLevel.text = nextLv.ToString();
			}
			
			BuyAbWindow.Self.mBuyItemName.text = "体力升级";
		}
		else
		{
			if( !update )
			{
			ShowBuyWindow(item);
			}
			int id = GetBoosterID(item);
			
			SysTable.BOOSTER data = SysTable.Get<SysTable.BOOSTER>(id);
			
			mUseCoin = data.Cost;
			
			int count = Account.Instance.GetBoosterItemCount((SysTable.BOOSTER.TYPE)id);
			// At 99 owned, the buy button is disabled but the popup still opens.
			if (count >= 99)
			{
				BuyWindow.Self.BuyBtnEnable(false);
			}
			
			if (id == (int)SysTable.BOOSTER.TYPE.RANDOM && count > 0)
			{
				// An owned random booster halves the price with integer division; a cost of 301
				// becomes 150.
				mUseCoin /= 2;
				
				BuyWindow.Self.mBuyItemIconBg.enabled   = true;
				BuyWindow.Self.mBuyItemIcon.transform.localPosition = new Vector3(-15.5f, 93.5f, 0f);
				BuyWindow.Self.mBuyItemDesc.text = StringTable.Get(355);
			}
			else
			{
				BuyWindow.Self.mBuyItemDesc.text = StringTable.Get(data.StringTableId);
			}
			
			BuyWindow.Self.mBuyItemName.text = data.Name;

			if (id == (int)SysTable.BOOSTER.TYPE.RANDOM)
			{
				BuyWindow.Self.mCountRoot.SetActive(false);
			}
			else if (count > 0)
			{
				if (!BuyWindow.Self.mCountRoot.activeSelf)
				{
					BuyWindow.Self.mCountRoot.SetActive(true);
				}
				BuyWindow.Self.mCountText.text = count.ToString();
			}
			else
			{
				BuyWindow.Self.mCountRoot.SetActive(false);
			}
		}

		// Both windows get the same price text, whichever window is showing.
		BuyAbWindow.Self.mBuyItemIcon.MakePixelPerfect();
		BuyAbWindow.Self.mBuyItemCost.text = string.Format("{0:N0}", mUseCoin);
		
		if(mUseCoin <= Account.Instance.Coin)
		{
			Debug.Log("booster1 can level up" );
		}

		BuyWindow.Self.mBuyItemIcon.MakePixelPerfect();
		BuyWindow.Self.mBuyItemCost.text = string.Format("{0:N0}", mUseCoin);
		if (BuyWindow.Self.mBuyItemIconBg.enabled)
		{
			BuyWindow.Self.mBuyItemIconBg.MakePixelPerfect();
		}
	}
	
	/// <summary>
	/// Payment callback for the ability popup. It sends the upgrade request with no coin check,
	/// using ability types 0 candy point, 1 XP, 2 candy power and 3 fever; booster items send
	/// nothing here.
	/// </summary>
	public void HideShopItemBuyPopup1()
	{
		isShopItem = true;
		BuyAbilityReq req = null;
		BuyBoosterItemReq req1 = null;
		
		switch (mSelectShopItem)
		{
			case SHOPITEM.CANDYPOINT_UPGRADE:
				req = new BuyAbilityReq();
				req.AbilityType = 0;
				
				NetConn.Request(req, NetReqWindow.Self.OnBuyAbility, false);
				break;
			case SHOPITEM.EXP_UPGRADE:
				req = new BuyAbilityReq();
				req.AbilityType = 1;
				
				NetConn.Request(req, NetReqWindow.Self.OnBuyAbility, false);
				break;
			case SHOPITEM.FEVERTIME_UPGRADE:
				req = new BuyAbilityReq();
				req.AbilityType = 3;
				
				NetConn.Request(req, NetReqWindow.Self.OnBuyAbility, false);
				break;
			case SHOPITEM.CANDYPOWER_UPGRADE:
				req = new BuyAbilityReq();
				req.AbilityType = 2;
				
				NetConn.Request(req, NetReqWindow.Self.OnBuyAbility, false);
				break;
		}
	}
	
	/// <summary>
	/// Starts a payment and runs HideShopItemBuyPopup1 when the payment finishes.
	/// </summary>
	public void HideShopItemBuyPopup()
	{
		SRPayManager.Instance.StartPay(SRPayManager.PayType.PetUp, SRPayManager.UseType.def, HideShopItemBuyPopup1);
	}
	
	public void HideShopItemBuyPopup_Close()
	{
		mSelectShopItem = SHOPITEM.NONE;
		HideBuyWindow();
	}

	/// <summary>
	/// Buys the popup item with coins. All buttons are disabled first so repeated taps cannot send
	/// two requests. If coins fall short, the buttons come back and a message offers the coin shop.
	/// Otherwise one request is sent, with fixed booster sids: shield 5, jet 2, XP 1, item time 4,
	/// candy power 7, walk tag 3.
	/// </summary>
	public void BuyShopItem()
	{

		BuyWindow.Self.BuyBtnEnable(false);
		BuyWindow.Self.CancelBtnEnable(false);
		
		BuyAbWindow.Self.BuyBtnEnable(false);
		bool enble = true;
		
		OnekeyFullABButotn.isEnabled = enble;
		if(enble)
		{
			BuyAbWindow.Self.OneKeyFullButton(false);
		}
		
		if (mUseCoin > Account.Instance.Coin)
		{
			MessageWindow.Self.Show("通知", StringTable.Get(348), Instance.gameObject, "GoCoinShop", -50.0f, "button_font_buy");
			BuyWindow.Self.BuyBtnEnable(true);
			BuyWindow.Self.CancelBtnEnable(true);
			
			BuyAbWindow.Self.BuyBtnEnable(true);
			enble = false;
			OnekeyFullABButotn.isEnabled = enble;
			if(enble)
			{
				BuyAbWindow.Self.OneKeyFullButton(true);
			}
			else
			{
				BuyAbWindow.Self.OneKeyFullButton(true);
				
			}
			return;
		}
		
		BuyAbilityReq req = null;
		BuyBoosterItemReq req1 = null;
		
		switch (mSelectShopItem)
		{
			case SHOPITEM.CANDYPOINT_UPGRADE:
				req = new BuyAbilityReq();
				req.AbilityType = 0;
				
				NetConn.Request(req, NetReqWindow.Self.OnBuyAbility, false);
				break;
			case SHOPITEM.EXP_UPGRADE:
				req = new BuyAbilityReq();
				req.AbilityType = 1;
				
				NetConn.Request(req, NetReqWindow.Self.OnBuyAbility, false);
				break;
			case SHOPITEM.FEVERTIME_UPGRADE:
				req = new BuyAbilityReq();
				req.AbilityType = 3;
				
				NetConn.Request(req, NetReqWindow.Self.OnBuyAbility, false);
				break;
			case SHOPITEM.CANDYPOWER_UPGRADE:
				req = new BuyAbilityReq();
				req.AbilityType = 2;
				
				NetConn.Request(req, NetReqWindow.Self.OnBuyAbility, false);
				break;
			case SHOPITEM.SHIELD_BOOST:
				req1 = new BuyBoosterItemReq();
				req1.Sid = 5;
				
				NetConn.Request(req1, NetReqWindow.Self.OnBuyBoosterItem, false);
				break;
			case SHOPITEM.ZETCOASTER_BOOST:
				req1 = new BuyBoosterItemReq();
				req1.Sid = 2;
				
				NetConn.Request(req1, NetReqWindow.Self.OnBuyBoosterItem, false);
				break;
			case SHOPITEM.EXP_BOOST:
				req1 = new BuyBoosterItemReq();
				req1.Sid = 1;
				
				NetConn.Request(req1, NetReqWindow.Self.OnBuyBoosterItem, false);
				break;
			case SHOPITEM.ITEMTIME_BOOST:
				req1 = new BuyBoosterItemReq();
				req1.Sid = 4;
				
				NetConn.Request(req1, NetReqWindow.Self.OnBuyBoosterItem, false);
				break;
			case SHOPITEM.CANDYPOWER_BOOST:
				req1 = new BuyBoosterItemReq();
				req1.Sid = 7;
				
				NetConn.Request(req1, NetReqWindow.Self.OnBuyBoosterItem, false);
				break;
			case SHOPITEM.WALKTAG_BOOST:
				req1 = new BuyBoosterItemReq();
				req1.Sid = 3;
				
				NetConn.Request(req1, NetReqWindow.Self.OnBuyBoosterItem, false);
				break;
			case SHOPITEM.RANDOM_BOOST:
				// The random booster closes the buy window before its request, unlike the other
				// items.
				HideBuyWindow();
				NetConn.Request(new BuyRandomBoosterItemReq(),
				                NetReqWindow.Self.OnBuyRandomBoosterItem, false);
				break;
		}
	}
	
	void CandyPointUpgradePopup()
	{
		ShowShopItemBuyPopup(SHOPITEM.CANDYPOINT_UPGRADE);
	}
	
	void FeverTimeUpgradePopup()
	{
		ShowShopItemBuyPopup(SHOPITEM.FEVERTIME_UPGRADE);
	}
	
	void ExpUpgradePopup()
	{
		ShowShopItemBuyPopup(SHOPITEM.EXP_UPGRADE);
	}
	
	public void CandyPowerUpgradePopup()
	{
		ShowShopItemBuyPopup(SHOPITEM.CANDYPOWER_UPGRADE);
	}
	
	/// <summary>
	/// The six booster buttons open, in order: XP, jet, walk tag, shield, candy power and random.
	/// </summary>
	void BoostItem1Popup()
	{
		ShowShopItemBuyPopup(SHOPITEM.EXP_BOOST);
	}
	
	void BoostItem2Popup()
	{
		ShowShopItemBuyPopup(SHOPITEM.ZETCOASTER_BOOST);
	}
	
	void BoostItem3Popup()
	{
		ShowShopItemBuyPopup(SHOPITEM.WALKTAG_BOOST);
	}
	
	void BoostItem4Popup()
	{
		ShowShopItemBuyPopup(SHOPITEM.SHIELD_BOOST);
	}
	
	void BoostItem5Popup()
	{
		ShowShopItemBuyPopup(SHOPITEM.CANDYPOWER_BOOST);
	}
	
	void BoostItem6Popup()
	{
		ShowShopItemBuyPopup(SHOPITEM.RANDOM_BOOST);
	}
	
		public  string last;
	
		/// <summary>
		/// Below 3 energy candies, the life label counts down the 10 minutes since
		/// energyCandyCount_date, capped at 9:59. Example: 125 s elapsed leaves 475 s, shown as
		/// "7:55". When the count reaches 0:00, one CheckEnergyCandyReq is sent.
		/// </summary>
		private void UpdateTime()
		{

				if (Account.Instance.MyInfo.NumEnergyCandies >= mLifeSlots.Length)
				{


				}
				else
				{
						System.TimeSpan span = DateTime.Now - Account.Instance.EnergyCandyInfo.energyCandyCount_date;
						int remainTime = (10 * 60) - (int)span.TotalSeconds;
			
						if(remainTime >= 10 * 60 ){
							remainTime = 10 * 60 - 1;
						}
			
						int minutes = Mathf.Max(remainTime / 60, 0);
						int seconds = Mathf.Max(remainTime % 60, 0);
						mLifeCountText.text = string.Format("{0}:{1:00}", minutes, seconds);
						// The check is asked for only once per expiry. mIsCheckEnergyCandy stays set until
						// EnableCheckEnergyCandy clears it 10 seconds after the reply, so a zero
						// timer does not send a request every frame.
						if ((minutes <= 0) && (seconds <= 0) && !mIsCheckEnergyCandy)
					{
						mIsCheckEnergyCandy = true;
						NetConn.Request(new CheckEnergyCandyReq(), OnCheckEnergyCandy);
					}

				}
			
			// resetDayTime starts at 60, so this block runs on the first frame and then about once
			// a minute.
			resetDayTime += Time.deltaTime;
			
			if (resetDayTime > 60.0f)
			{
				resetDayTime = 0;
				
				DateTime cur = DateTime.Now;
				
				DayOfWeek dayOfWeek = cur.DayOfWeek;
				
				// Finds the next Sunday at 22:00. Before 22:00 on a Sunday that is today; from
				// 22:00 on it is a week later. On other days 7 minus the weekday number is added,
				// so Wednesday (3) adds 4 days.
				DateTime nextSunday;
				if (dayOfWeek == DayOfWeek.Sunday)
				{
					nextSunday = cur;
					if (cur.Hour >= 22)
					{
						nextSunday = nextSunday.AddDays(7);
					}
				}
				else
				{
					nextSunday = cur.AddDays(7 - (int)cur.DayOfWeek);
				}
				
				
				nextSunday = new DateTime(nextSunday.Year, nextSunday.Month, nextSunday.Day, 22, 0, 0);
				
				TimeSpan untilSunday = nextSunday - cur;
			}
		}
	
	/// <summary>
	/// Toggles the preview that puts character_Lupin on the play menu (IsCharacter 1, used by
	/// StartGame). It refuses when the tag character is id 20 and more than one character is owned.
	/// Turning the preview on sets provenance to 4 and shows its marker; a second call clears it.
	/// </summary>
	void WalkTagCharacter()
	{
		if (NetModuleLocal.db.CharacterInven.Count != 1 &&
			Account.Instance.SelectWalkTagCharacter != null &&
			Account.Instance.SelectWalkTagCharacter.Data.ID == 20)
		{
			SysDlg_OK.Push("该角色已设置为替身",
			               string.Empty, "确定", null, 0, SysDlg.TimeoutAction.Yes);
			return ;
		}
		IsPartner = true;
		IsCharacter = 1;
		if (mBinRoll1.activeSelf)
		{
			IsCharacter = 0;
			mGodLight1.SetActive(false);
			mRedhatpic1.SetActive(false);
			mBinRoll1.SetActive(false);
			UpdateCharacter(Account.Instance.SelectCharacter.Data.ModelName, Account.Instance.SelectPartner.Data.ModelName);
		}
		else
		{
			provenance = 4;
			mGodLight1.SetActive(false);
			mRedhatpic1.SetActive(false);
			mBinRoll1.SetActive(true);
			UpdateCharacter("character_Lupin", Account.Instance.SelectPartner.Data.ModelName);
		}
	}
	
	/// <summary>
	/// Same toggle for character_redhood with IsCharacter 2; it refuses when the tag character is
	/// id 14.
	/// </summary>
	void MainCharacter()
	{
		if (NetModuleLocal.db.CharacterInven.Count != 1 &&
			Account.Instance.SelectWalkTagCharacter != null &&
			Account.Instance.SelectWalkTagCharacter.Data.ID == 14)
		{
			SysDlg_OK.Push("该角色已设置为替身",
			               string.Empty, "确定", null, 0, SysDlg.TimeoutAction.Yes);
			return ;
		}
		IsPartner = true;
		IsCharacter = 2;
		if (mRedhatpic1.activeSelf)
		{
			IsCharacter = 0;
			mGodLight1.SetActive(false);
			mRedhatpic1.SetActive(false);
			mBinRoll1.SetActive(false);
			UpdateCharacter(Account.Instance.SelectCharacter.Data.ModelName, Account.Instance.SelectPartner.Data.ModelName);
		}
		else
		{
			provenance = 4;
			mGodLight1.SetActive(false);
			mRedhatpic1.SetActive(true);
			mBinRoll1.SetActive(false);
			UpdateCharacter("character_redhood", Account.Instance.SelectPartner.Data.ModelName);
		}
	}
	/// <summary>
	/// Toggles the partner preview by setting IsPartner false. The preview model is passed in the
	/// character slot, so it replaces the main character's model on the play menu.
	/// </summary>
	void MainPartner()
	{

		IsCharacter = 0;
		IsPartner = false;
		if (mGodLight1.activeSelf)
		{
			IsPartner = true;
			mGodLight1.SetActive(false);
			mRedhatpic1.SetActive(false);
			mBinRoll1.SetActive(false);
			UpdateCharacter(Account.Instance.SelectCharacter.Data.ModelName, Account.Instance.SelectPartner.Data.ModelName);
		}
		else
		{
			provenance = 4;
			mGodLight1.SetActive(true);
			mRedhatpic1.SetActive(false);
			mBinRoll1.SetActive(false);
			UpdateCharacter("character_piano", Account.Instance.SelectPartner.Data.ModelName);
		}
	}
	
	/// <summary>
	/// Rebuilds every lobby model. The ready menu always shows the selected character and partner.
	/// The play menu shows CharacterName, the tag character (or a placeholder name) and
	/// PartnerName. Characters with id 20, and the Lupin preview, get the "Basic" skin.
	/// </summary>
	public void UpdateCharacter(string CharacterName, string PartnerName)
	{
		// Destroy is deferred to the end of the frame, so GetChild(i) still sees every child while
		// this loop runs.
		for (int i = 0; i < mReadyModelRoot.transform.childCount; i++)
		{
			Destroy(mReadyModelRoot.transform.GetChild(i).gameObject);
		}
		
		for (int i = 0; i < mPlayModelRoot.transform.childCount; i++)
		{
			Destroy(mPlayModelRoot.transform.GetChild(i).gameObject);
		}

		DateTime now = DateTime.Now;
		
		//애니 생성
		GameObject createObj = Helper.CreateCharacterModel(Account.Instance.SelectCharacter.Data.ModelName);
		createObj.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
		
		tk2dSpineAnimation spineAnim = createObj.GetComponent<tk2dSpineAnimation>();
		spineAnim.animationName = "RUN";
		
		if (createObj != null)
		{
			Vector3 ps = createObj.transform.localScale;
			createObj.transform.parent = mReadyModelRoot.transform;
			createObj.transform.localPosition = new Vector3(284, -83, -1f);
			createObj.transform.localScale = ps;
			createObj.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
			
			tk2dSpineAnimation sa = createObj.GetComponent<tk2dSpineAnimation>();
			
			if (sa.HasAnimation("RUN"))
			{
				sa.animationName = "RUN";
			}
			else
			{
				sa.animationName = "RUN";
			}
			
			sa.loop = true;
			sa.animationSpeed = 1f;
			sa.SetBindAnimatedPose(true);

			if (Account.Instance.SelectCharacter.Data.ID == 20 || CharacterName.Equals("character_Lupin"))
			{
				createObj.GetComponent<tk2dSpineSkeleton>().SetSkin("Basic");
			}
			
			// From here on, the play-menu models are built only when the ready-menu character
			// model was created.
			createObj = Helper.CreateCharacterModel(CharacterName);
			ps = createObj.transform.localScale;
			createObj.transform.parent = mPlayModelRoot.transform;
			createObj.transform.localPosition = new Vector3(-21,-179, -22f);
			createObj.transform.localScale = ps;
			createObj.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
			
			sa = createObj.GetComponent<tk2dSpineAnimation>();
			sa.animationName = "RUN";
			sa.loop = true;
			sa.SetBindAnimatedPose(true);
			
			if (Account.Instance.SelectCharacter.Data.ID == 20 || CharacterName.Equals("character_Lupin"))
			{
				createObj.GetComponent<tk2dSpineSkeleton>().SetSkin("Basic");
			}
			
			if (Account.Instance.SelectWalkTagCharacter != null)
			{
				createObj = Helper.CreateCharacterModel(Account.Instance.SelectWalkTagCharacter.Data.ModelName);
				
				if (Account.Instance.SelectWalkTagCharacter.Data.ID == 20)
				{
					createObj.GetComponent<tk2dSpineSkeleton>().SetSkin("Basic");
				}
				createObj.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
			}
			else
			{
				createObj = Helper.CreateCharacterModel("_____");
			}
			
			ps = createObj.transform.localScale;
			createObj.transform.parent = mPlayModelRoot.transform;
			createObj.transform.localPosition = new Vector3(-247,-179, -22f);
			createObj.transform.localScale = ps;
			
			sa = createObj.GetComponent<tk2dSpineAnimation>();
			sa.animationName = "RUN";
			sa.loop = true;
			sa.SetBindAnimatedPose(true);
		}
		
		createObj = Helper.CreateCandymonModel(Account.Instance.SelectPartner.Data.ModelName);
		
		if (createObj != null)
		{
			Vector3 ps = createObj.transform.localScale;
			createObj.transform.parent = mReadyModelRoot.transform;
			createObj.transform.localPosition = new Vector3(120, -83, -1f);
			createObj.transform.localScale = ps;
			createObj.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
			
			tk2dSpineAnimation sa = createObj.GetComponent<tk2dSpineAnimation>();
			sa.animationName = "RUN";
			sa.loop = true;
			sa.animationSpeed = 1f;
			sa.SetBindAnimatedPose(true);
			
			createObj = Helper.CreateCandymonModel(PartnerName);
			ps = createObj.transform.localScale;
			createObj.transform.parent = mPlayModelRoot.transform;
			createObj.transform.localPosition = new Vector3(-144,-179, -22f);
			createObj.transform.localScale = ps;
			createObj.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
			
			sa = createObj.GetComponent<tk2dSpineAnimation>();
			sa.animationName = "RUN";
			sa.loop = true;
			sa.SetBindAnimatedPose(true);
		}
		
		// r is 1, so the backgrounds always load upgrade_character_bg1 and tm_1.
		int r = UnityEngine.Random.Range(1, 1);
		mBgMaterial.mainTexture = Resources.Load("UI/upgrade_character_bg" + r) as Texture;
		mTileMaterial.mainTexture = Resources.Load("UI/tm_" + r) as Texture;
	}
	
	/// <summary>
	/// Leaves the shop: refreshes the shop badge, sends any changed selection, rebuilds the models
	/// and returns to the menu recorded in mPrevMenu.
	/// </summary>
	public void HideSelectMenu()
	{
		levelupflag();
		SendSelected();
		UpdateCharacter(Account.Instance.SelectCharacter.Data.ModelName, Account.Instance.SelectPartner.Data.ModelName);
		mNextMenu = mPrevMenu;
	}
	
	/// <summary>
	/// Set once so that repeated quit taps start only one fade.
	/// </summary>
	bool quitRequested = false;
	
	/// <summary>
	/// Fades the music to 0 over 0.5 s and the screen out, then quits the application.
	/// </summary>
	void Quit()
	{	
		if (quitRequested)
		{
			return;
		}
		
		quitRequested = true;
		
		CCSoundSource bgmSource = CCSound.GetBGMSource();
		if (bgmSource != null)
		{
			bgmSource.SetSmoothVolume(0f, 0.5f, 0f);
		}
		
		CCSceneFade.FadeOut(0.1f, 0f, () => {
			Application.Quit();
		});
	}
	
	void HideQuitWindow()
	{
		mQuitWindow.SetActive(false);
		SingletonMonoBehaviour<CCSound>.Instance.Paused = false;
	}
	
	/// <summary>
	/// mPrevMenu is recorded only when coming from another menu, so HideSelectMenu returns to READY
	/// or PLAY and never to SELECT. The shop opens on the energy-candy tab.
	/// </summary>
	void ShowSelectMenu()
	{
		if (mMenu != MENU.SELECT)
		{
			mPrevMenu = mMenu;
		}

		mNextMenu = MENU.SELECT;
		
		ShopEnegyCandy();
		WalkTagSlot.ResetSlots();
	}

	/// <summary>
	/// All tabs are pushed to z 100000 and the chosen one comes back to z 0; a negative index
	/// leaves every tab hidden. The close button is moved away for the WALKTAG and CANDYMONBUY
	/// tabs.
	/// </summary>
	void ShowTab(int index)
	{
		Vector3 v = new Vector3(0f, 0f, 100000f);
		for (int i = 0; i < mSelectTab.Length; ++i)
		{
			mSelectTab[i].transform.localPosition = v;
		}
		
		if (index >= 0)
		{
			v.z = 0;
			mSelectTab[index].transform.localPosition = v;
		}
		
		if (index == (int)SELECTMENU.WALKTAG || index == (int)SELECTMENU.CANDYMONBUY)
		{
			mSelectListCloseButton.transform.localPosition = new Vector3(349f, -100000f, 0f);
		}
		else
		{
			mSelectListCloseButton.transform.localPosition = new Vector3(349f, 167f, 0f);
		}
	}

	public void ShowWalkTagList()
	{
		ShowListUI((int)SELECTMENU.WALKTAG);
		SetWalkTagList();
		WalkTagSlot.ResetSlots();
	}
	
	/// <summary>
	/// Each shop tab writes its own ShopShowFlag value (2 to 6) and clears CharcterFlag or
	/// PartnerFlag when the matching hide value is 1.
	/// </summary>
	public void ShopCharacter()
	{	
		GameSystem.ShopShowFlag = 2;
		
		if(GameSystem.partnerhide == 1)
		{
			GameSystem.PartnerFlag = false;
		}
		ShowListUI((int)SELECTMENU.CHARACTER);
	}
	
	void ShopCandyMonTemp()
	{
		ShopCandyMon();
	}
	
	void ShopCandyMon()
	{
		GameSystem.ShopShowFlag = 3;
		
		if(GameSystem.charcterhide == 1)
		{
			GameSystem.CharcterFlag = false;
		}
		
		ShowListUI((int)SELECTMENU.PARTNER);
		SubTutorialWindow.Self.Show((int)SubTutorialWindow.Type.Candy);
		mPartnerCountLabel.text = "(" + Account.Instance.MyPartners().Count + "/" + SysTable.Datas<SysTable.PARTNER>().Count + ")";
	}
	
	void ShopCoin()
	{	
		
		if(GameSystem.charcterhide == 1)
		{
			GameSystem.CharcterFlag = false;
		}
		if(GameSystem.partnerhide == 1)
		{
			GameSystem.PartnerFlag = false;
		}		
		
		GameSystem.ShopShowFlag = 4;
		
		
		ShowListUI((int)SELECTMENU.COIN);
	}
	
	void ShopEnegyCandy()
	{
		if(GameSystem.charcterhide == 1)
		{
			GameSystem.CharcterFlag = false;
		}
		GameSystem.Giftmark = false;
		if(GameSystem.partnerhide == 1)
		{
			GameSystem.PartnerFlag = false;
		}
		
		GameSystem.ShopShowFlag = 5;
		
		ShowListUI((int)SELECTMENU.ENEGYCANDY);
	}
	
	void ShopGem()
	{	
		
		if(GameSystem.charcterhide == 1)
		{
			GameSystem.CharcterFlag = false;
		}
		if(GameSystem.partnerhide == 1)
		{
			GameSystem.PartnerFlag = false;
		}
		
		GameSystem.ShopShowFlag = 6;
		
		ShowListUI((int)SELECTMENU.GEM);
	}
	
	public void ShopCandymonBuy()
	{
		EnableCandyMonBuyBtns();

		ShowListUI((int)SELECTMENU.CANDYMONBUY);
	}
	
	void ShopCandymonBook()
	{
		CandymonBookSlot.SetDatas();
		ShowListUI((int)SELECTMENU.CANDYMONBOOK);
	}
	
	/// <summary>
	/// mFromMainMenu decides where HideSendGem goes afterwards: back out of the shop if the tab was
	/// opened from the main menu, otherwise back to the gem tab.
	/// </summary>
	public void ShopSendGem()
	{
		if (mMenu != MENU.SELECT)
		{
			mFromMainMenu = true;
			ShowSelectMenu();
		}
		else
		{
			mFromMainMenu = false;
		}
		
		ShowListUI((int)SELECTMENU.SENDGEM);
	}
	
	public void HideSendGem()
	{
		GemSendWindow.Self.SeletSuid = 0;
		
		if (mFromMainMenu)
		{
			HideSelectMenu();
		}
		else
		{
			GoGemShop();
		}
	}
	
	public void ShowWalkTagListFromMainMenu()
	{
		mFromMainMenu = true;
		ShowSelectMenu();
		ShowListUI((int)SELECTMENU.WALKTAG);
	}
	
	/// <summary>
	/// Closes the tag list the same way: out of the shop when it was opened from the main menu,
	/// otherwise back to the character tab; the flag is then cleared.
	/// </summary>
	void CloseWalktagWindow()
	{
		if (mFromMainMenu)
		{
			HideSelectMenu();
		}
		else
		{
			ShopCharacter();
		}
		
		mFromMainMenu = false;
	}

	public void FortuneCandy()
	{
		FortuneAskWindow.Self.Show();
	}

	/// <summary>
	/// True when every book partner of the class is at level 10 or more; a class with no partners
	/// also returns true.
	/// </summary>
	bool CheckFullLevel(string _class)
	{
		bool _result = true;
		
		for (int i = 0; i < CandymonBookSlot.mDatas.Count; ++i)
		{
			SysTable.PARTNER info = CandymonBookSlot.mDatas[i];
			
			if (info.PartnerClass == _class && Account.Instance.GetPartnerLv(info.ID) < 10)
			{
				_result = false;
				break;
			}
		}
		
		return _result;
	}
	
	public void EnableCandyMonBuyBtns()
	{
		for (int i = 0; i < 3; i++)
		{
			mCandyMonBuyBtns[i].isEnabled = true;
		}
	}
	
	public void DisableCandyMonBuyBtns()
	{
		for (int i = 0; i < 3; i++)
		{
			mCandyMonBuyBtns[i].isEnabled = false;
		}
	}
	
	/// <summary>
	/// Re-enables the buy buttons 0.1 s after a draw request is sent.
	/// </summary>
	IEnumerator DeleyEnableCandyMonBuyBtns()
	{
		yield return new WaitForSeconds(0.1f);
		EnableCandyMonBuyBtns();
	}

	/// <summary>
	/// Reports a draw class as complete when every prize partner of that class is owned at level 10
	/// or more. The count stops at the first owned prize below level 10. For example, 3 prizes all
	/// owned at level 10 give 3 == 3, so a message is shown and true is returned. A class with no
	/// prizes also returns true.
	/// </summary>
	bool randFull(int type)
	{		
		int _have = 0;
		List<int> _ballsSid = new List<int>();
		Dictionary<int, SysTable.CANDYBALL> _ball = SysTable.Datas<SysTable.CANDYBALL>();
		
		foreach(KeyValuePair<int, SysTable.CANDYBALL> pair in _ball)
		{
			SysTable.CANDYBALL data = pair.Value;
			
			if (data.Cball_class == type)
			{
				_ballsSid.Add(data.Cball_Prize);
			}
		}

		foreach( NetLocalDB.CandymonInfo partner in NetModuleLocal.db.CandymonInven ){
			if (_ballsSid.Contains(partner.Sid))
			{
				if (partner.Level < 10)
				{
					break;
				}
				
				_have++;
			}
		}

		if (_have == _ballsSid.Count)
		{
			SysDlg_OK.Push("该类宠物您已经收集全",
			               string.Empty, "确定", null, 0, SysDlg.TimeoutAction.Yes);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Coin draw of class 1 for 3000 coins. It stops if the class is complete, coins are short, or
	/// classes c and b are both fully levelled. The market code depends on the platform: iPhone
	/// gets one code and every other platform the other.
	/// </summary>
	public void CandyMonBuy1()
	{
			
		int useCoin = 3000;
		
		if (randFull(1))
		{
			return ;
		}
		
		if (useCoin > Account.Instance.Coin)
		{
			MessageWindow.Self.Show("通知", StringTable.Get(348), Instance.gameObject, "GoCoinShop", -30.0f, "button_font_buy");
			EnableCandyMonBuyBtns();
			
			return;
		}
		
		if (CheckFullLevel("c") && CheckFullLevel("b"))
		{
			OkWindow.Self.Show(StringTable.Get(813), -80.0f);
			EnableCandyMonBuyBtns();
			
			return;
		}
		
		StartCoroutine(DeleyEnableCandyMonBuyBtns());
		
		DrawCandymonReq req = new DrawCandymonReq();
		req.CballClass = 1;
		
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			req.market = eMarketCode.KK_Store;
		}
		else
		{
			req.market = eMarketCode.Google_Play;
		}
		
		NetReqWindow.Request(req, NetReqWindow.Self.OnDrawCandymon, true);
	}
	
	/// <summary>
	/// Gem draw of class 2, needing 50 Cash; it stops when classes b and a are both fully levelled.
	/// </summary>
	void CandyMonBuy2()
	{
		if (randFull(2))
		{
			return ;
		}
		
		if (50 > Account.Instance.Cash)
		{
			MessageWindow.Self.Show("通知", StringTable.Get(349), Instance.gameObject, "GoGemShop", -30.0f, "button_font_buy");
			EnableCandyMonBuyBtns();
			
			return;
		}
		
		if (CheckFullLevel("b") && CheckFullLevel("a"))
		{
			OkWindow.Self.Show(StringTable.Get(814), -80.0f);
			EnableCandyMonBuyBtns();
			
			return;
		}
		
		StartCoroutine(DeleyEnableCandyMonBuyBtns());
		
		DrawCandymonReq req = new DrawCandymonReq();
		req.CballClass = 2;
		
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			req.market = eMarketCode.KK_Store;
		}
		else
		{
			req.market = eMarketCode.Google_Play;
		}
		
		NetReqWindow.Request(req, NetReqWindow.Self.OnDrawCandymon, true);
	}
	
	/// <summary>
	/// Class 3 and class 4 draws go through a payment first; RareLottery1 and RareLottery2 run
	/// after it and check classes a and s, or s and r.
	/// </summary>
	void CandyMonBuy3()
	{
		if (randFull(3))
		{
			return ;
		}
		
		SRPayManager.Instance.StartPay(SRPayManager.PayType.RareLottery, SRPayManager.UseType.def, RareLottery1);
	}
	
	void RareLottery1()
	{
		if (CheckFullLevel("a") && CheckFullLevel("s"))
		{
			OkWindow.Self.Show(StringTable.Get(815), -80.0f);
			EnableCandyMonBuyBtns();
			
			return;
		}
		
		StartCoroutine(DeleyEnableCandyMonBuyBtns());
		
		DrawCandymonReq req = new DrawCandymonReq();
		req.CballClass = 3;
		
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			req.market = eMarketCode.KK_Store;
		}
		else
		{
			req.market = eMarketCode.Google_Play;
		}
		
		NetReqWindow.Request(req, NetReqWindow.Self.OnDrawCandymon, true);
	}
	
	public void CandyMonBuy4()
	{
		if (randFull(4))
		{
			return ;
		}
		
		SRPayManager.Instance.StartPay(SRPayManager.PayType.SuperLottery, SRPayManager.UseType.def, RareLottery2);
	}
	
	void RareLottery2()
	{
		if (CheckFullLevel("s") && CheckFullLevel("r"))
		{
			OkWindow.Self.Show(StringTable.Get(1161), -80.0f);
			EnableCandyMonBuyBtns();
			
			return;
		}
		
		StartCoroutine(DeleyEnableCandyMonBuyBtns());
		
		DrawCandymonReq req = new DrawCandymonReq();
		req.CballClass = 4;
		
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			req.market = eMarketCode.KK_Store;
		}
		else
		{
			req.market = eMarketCode.Google_Play;
		}
		
		NetReqWindow.Request(req, NetReqWindow.Self.OnDrawCandymon, true);
	}
	
	void ShowGiftPartnerWindow()
	{
		SRPartnerGiftWindow.Self.Show();
	}
	
	void ShowOptionWindow()
	{
		OptionWindow.Self.Show();
	}
	 
	/// <summary>
	/// Shows the mail badge with the count, and hides it for 0.
	/// </summary>
	public void SetMailAlertCount(int _count)
	{
		if (_count != 0)
		{
			mMailAlert.SetActive(true);
			mMailAlertLabel.text = "" + _count;
		}
		else
		{
			mMailAlert.SetActive(false);
		}
	}
	
	void ShowMail()
	{
		SRMailManager.Self.Show();
	}

	void GoShop()
	{
		ATMSdk.Instance.onEvent("click_08");
		ShowSelectMenu();
	}
	
	void GoGemShop()
	{
		ATMSdk.Instance.onEvent("click_12");
		ShowSelectMenu();
		ShopGem();
	}
	
	void GoPartnerShop()
	{
		ShowSelectMenu();
		ShopCandymonBuy();
	}
	
	/// <summary>
	/// Also closes the buy window, so the coin tab is visible when the not-enough-coins message
	/// sends the player here.
	/// </summary>
	void GoCoinShop()
	{
		ShowSelectMenu();
		ShopCoin();
		ATMSdk.Instance.onEvent("click_11");
		HideBuyWindow();
	}
	
	void GoECShop()
	{
		ShowSelectMenu();
		ShopEnegyCandy();
		GameSystem.Giftmark = false;
	}
	
	void GoECShop1()
	{
		ATMSdk.Instance.onEvent("click_13");
		Invoke("cdlifeshop", 0.1f);
	}
	void cdlifeshop()
	{
		CandylifeshopWindow.Self.Show();
	}
	
	
	
	/// <summary>
	/// Opens the character tab, marks the popup source as 7, and schedules the short NoticeEnd1
	/// branch.
	/// </summary>
	public void GoCharacterShop()
	{
		ShowSelectMenu();
		ShopCharacter();
		
		provenance = 7;
		mainTaskGiftBox = 1;
		Invoke("NoticeEnd1", 0.1f);

		CCSound.Play("ui_click");
	}
	
	public void GoWalktagShop()
	{
		ShowSelectMenu();
		ShowWalkTagList();
	}
	
	/// <summary>
	/// Opens the candymon tab, marks the popup source as 8, and schedules the same popup branch.
	/// </summary>
	public void GoCandymonShop()
	{
		ShowSelectMenu();
		ShopCandyMon();
		
		provenance = 8;
		mainTaskGiftBox = 1;
		Invoke("NoticeEnd1", 0.1f);

		CCSound.Play("ui_click");
	}
	
	public void ShowAddFriendWindow()
	{
		SRAddSweetFriendWindow.Self.Show();
	}
	
	public void GoAddGameFriend()
	{
		Instance.ShowAddFriendWindow();
		AddFriendWindow.Self.ShowTab("Tab1");
	}
	
	void ShowSendGemFriend()
	{
		GemSendWindow.Self.Show();
	}
	
	void SendGemFriend()
	{
		if (mSelectFrindInfo != null)
		{
			GemSendAskWindow.Self.Show(mSelectFrindInfo);
		}
	}
	
	void SendFPoint()
	{
		if (mSelectFrindInfo != null)
		{
			FortunePointSendWindow.Self.Show(mSelectFrindInfo);
		}
	}

	/// <summary>
	/// Shows a friend's detail panel in place of the player's own by moving the other two panels to
	/// y -10000. A character or partner id missing from the table gets the placeholder model name.
	/// Hero id 20 gets the "Basic" skin.
	/// </summary>
	public void SetFriendDetail(LBSlot info)
	{
		mSelectFrindInfo = info;
		
		mMyChar.transform.localPosition = new Vector3(0f, -10000f, 0f);
		mFriendChar.transform.localPosition = new Vector3(0f, 0f, 0f);
		mGameFriendChar.transform.localPosition = new Vector3(0f, -10000f, 0f);
		
		mFriendCharLv.text = info.lv.ToString();
		Helper.SetUILabelText(ref mFriendCharName, info.name, 190);
		mFriendCharScore.text = string.Format("{0:N0}", info.highscore);
		
		mFriendCharPhoto.TextureName = "";
		
		for (int i = 0; i < mFriendCharModelRoot.transform.childCount; i++)
		{
			Destroy(mFriendCharModelRoot.transform.GetChild(i).gameObject);
		}
		
		SysTable.CHARACTER characterData = SysTable.Get<SysTable.CHARACTER>(info.heroid);
		SysTable.PARTNER partnerData = SysTable.Get<SysTable.PARTNER>(info.candymonid);
		
		string modelName = "____________________";
		if (characterData != null)
		{
			modelName = characterData.ModelName;
		}
		GameObject createObj = Helper.CreateCharacterModel(modelName);
		Vector3 ps = createObj.transform.localScale;
		createObj.transform.parent = mFriendCharModelRoot.transform;
		createObj.transform.localScale = ps;
		createObj.transform.localPosition = new Vector3(287,-20, -1f);
		
		if (modelName != "____________________" && info.heroid == 20)
		{
			createObj.GetComponent<tk2dSpineSkeleton>().SetSkin("Basic");
		}
		
		if (partnerData != null)
		{
			modelName = partnerData.ModelName;
		}
		else
		{
			modelName = "____________________";
		}
		GameObject createObj1 = Helper.CreateCandymonModel(modelName);
		ps = createObj1.transform.localScale;
		createObj1.transform.parent = mFriendCharModelRoot.transform;
		createObj1.transform.localScale = ps;
		createObj1.transform.localPosition = new Vector3(160, -20, -1f);
	}
	
	/// <summary>
	/// Puts the player's own panel back and clears the friend selection that SendGemFriend and
	/// SendFPoint check.
	/// </summary>
	public void HideFriendDetail()
	{
		mSelectFrindInfo = null;
		mMyChar.transform.localPosition = new Vector3(0f, 0f, 0f);
		mFriendChar.transform.localPosition = new Vector3(0f, -10000f, 0f);
		mGameFriendChar.transform.localPosition = new Vector3(0f, -10000f, 0f);
	}
	
	/// <summary>
	/// Same as SetFriendDetail for the game-friend panel; the selection is kept for DelGameFriend.
	/// </summary>
	public void SetGameFriendDetail(LBSlot info)
	{
		mSelectGameFrindInfo = info;

		mMyChar.transform.localPosition = new Vector3(0f, -10000f, 0f);
		mFriendChar.transform.localPosition = new Vector3(0f, -10000f, 0f);
		mGameFriendChar.transform.localPosition = new Vector3(0f, 0f, 0f);
		
		mGameFriendCharLv.text = info.lv.ToString();
		Helper.SetUILabelText(ref mGameFriendCharName, info.name, 190);
		mGameFriendCharScore.text = string.Format("{0:N0}", info.highscore);
		
		mGameFriendCharPhoto.TextureName = "";
		
		for (int i = 0; i < mGameFriendCharModelRoot.transform.childCount; i++)
		{
			Destroy(mGameFriendCharModelRoot.transform.GetChild(i).gameObject);
		}
		
		SysTable.CHARACTER characterData = SysTable.Get<SysTable.CHARACTER>(info.heroid);
		SysTable.PARTNER partnerData = SysTable.Get<SysTable.PARTNER>(info.candymonid);
		
		string modelName = "____________________";
		if (characterData != null)
		{
			modelName = characterData.ModelName;
		}
		GameObject createObj = Helper.CreateCharacterModel(modelName);
		Vector3 ps = createObj.transform.localScale;
		createObj.transform.parent = mGameFriendCharModelRoot.transform;
		createObj.transform.localScale = ps;
		createObj.transform.localPosition = new Vector3(287,-20, -1f);
		
		if (modelName != "____________________" && info.heroid == 20)
		{
			createObj.GetComponent<tk2dSpineSkeleton>().SetSkin("Basic");
		}
		
		if (partnerData != null)
		{
			modelName = partnerData.ModelName;
		}
		else
		{
			modelName = "____________________";
		}
		GameObject createObj1 = Helper.CreateCandymonModel(modelName);
		ps = createObj1.transform.localScale;
		createObj1.transform.parent = mGameFriendCharModelRoot.transform;
		createObj1.transform.localScale = ps;
		createObj1.transform.localPosition = new Vector3(160, -20, -1f);
	}
	
	public void DelGameFriend()
	{
		DelGameFriendSendWindow.Self.Show(mSelectGameFrindInfo);
	}
	
	public void HideGameFriendDetail()
	{
		mSelectGameFrindInfo = null;
		mMyChar.transform.localPosition = new Vector3(0f, 0f, 0f);
		mFriendChar.transform.localPosition = new Vector3(0f, -10000f, 0f);
		mGameFriendChar.transform.localPosition = new Vector3(0f, -10000f, 0f);
	}
	
	public void UpdateFriendList()
	{
		FriendSlot.ResetAll();
	}
	
	public void UpdateWorldList()
	{
		GameFriendSlot.UpdateList();
		GameFriendSlot.ResetAll();
	}
	
	public void GoGate()
	{
		Application.LoadLevel("Gate");
	}
	
	void ShowEvent()
	{	
	}
	
	void hiddenTaskAlerts()
	{
		mMainTaskAlertIcon.SetActive(false);
	}

	public GameObject mMenuRoot;
	GameObject mReadyMenuRoot;
	GameObject mPlayMenuRoot;
	GameObject mRedhatpic;
	GameObject mRedhatpic1;
	GameObject mBinRoll;
	GameObject mBinRoll1;
	GameObject mGodLight;
	GameObject mGodLight1;
	GameObject mCharacterSelectMenuRoot;
	GameObject mQuitWindow;
	GameObject mCharacterList;
	GameObject mTopMenuRoot;
	GameObject mNewFriendRoot;
	UILabel mNewFriendCount;
	GameObject mMyChar;
	GameObject mFriendChar;
	UILabel mFriendCharLv;
	UILabel mFriendCharName;
	UILabel mFriendCharScore;
	UIProfileImage mFriendCharPhoto;
	GameObject mFriendCharModelRoot;
	UIButton mFriendCharSendFPointBtn;
	UISprite mFriendCharSendFPointBtnIcon;
	UISprite mFriendCharSendFPointBtnBg;
	public UIButton mEventDungeonBtn;
	GameObject mGameFriendChar;
	UILabel mGameFriendCharLv;
	UILabel mGameFriendCharName;
	UILabel mGameFriendCharScore;
	UIProfileImage mGameFriendCharPhoto;
	GameObject mGameFriendCharModelRoot;
	LBSlot mSelectFrindInfo;
	LBSlot mSelectGameFrindInfo;
	GameObject mMailCountRoot;
	UILabel mMailCount;
	GameObject mFortunePointCountRoot;
	UILabel mFortunePointCount;
	UISlider mFortunePointSlider;
	UISprite mCandySortIcon;
	UILabel mLevel;
	UILabel mCash;
	public UILabel mCoin;
	UISlider mLevelBar;
	UILabel mLevelBarText;
	UITweener[] mLevelBonusTweeners;
	GameObject mLifeBack;
	UISprite[] mLifeSlots;
	UILabel mLifeCountText;
	UILabel mTimeText;
	GameObject mRandomBoostTextRoot;
	GameObject[] mBoostItemCounts;
	UILabel[] mBoostItemCountTexts;
	UISprite mWalktagBtn;
	GameObject mListRoot;
	GameObject[] mSelectTab;
	GameObject[] mSelectListRoots;
	GameObject mSelectListCloseButton;
	UIGrid[] mSelectLists;
	UITable mCandymonBookList;
	List<CoinSlot> mCoinSlots;
	List<EnegyCandySlot> mEnegyCandySlots;
	List<GemSlot> mGemSlots;
	GameObject mWalktagEmptyMark;
	UIButton[] mCandyMonBuyBtns;
	UIButton OnekeyFullABButotn;
	bool jumpLevel;
	GameObject mReadyModelRoot;
	GameObject mPlayModelRoot;
	GameObject lotteryAlert;
	UILabel lotteryLable;
	GameObject mBuyOkWindowRoot;
	public UIButton mStartButton;
	UILabel mCandyPointLv;
	UILabel mXPLv;
	UILabel mCandyPowerLv;
	UILabel mFeverLv;
	/// <summary>
	/// Source of the next popup, set by each entry point: 1 time-limited gift, 2 random popup, 3
	/// main task, 4 preview, 5 opening notice, 6 lottery, 7 character shop, 8 candymon shop.
	/// </summary>
	public int provenance;
	UIGrid mGameFriendRankingRoot;
	Material mBgMaterial;
	Material mTileMaterial;
	bool mShowFPointText;
	UITweener[] mFPointTweeners;
	UILabel mFPointText;
	/// <summary>
	/// Set when CheckEnergyCandyReq is sent and cleared 10 s after its reply.
	/// </summary>
	bool mIsCheckEnergyCandy;
	UILabel mPartnerCountLabel;
	GameObject mMainTaskAlertIcon;
	UILabel mMainTaskAlertLabel;
	GameObject mMailAlert;
	UILabel mMailAlertLabel;
	GameObject mGiftPetCount;
	UILabel mGiftPetCountLabel;
	public static OutGameManager Instance;
	public AHMyInfo MyInfo;

	GameObject shopflag;
	GameObject shopflaglabel;
	GameObject shopflaglabel1;
	UILabel mTimeLimitGiftCount;
	SysTable.GiftBox mGiftBoxData;
	UISprite timeLimitGiftSprite;
	GameObject highlight;
	GameObject starlight01;
	GameObject starlight02;
	GameObject starlight03;
	GameObject lowlight;
	GameObject CandyPowerUpButton;
	GameObject FeverTimeUpButton;
	GameObject CandyPointUpButton;
	GameObject ExpUpButton;
	SysTable.CHARACTERSKILL mSkillData;
	public SysTable.CHARACTER mData;
	SysTable.PARTNER mDatas;
	SysTable.PARTNERSKILL mSkillDatas;
	public string begin;
	public string filePath;
	public string fileContent;
	public System.IO.StreamReader file1;
	CharacterData mSelectCharacter;
	public bool Upgrade;
	/// <summary>
	/// Set to true before each ability request from the buy popups and the time-limited gift.
	/// </summary>
	public static bool isShopItem;
	/// <summary>
	/// 0 means no character preview, 1 the Lupin preview and 2 the redhood preview; StartGame reads
	/// it.
	/// </summary>
	public static int IsCharacter;
	bool mFromMainMenu;
	static System.Action hh;
	/// <summary>
	/// Seconds since UpdateTime last ran its weekly check; it starts at 60 so the check runs on the
	/// first frame.
	/// </summary>
	float resetDayTime = 60f;
}
