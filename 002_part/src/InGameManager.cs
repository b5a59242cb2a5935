/*
 * Runs one in-game play session. Awake clears or creates the ground and hurdle managers, sets the
 * screen resolution, finds the HUD objects by hierarchy path, swaps in tutorial or experimental
 * character data, and attaches a Character and a Candymon to the scene. Score, Coin and the two
 * fever counters are properties whose setters write straight to the HUD, and a fever counter that
 * reaches 100 starts fever mode. Update handles Escape-to-pause and adds up play time. Pause saves
 * Time.timeScale and sets it to zero, and Resume restores it. When a run ends, ShowResultWindow
 * picks which follow-up window opens before the result request, and GoOutGame leaves for the
 * OutGameLoading scene.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Awake publishes the live instance through the static Self, and other code reaches the HUD and
/// counters through it.
/// </summary>
public class InGameManager : MonoBehaviour
{
	/// <summary>
	/// Indexes into mIsCountUp, one flag per count-up label; MAX gives the array length.
	/// </summary>
	private enum COUNTUP_LABEL
	{	// count up label index
		LEVELUP_BONUS,
		SCORE,
		ADD_SCORE_BONUS,
		ADD_XP_BONUS,
		ADD_COIN_BONUS,
		MAX,
	}

	private Camera mCamera;				// camera of root

	private UICamera mUICamera;			// camera of ui root

	private GameObject mUIRoot;			// ui root

	/// <summary>
	/// Six entries: the Heart objects of Slot0 to Slot4, plus the whole Slot5 object.
	/// </summary>
	private GameObject[] mLifeSlots;			// status UI

	/// <summary>
	/// Five entries, the BG objects of Slot0 to Slot4, so the background row is one shorter than
	/// mLifeSlots.
	/// </summary>
	private GameObject[] mLifeSlotBgs;			// status UI

	/// <summary>
	/// Indexes 0 to 3 are the normal candy bars, each holding 80 units; index 4 is the boost bar,
	/// hidden until a boost value arrives.
	/// </summary>
	private UISlider[] mCandyPowerBars;	// candy power bar UI

	private GameObject mCandyPowerCursor;	// candy power cursor UI

	private UILabel mScoreLabel;		// score label UI

	private TweenScale mScoreTween;		// score label tween

	private UISprite mPauseBtnSprite;	// pause button sprite

	private UISlider mFeverBar;			// fever slider UI

	private UILabel mFeverBarText;		// fever text UI

	private GameObject mPauseWindowRoot;// pause window root

	/// <summary>
	/// The AHInt counters are read and assigned as int through implicit conversions in the
	/// properties below.
	/// </summary>
	private AHInt mScoreCount = 0;		// count score for bonus

	private AHInt mTailerCount = 0;		// count tailer for bonus

	private AHInt mCoinCount = 0;		// count coin for bonus

	private AHInt mFeverCount = 0;		// count fever for bonus

	/// <summary>
	/// Separate counter behind rmbFeverCount; it follows the same 100-point trigger as mFeverCount.
	/// </summary>
	private AHInt mrmbFever = 0;		// count fever for bonus

	/// <summary>
	/// Advanced in Update; its DeltaTime is summed into mPlayTime.
	/// </summary>
	private Timer mPlayTimer = new Timer();	// play timer
	/// <summary>
	/// Holds the player's own character ID while a tutorial forces ID 1; ResetSelectChar writes it
	/// back.
	/// </summary>
	private AHInt mSaveCharID = 0;		// first play 

	private AHInt mSaveCandyMonID = 0;	// first play for candymon

	private bool mIsLowHealthOn = false;// low health mode

	private Animatable mTimeFx;

	private GameObject mTimeWFx;

	private GameObject mShildFx;

	private GameObject mShildAddFx;

	private UILabel mCoinText;			// coin text

	private UILabel mTailerCountLabel;	// tailer count label

	private bool[] mIsCountUp;			// label count up

	private TweenScale mFeverPointIconScale;	// fever icon show effect

	private bool mAskWalkTag;

	private Character mCharacter;

	private UISprite[] mBoostIcons;		// boost icon

	public AHInt EventCandyID = 57;

	public AHInt EventCandyCount = 0;

	private float mPlayTime = 0f;	// play time

	/// <summary>
	/// The last nonzero Time.timeScale, saved on pause and restored on resume.
	/// </summary>
	private float mTimeScale;		// timescale for pause

	/// <summary>
	/// A fresh PlayResult is created in every Awake, so its counts cover one session.
	/// </summary>
	public PlayResult mPlayResult;	// play data for statistics

	private bool mIsTutorial;

	public static InGameManager Self;

	/// <summary>
	/// Set back to true in every Awake; ShowResultWindow reads it before offering the daily window
	/// chain.
	/// </summary>
	public static bool MianfeiFuHuo = true;

	public bool IsTutorial
	{
		get { return mIsTutorial; }
	}

	public Camera Camera
	{
		// Found by name on first access and cached; the UICamera and UIRoot properties below work
		// the same way.
		get
		{
			if(mCamera == null)
			{
				mCamera = GameObject.Find("Camera2D").GetComponent<Camera>();
			}

			return mCamera;
		}
	}

	public UICamera UICamera
	{
		get
		{
			if(mUICamera == null)
			{
				mUICamera = GameObject.Find("UI Root/Camera").GetComponent<UICamera>();
			}

			return mUICamera;
		}
	}

	public GameObject UIRoot
	{
		get
		{
			if(mUIRoot == null)
			{
				mUIRoot = GameObject.Find("UI Root");
			}

			return mUIRoot;
		}
	}

	public float PlayTime
	{
		get
		{
			return mPlayTime;
		}
		set
		{
			mPlayTime = value;
		}
	}

	public int Score
	{
		get { return mScoreCount; }
		// Every assignment also rewrites the score label.
		set
		{
			mScoreCount = value;

			SetScoreUI(mScoreCount);
		}
	}

	public int TailerCount
	{
		get { return mTailerCount; }
		set { mTailerCount = value; }
	}

	public int Coin
	{ 
		get { return mCoinCount; }
		set
		{
			mCoinCount = value;

			SetCoinUI(mCoinCount);
		}
	}

	public int FeverCount
	{
		get { return mFeverCount; }
		// Example: setting 100 while neither fever nor jet bubble is running adds one to
		// candyMode, resets the counter to 0, starts fever and shows a full bar. Setting 105 while
		// fever is running stores 99 instead, so the next increase checks again.
		set
		{
			mFeverCount = value;

			if(mFeverCount >= 100)
			{
				if(mCharacter.mFeverControler.IsIng == false && mCharacter.mJetBubbleControler.IsIng == false)
				{
					mPlayResult.candyMode += 1;
					// for Fever Mode Run Count ++
				
					if(Account.Instance.Level >= 3){
						NetModuleLocal.db.MaintaskFeverCount += 1;
						NetModuleLocal.db.Save();
					}

					mFeverCount = 0;
					mCharacter.BeginFever();
					SetFeverPercentage(100);
				}
				else
				{
					mFeverCount = 99;
					SetFeverPercentage(mFeverCount);
				}
			}
			else
			{
				SetFeverPercentage(mFeverCount);
			}

			PlayFeverIconTween();
		}
	}
	
	public int rmbFeverCount
	{
		get { return mrmbFever; }
		// Same trigger as FeverCount, but it starts rmbBeginFever, and on a trigger it leaves the
		// bar at its last value instead of showing 100.
		set
		{
			mrmbFever = value;
			
			if(mrmbFever >= 100)
			{
				if(mCharacter.mFeverControler.IsIng == false && mCharacter.mJetBubbleControler.IsIng == false)
				{
					mPlayResult.candyMode += 1;
					// for Fever Mode Run Count ++
				
					if(Account.Instance.Level >= 3){
						NetModuleLocal.db.MaintaskFeverCount += 1;
						NetModuleLocal.db.Save();
					}
				
					mrmbFever = 0;
					mCharacter.rmbBeginFever();
				}
				else
				{
					mrmbFever = 99;
					SetFeverPercentage(mrmbFever);
				}
			}
			else
			{
				SetFeverPercentage(mrmbFever);
			}
			
			PlayFeverIconTween();
		}
	}


	/// <summary>
	/// Restores the selection that Awake saved in a tutorial; outside a tutorial the saved IDs keep
	/// their initial 0.
	/// </summary>
	public void ResetSelectChar()
	{
		Account.Instance.SelectCharacter.SetCharacter(mSaveCharID);
		Account.Instance.SelectPartner.SetPartner(mSaveCandyMonID);
	}

	/// <summary>
	/// Runs only on the 960x640 path, after Awake has zeroed the UIRoot height limits. It waits 0.1
	/// seconds and then sets a fixed scale on UI Root.
	/// </summary>
	IEnumerator SetUIScale()
	{
		yield return new WaitForSeconds(0.1F);
		UIRoot uiRoot = GameObject.Find("UI Root").GetComponent<UIRoot>();
		uiRoot.transform.localScale = new Vector3(0.003789918F, 0.003789918F, 0.003789918F);
	}

	private void Awake()
	{
		InGameManager.MianfeiFuHuo = true;

		Self = this;

		GameSystem.Walktag = true;

		// Reuses an existing GroundManager or HurdleManager by clearing it; otherwise constructs
		// one, and the new instance is not kept here.
		if(GroundManager.Self != null)
		{
			GroundManager.Self.Clear();
		}
		else
		{
			new GroundManager();
		}

		if(HurdleManager.Self != null)
		{
			HurdleManager.Self.Clear();
		}
		else
		{
			new HurdleManager();
		}

		// Only an exact 960x640 screen stretches the 2D camera and scales the UI by coroutine; all
		// other sizes use the Helper setup with an 800x480 reference.
		if(Screen.width == 960 && Screen.height == 640)
		{
			Camera.GetComponent<tk2dCamera>().resolutionOverride[0].autoScaleMode =	tk2dCameraResolutionOverride.AutoScaleMode.StretchToFit;
			UIRoot uiRoot = GameObject.Find("UI Root").GetComponent<UIRoot>();
			uiRoot.manualHeight = 0;
			uiRoot.minimumHeight = 0;
			uiRoot.maximumHeight = 0;
			StartCoroutine(SetUIScale());
		}
		else
		{
			Helper.SetupResolutionWidth(800.0f, 480.0f, Camera);
			Helper.SetupResolutionUIWidth(800.0f, 480.0f);
		}

		// Tutorial mode is decided only by the loaded scene name, and IsTutorial and many branches
		// below depend on it.
		mIsTutorial = Application.loadedLevelName == "Tutorial" || Application.loadedLevelName == "Tutorial2" ;

		Helper.CreateObject<FXManager>("FXManager");

		// status UIs

		mLifeSlots = new GameObject[6];
		mLifeSlotBgs = new GameObject[5];
		for(int i = 0; i < 5; ++i)
		{
			mLifeSlots[i] = GameObject.Find("UI Root/Camera/CenterAnchor/Top/Life/Slot" + i + "/Heart");
			mLifeSlotBgs[i] = GameObject.Find("UI Root/Camera/CenterAnchor/Top/Life/Slot" + i + "/BG");
		}
		mLifeSlots[5] = GameObject.Find("UI Root/Camera/CenterAnchor/Top/Life/Slot5");

		mTimeFx = GameObject.Find("UI Root/Camera/CenterAnchor/Top/time_fx_fx").GetComponent<Animatable>();
		mTimeWFx = GameObject.Find("UI Root/Camera/CenterAnchor/Top/time_fx_fx/FX_Candytime");
		if(mTimeWFx != null)
		{
			mTimeWFx.SetActive(false);
		}
		mShildFx = GameObject.Find("UI Root/Camera/CenterAnchor/Top/Life/shild_fx");
		mShildFx.SetActive(false);
		mShildAddFx = GameObject.Find("UI Root/Camera/CenterAnchor/Top/Life/shild_add_fx");
		mShildAddFx.SetActive(false);

		mScoreLabel = Helper.FindObject<UILabel>("UI Root/Camera/CenterAnchor/Top/ScoreRoot/Score");
		mScoreTween = mScoreLabel.transform.parent.GetComponent<TweenScale>();

		mPauseBtnSprite = Helper.FindObject<UISprite>("UI Root/Camera/CenterAnchor/Top/PauseButton/Background");

		mFeverBar = Helper.FindObject<UISlider>("UI Root/Camera/CenterAnchor/Top/FeverBar");
		mFeverBarText = Helper.FindObject<UILabel>("UI Root/Camera/CenterAnchor/Top/FeverBar/Text");

		mFeverPointIconScale = Helper.FindObject<TweenScale>("UI Root/Camera/CenterAnchor/Top/FeverBar/Sprite");

		// The two character marks start hidden; ShowMark turns them on.
		mMark1 = GameObject.Find("Character/jiantou");
		mMark2 = GameObject.Find("Character/takecare");
		mMark1.SetActive(false);
		mMark2.SetActive(false);


		mFeverPointIconScale.enabled = false;

		mCandyPowerBars = new UISlider[5];
		for(int i = 0; i < mCandyPowerBars.Length; ++i)
		{
			mCandyPowerBars[i] = Helper.FindObject<UISlider>("UI Root/Camera/CenterAnchor/Top/CandyPowerBar" + i);
		}

		mCandyPowerBars[4].gameObject.SetActive(false);
		mCandyPowerCursor = GameObject.Find("UI Root/Camera/CenterAnchor/Top/CandyPowerCursor");

		mPauseWindowRoot = GameObject.Find("UI Root/Camera/CenterAnchor/PauseWindow");
		mPauseWindowRoot.SetActive(false);

		mCoinText = Helper.FindObject<UILabel>("UI Root/Camera/CenterAnchor/Top/Coin/Text");
		mTailerCountLabel = Helper.FindObject<UILabel>("UI Root/Camera/CenterAnchor/Bottom/TailerCount/Text");

		mBoostIcons = new UISprite[3];
		for(int i = 0; i < mBoostIcons.Length; ++i)
		{
			mBoostIcons[i] = Helper.FindObject<UISprite>("UI Root/Camera/CenterAnchor/Top/Booster/Slot" + i);
			mBoostIcons[i].gameObject.SetActive(false);
		}

		// All count-up flags start false; CountUp sets and clears them.
		mIsCountUp = new bool[(int)COUNTUP_LABEL.MAX];

		// character setup
		if(IsTutorial == true)
		{
			mSaveCharID = Account.Instance.SelectCharacter.Data.ID;
			mSaveCandyMonID = Account.Instance.SelectPartner.Data.ID;
			Account.Instance.SelectCharacter.SetCharacter(1);
			Account.Instance.SelectPartner.SetPartner(1);
		}

		if(GameSystem.isExperimentalMode)
		{
			Account.Instance.AddCharacter(GameSystem.experimentalCharID);
			Account.Instance.SetCharacterLv(GameSystem.experimentalCharID, 5);
			Account.Instance.SelectCharacter.SetCharacter(GameSystem.experimentalCharID);
			int candymonID = GameSystem.experimentalCandymonID;
			if(Account.Instance.GetPartnerLv(candymonID) == 0)
			{
				Account.Instance.AddMyPartner(candymonID);
			}
			Account.Instance.SetPartnerLv(candymonID, 10);
			Account.Instance.SelectPartner.SetPartner(candymonID);
		}

		// Icons fill the first free of the three slots in this order: xp, tag, random.
		if(Account.Instance.UseExpUpBoostItem)
		{
			Self.AddBoosterIcon("ingame_boost_xp");
		}
		// The tag icon appears only when a walk-tag character other than the running one is
		// selected.
		if(Account.Instance.UseWalkTagItem && Account.Instance.SelectWalkTagCharacter != null &&
		   Account.Instance.SelectWalkTagCharacter.Data.ID != Account.Instance.SelectCharacter.Data.ID)
		{
			Self.AddBoosterIcon("ingame_boost_tag");
		}
		if(Account.Instance.RandomBoosterSid > 0)
		{
			Self.AddBoosterIcon("ingame_boost_random");
		}

		GameObject character = GameObject.Find("Character");

		{
			mCharacter = character.AddComponent<Character>();
			mCharacter.SetData(Account.Instance.SelectCharacter);
		}

		candyMonObj = new GameObject("Candymon");
		Candymon candyMon = null;

		// Partners with a skill ID in this list get a MakeItemCandymon. Some of them first reserve
		// a pool of item objects by name.
		if(Account.Instance.SelectPartner.Skill.ID == 4 || Account.Instance.SelectPartner.Skill.ID == 5 ||
		   Account.Instance.SelectPartner.Skill.ID == 6 || Account.Instance.SelectPartner.Skill.ID == 7 || 
		   Account.Instance.SelectPartner.Skill.ID == 8 || Account.Instance.SelectPartner.Skill.ID == 10 ||
		   Account.Instance.SelectPartner.Skill.ID == 12 || Account.Instance.SelectPartner.Skill.ID == 14 ||
		   Account.Instance.SelectPartner.Skill.ID == 15 || Account.Instance.SelectPartner.Skill.ID == 17 ||
		   Account.Instance.SelectPartner.Skill.ID == 22 || Account.Instance.SelectPartner.Skill.ID == 25 ||
		   Account.Instance.SelectPartner.Skill.ID == 26)
		{
			if(Account.Instance.SelectPartner.Skill.ID == 22)
			{
				CCSys.ReservePool("power_item03", 2, true);
			}
			else if(Account.Instance.SelectPartner.Skill.ID == 23)
			{
				CCSys.ReservePool("skill_item_candymon01", 10, true);
			}
			else if(Account.Instance.SelectPartner.Skill.ID == 26)
			{
				CCSys.ReservePool("fever_item02", 2, true);
			}
			candyMon = candyMonObj.AddComponent<MakeItemCandymon>();
		}
		else if(Account.Instance.SelectPartner.Skill.ID != 2 && 
		   Account.Instance.SelectPartner.Skill.ID != 3 && 
		   Account.Instance.SelectPartner.Skill.ID != 13)
		{
			candyMon = candyMonObj.AddComponent(Account.Instance.SelectPartner.Data.ModelName) as Candymon;
		}

		// Skill IDs 2, 3 and 13, and any failed cast above, fall back to a plain Candymon.
		if(candyMon == null)
		{
			candyMon = candyMonObj.AddComponent<Candymon>();
		}

		candyMon.SetData(Account.Instance.SelectPartner);
	
		// The candymon is attached before the HUD values are set to zero.
		mCharacter.SetCandymon(candyMon);
		SetCoinUI(0);
		SetScoreUI(0);
		SetFeverPercentage(0);

		// set alert on tutorial is real player or fake
		if(mIsTutorial == true)
		{

		}
		else
		{
			// Alert marks are created only outside the tutorial.
			Obstructor.MakeAlertMarks();
		}

		mPlayResult = new PlayResult();
		// lastRunCount is static, so it has to be reset here, or a value from the previous session
		// would carry over into ShowResultWindow.
		resetLastRunCount ();
		AskWalkTagWindow.Isaskwalktag = true;
		mCharacter.mIsLastRun = false;
	}
	public static bool dcoin=true;
	public static bool IsShow=true;
	public static bool IsMarkShow=true;
	private GameObject mMark1;
	private GameObject mMark2;
	private GameObject candyMonObj;
	/// <summary>
	/// Set by ShowMark and never cleared here. HideMark does nothing until ShowMark has run once
	/// and hides the marks every time after that.
	/// </summary>
	private bool IsShow1;
	public static int mMarkCount1;
	public static int mMarkCount2;
	public void ShowMark(){
			mMark1.SetActive(true);
			mMark2.SetActive(true);
			IsShow1 = true;
	}
	public void HideMark(){
		if(IsShow1){
				mMark1.SetActive(false);
				mMark2.SetActive(false);
		}
	}
	/// <summary>
	/// Acts only when the state changes, so repeated calls do not restart the looping animation.
	/// </summary>
	public void SetLowHealth(bool on)
	{
		if(mIsLowHealthOn != on)
		{
			mIsLowHealthOn = on;

			if(on)
			{
				mTimeFx.PlayAnimation("360-Warning", true);

				if(mTimeWFx != null)
				{
					mTimeWFx.SetActive(true);
				}
			}
			else
			{
				mTimeFx.PlayAnimation("360-Normal", true);

				if(mTimeWFx != null)
				{
					mTimeWFx.SetActive(false);
				}
			}
		}
	}

	public void Damage()
	{
		mShildFx.SetActive(true);
		// The shield effect moves 38 units per shield point from x = -376; with Shield 2 it sits
		// at -300.
		mShildFx.transform.localPosition = new Vector3(-376 + Character.Self.Status.Shield * 38, 212.0f, -10.0F);
		Helper.SetAnimation(mShildFx, "animation", false);
	}

	/// <summary>
	/// Clamps to the five background slots, but unlike SetMaxLifeUI it has no lower clamp, so
	/// callers pass zero or more.
	/// </summary>
	public void SetMaxLife(int maxLife)
	{
		if(maxLife > mLifeSlotBgs.Length)
		{
			maxLife = mLifeSlotBgs.Length;
		}

		for(int i = 0; i < maxLife; ++i)
		{
			mLifeSlotBgs[i].SetActive(true);
		}

		for(int i = maxLife; i < mLifeSlotBgs.Length; ++i)
		{
			mLifeSlotBgs[i].SetActive(false);
		}
	}

	public void AddLife()
	{
		mShildAddFx.SetActive(true);
		// Uses Shield - 1 so the effect plays over the newest slot. The hearts refresh 0.6 seconds
		// later in SetLifeUI, once the effect has played.
		mShildAddFx.transform.localPosition = new Vector3(-376 + (Character.Self.Status.Shield - 1) * 38, 212.0f, -10.0F);
		Helper.SetAnimation(mShildAddFx, "animation", false);

		StartCoroutine(SetLifeUIImm());
	}

	IEnumerator SetLifeUIImm()
	{
		yield return new WaitForSeconds(0.6F);

		SetLifeUI(Character.Self.Status.Shield);
		mShildAddFx.SetActive(false);
	}

	private void InitTween()
	{
	}

	/// <summary>
	/// Refreshes hearts and candy bars from Character.Self's current status.
	/// </summary>
	public void SetCharacterStatus()
	{
		SetLifeUI(Character.Self.Status.Shield);
		SetCandyPowerUI(Character.Self.Status.CandyTime, Character.Self.Status.BoostCandyTime);
	}

	private void Start() 
	{
		// The saved Comment counter only advances once it is already positive; IngameCount
		// advances every session. Both are saved at once.
		if(NetModuleLocal.db.Comment > 0)
		{
			NetModuleLocal.db.Comment++;
		}
		NetModuleLocal.db.IngameCount++;
		NetModuleLocal.db.Save();

		InitTween();

		// Stop before Begin restarts the static Timer for this session.
		Timer.Stop();
		Timer.Begin();
		
		GameObject pointText = new GameObject("PointText");
		pointText.AddComponent<PointText>();

		CCSceneFade.FadeIn(0.25f, 0.0f);

		// play bgm
		if(GameSystem.forceToEventLevel)
		{
			CCSound.SetAlias("$MainBGM$", "bgm_play04");
		}
		else
		{
			CCSound.SetAlias("$MainBGM$", "bgm_play01");
		}
		CCSound.Play("$MainBGM$");
		if(IsTutorial == false)
		{
			CCSound.Play("gate_crash");
		}

		mPlayTime = 0.0F;
		mPlayTimer.Reset();
		
		Shader.WarmupAllShaders();
	}

	private void Update()
	{
		// Escape toggles pause only when no system dialog is pushed and the first-ask window is
		// missing or hidden.
		if(SysDlg.IsPushedAny == false &&
		   Input.GetKeyDown(KeyCode.Escape))
		{
			if(FirstAskWindow.Self == null || FirstAskWindow.Self.gameObject.activeSelf == false)
			{
				if(mPauseWindowRoot.activeSelf == false)
				{
					CCSound.Play("ui_pop");
					Pause();
				}
				else
				{
					Resume();
					CCSound.Play("ui_pop");
				}
			}
		}

		if(rmbFeverCount >= 100)
		{
			Time.timeScale = 1;
		}

		// Play time builds up only while the character is alive and time is not stopped, so pauses
		// and death frames do not count.
		if(Character.Self.Control != Character.CONTROL.DEAD && Time.timeScale != 0.0F)
		{
			mPlayTimer.Update();
			mPlayTime += mPlayTimer.DeltaTime;
		}
	}

	/// <summary>
	/// Clamps to 0..5 so any count is safe; for example 7 shows all five backgrounds and -1 hides
	/// all.
	/// </summary>
	public void SetMaxLifeUI(int count)
	{
		if(count > mLifeSlotBgs.Length)
		{
			count = mLifeSlotBgs.Length;
		}

		if(count < 0)
		{
			count = 0;
		}

		for(int i = 0; i < count; ++i)
		{
			mLifeSlotBgs[i].SetActive(true);
		}

		for(int i = count; i < mLifeSlotBgs.Length; ++i)
		{
			mLifeSlotBgs[i].SetActive(false);
		}
	}

	/// <summary>
	/// Clamps to 0..6. With count 3, hearts 0 to 2 are shown and 3 to 5 are hidden.
	/// </summary>
	public void SetLifeUI(int count)
	{
		if(count > mLifeSlots.Length)
		{
			count = mLifeSlots.Length;
		}

		if(count < 0)
		{
			count = 0;
		}

		for(int i = 0; i < count; ++i)
		{
			mLifeSlots[i].SetActive(true);
		}

		for(int i = count; i < mLifeSlots.Length; ++i)
		{
			mLifeSlots[i].SetActive(false);
		}
	}

	/// <summary>
	/// Each normal bar holds 80 units, and a partly filled bar never shows below 0.04. Example:
	/// power 200 gives fullBarIndex 2, so bars 0 and 1 are full, and the remainder 40 becomes
	/// 0.5*0.96+0.04 = 0.52 on bar 2. Power must stay below 320, because at 320 the index reaches
	/// 4, the boost bar.
	/// </summary>
	public void SetCandyPowerUI(float power, float boostCandyPower)
	{
		if(boostCandyPower > 0.0F)
		{
			// boost status
			if(mCandyPowerBars[4].gameObject.activeSelf == false)
			{
				mCandyPowerBars[4].gameObject.SetActive(true);
			}

			// The boost bar holds 24 units; boost 12 gives 0.5*0.96+0.04 = 0.52. Its foreground
			// and the cursor slide 45 units per full bar.
			float value = (boostCandyPower / 24.0f) * 0.96F + 0.04f;
			mCandyPowerBars[4].sliderValue = value;
			mCandyPowerBars[4].foreground.localPosition = new Vector3(32.0f - (1 - value) * 45, 0.0f, 0.0f);
			mCandyPowerCursor.transform.localPosition = new Vector3(-150.0F - (1 - value) * 45, 213.0f, 0.0F);

			int fullBarIndex = (int)(power / 80);

			for(int i = 0; i < fullBarIndex; ++i)
			{
				mCandyPowerBars[i].sliderValue = 1.0F;
			}

			for(int i = fullBarIndex; i < 4; ++i)
			{
				mCandyPowerBars[i].sliderValue = 0.0F;
			}

			float remain = power - fullBarIndex * 80;
			float remainValue = (remain / 80.0F);
			float remainFix = remainValue * 0.96F + 0.04f;

			mCandyPowerBars[fullBarIndex].sliderValue = remainFix;

			for(int i = 0; i < 4; ++i)
			{
				// The foreground x is 31 minus 169 times the empty fraction; at 0.52 it is 31 -
				// 0.48*169 = -50.12.
				mCandyPowerBars[i].foreground.localPosition = new Vector3(31.0f - (1 - mCandyPowerBars[i].sliderValue) * 169, 0.0f, 0.0f);
			}
		}
		else
		{
			// normal status
			if(mCandyPowerBars[4].gameObject.activeSelf == true)
			{
				mCandyPowerBars[4].gameObject.SetActive(false);
			}

			int fullBarIndex = (int)(power / 80);

			for(int i = 0; i < fullBarIndex; ++i)
			{
				mCandyPowerBars[i].sliderValue = 1.0F;
			}

			for(int i = fullBarIndex; i < 4; ++i)
			{
				mCandyPowerBars[i].sliderValue = 0.0F;
			}

			float remain = power - fullBarIndex * 80;
			float remainValue = (remain / 80.0F);
			float remainFix = remainValue * 0.96F + 0.04f;

			mCandyPowerBars[fullBarIndex].sliderValue = remainFix;

			for(int i = 0; i < 4; ++i)
			{
				mCandyPowerBars[i].foreground.localPosition = new Vector3(31.0f - (1 - mCandyPowerBars[i].sliderValue) * 169, 0.0f, 0.0f);
			}

			// Outside boost, the cursor follows the partly filled normal bar; at 0.52 it sits at
			// -198 - 0.48*169 = -279.12.
			mCandyPowerCursor.transform.localPosition = new Vector3(-198.0F - (1 - remainFix) * 169, 213.0f, 0.0F);
		}
	}
	
	public void SetCoinUI(int coin)
	{
		/*** Dcoin ***/
		if(dcoin == false){
			mCoinText.text = string.Format("{0:N0}", coin);
		}
		/*** mCoin ***/
		mCoinText.text = string.Format("{0:N0}", coin);
	}

	public void SetScoreUI(int score)
	{
		mScoreLabel.text = string.Format("{0:N0}", score);
	}

	public void SetTailerUI(int tailer, int maxTailer)
	{
		mTailerCountLabel.text = string.Format("{0}/{1}", tailer, maxTailer);
	}

	/// <summary>
	/// Reset before Play restarts the pop from the beginning even if it is still running.
	/// </summary>
	public void PlayFeverIconTween()
	{
		mFeverPointIconScale.Reset();
		mFeverPointIconScale.Play(true);
	}

	public void SetFeverPercentage(float percentage)
	{
		// Maps 0..100 onto a slider range of 0.15..1, so 40 gives 0.4*0.85+0.15 = 0.49. The text
		// shows the raw percentage, 40%.
		float value = (percentage / 100.0f);
		float fixValue = value * 0.85f + 0.15f;
		mFeverBar.sliderValue = fixValue;

		mFeverBarText.text = string.Format("{0:N0}%", percentage);
	}

	/// <summary>
	/// Fills the first hidden slot only. When all three are shown the icon is dropped, and a name
	/// already shown can be added again.
	/// </summary>
	public void AddBoosterIcon(string name)
	{
		for(int i = 0; i < mBoostIcons.Length; ++i)
		{
			if(mBoostIcons[i].gameObject.activeSelf == false)
			{
				mBoostIcons[i].gameObject.SetActive(true);
				mBoostIcons[i].spriteName = name;
				break;
			}
		}
	}

	/// <summary>
	/// Hides only the first shown slot with this sprite name.
	/// </summary>
	public void RemoveBoosterIcon(string name)
	{
		for(int i = 0; i < mBoostIcons.Length; ++i)
		{
			if(mBoostIcons[i].gameObject.activeSelf == true &&
			   mBoostIcons[i].spriteName == name)
			{
				mBoostIcons[i].gameObject.SetActive(false);
				break;
			}
		}
	}

	/// <summary>
	/// Tween-finished callback: the tween loops while its label's count-up flag is set and hides
	/// its object once the count-up has ended. The three callbacks below work the same way for
	/// their own labels.
	/// </summary>
	private void LevelBounsPointEnd(object obj)	// call-back
	{
		TweenPosition tween = obj as TweenPosition;

		if(mIsCountUp[(int)COUNTUP_LABEL.LEVELUP_BONUS] == true)
		{
			tween.Reset();
			tween.Play(true);
		}
		else
		{
			tween.gameObject.SetActive(false);
		}
	}

	private void AddScoreBounsPointEnd(object obj)	// call-back
	{
		TweenPosition tween = obj as TweenPosition;
		
		if(mIsCountUp[(int)COUNTUP_LABEL.ADD_SCORE_BONUS] == true)
		{
			tween.Reset();
			tween.Play(true);
		}
		else
		{
			tween.gameObject.SetActive(false);
		}
	}

	private void AddXPBounsPointEnd(object obj)	// call-back
	{
		TweenPosition tween = obj as TweenPosition;
		
		if(mIsCountUp[(int)COUNTUP_LABEL.ADD_XP_BONUS] == true)
		{
			tween.Reset();
			tween.Play(true);
		}
		else
		{
			tween.gameObject.SetActive(false);
		}
	}

	private void AddCoinBounsPointEnd(object obj)	// call-back
	{
		TweenPosition tween = obj as TweenPosition;
		
		if(mIsCountUp[(int)COUNTUP_LABEL.ADD_COIN_BONUS] == true)
		{
			tween.Reset();
			tween.Play(true);
		}
		else
		{
			tween.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Starts each tween in turn, with the given delay between starts.
	/// </summary>
	private IEnumerator ActiveTweenPosition(TweenPosition[] tweenPositions, float deley)
	{
		int i = 0;

		while(i < tweenPositions.Length)
		{
			tweenPositions[i].gameObject.SetActive(true);
			tweenPositions[i].Reset();
			tweenPositions[i].Play(true);

			yield return new WaitForSeconds(deley);
			++i;
		}

		yield return null;
	}

	/// <summary>
	/// Counts the label from baseCount up to count in about 20 steps, 0.02 seconds apart. For
	/// example, 1000 with base 0 uses step 50; 7 uses step 1 and takes seven updates. If count is
	/// not above baseCount, the flag is set and cleared at once and the label is left as it was.
	/// </summary>
	private IEnumerator CountUp(UILabel label, string pre, int count, int labelIndex, int baseCount = 0)
	{
		count -= baseCount;

		mIsCountUp[labelIndex] = true;

		if(count > 0)
		{
			int step = count / 20;

			if(step <= 0)
			{
				step = 1;
			}

			int i = 0;
			while(i < count)
			{
				i += step;
				if(i > count)
				{
					i = count;
				}
				// Argument 1 is the prefix and argument 0 the number, so the prefix is printed
				// first.
				label.text = string.Format("{1}{0:N0}", (baseCount + i), pre);
				yield return new WaitForSeconds(0.020F);
			}
		}

		mIsCountUp[labelIndex] = false;// count up end

		yield return null;
	}

	public void UseWalkingTag()
	{
		// Marks the tag as used, so ShowResultWindow will not open the walk-tag question again.
		mAskWalkTag = true;

		// send to server
		NetConn.Request(new UseBoosterItemReq{Sid = 3}, null, null, false);
		RemoveBoosterIcon("ingame_boost_random");
		RemoveBoosterIcon("ingame_boost_tag");
		Character.Self.SetWalktag(Account.Instance.SelectWalkTagCharacter);
		Account.Instance.UseWalkTagItem = false;
		mPlayResult.useStandItem += 1;
		
		// complete maintask 7 -  for first training
		if(Account.Instance.Level >= 7){
			NetModuleLocal.db.MaintaskWalkTag = 1;
			NetModuleLocal.db.Save();
		}
	
		CCSound.Play("walking_tag");
	}

	/// <summary>
	/// Starts loading OutGameLoading in the background first, so GoOutGame(false) can later switch
	/// to it. It then opens one window or requests the result, in priority order.
	/// </summary>
	public void ShowResultWindow(bool force = false)
	{
		DateTime date = DateTime.Now;
		string dd = date.Day.ToString();

		// load outgame
		CCSceneManager.LoadLevelAsync("OutGameLoading");

		if(GameSystem.isExperimentalMode)
		{
			ResultWindow.Self.ReqPlayResult();
		}
		else if(force == false && mAskWalkTag == false && Account.Instance.UseWalkTagItem == true &&
		        Account.Instance.SelectWalkTagCharacter != null && 
		        Account.Instance.SelectWalkTagCharacter.Data.ID != Character.Self.Data.Data.ID)
		{
			AskWalkTagWindow.Instance.Show();
		}
		else if(force == false && Account.Instance.UseWalkTagItem == false &&
		        Account.Instance.SelectWalkTagCharacter != null &&
		        Account.Instance.SelectWalkTagCharacter.Data.ID != Character.Self.Data.Data.ID &&
		        GameSystem.Walktag == true &&
		        AskWalkTagWindow.Isaskwalktag == true)
		{
			AskWalktagWindows.Instance.Show();
			GameSystem.Walktag = false;
		}
		else
		{
			bool noCharacter11;
			noCharacter11 = true;
			mAskWalkTag = true;
			// FuHuo[0] holds a day-of-month string and FuHuo[1] a count string. The branch runs on
			// a new day or while the count is below 2, and the count is parsed only when the day
			// matches, so FuHuo[1] must then hold an integer.
			if(NetModuleLocal.db.FuHuo[0].Equals(dd) == false ||
			   int.Parse(NetModuleLocal.db.FuHuo[1]) < 2)
			{
				if(InGameManager.MianfeiFuHuo == true)
				{
					// A count of 2 can only pass the check above on a new day, so it starts again
					// at 0.
					if(NetModuleLocal.db.FuHuo[1].Equals("2"))
					{
						NetModuleLocal.db.FuHuo[1] = "0";
					}
					
					if(force == true)
					{
						AskWalkTagWindow.Instance.Hide();
					}
					// Checks whether any owned character has Sid 11; this picks which of the two
					// windows below opens.
					foreach(NetLocalDB.CharacterInfo info in NetModuleLocal.db.CharacterInven)
					{
						if(info.Sid == 11)
						{
							noCharacter11= false;
							break;
						}
					}
					if( noCharacter11 || AskWalktagWindows.IsShowfuhuo == false)
					{
						NetModuleLocal.db.FuHuo[0] = dd;
						if(noCharacter11 == false)
						{
							MianfeiLastRunWindows1.Instance.Show();
						}
						else
						{
							MianFeiLastRunWindows.Instance.Show();
						}
						NetModuleLocal.db.Save();
						
						// Returning here skips the last-run and result steps below; the day is
						// stored and saved first.
						return;
					}
					
				}
			}
			// The first time, it asks about a last run and sets both flags. Later calls go to the
			// second ask window when lastRunCount is 1 or 2, and otherwise request the result.
			if(mCharacter.mIsLastRun == false || MianfeiLastRunWindows1.IsLastRuns == false)
			{
				ATMSdk.Instance.onEvent("click_024");
				AskLastrunWindow.Instance.Show();
				mCharacter.mIsLastRun = true;
				MianfeiLastRunWindows1.IsLastRuns = true;
			}
			else if(lastRunCount == 1 || lastRunCount == 2)
			{
				ATMSdk.Instance.onEvent("click_025");
				AskLastRunWindows.Instance.Show();
			}
			else
			{
				ResultWindow.Self.ReqPlayResult();
			}
		}
	}
	
	/// <summary>
	/// Blocks a nested call while GoOutGame's body runs; it is cleared again before GoOutGame
	/// returns.
	/// </summary>
	private bool goOutGameRequested = false;
	
	public void GoOutGame(bool autoGo = true)
	{
		// The tutorial step runs before the reentry check. The first-tutorial report is sent only
		// once, because the flag is cleared before the request.
		if(IsTutorial == true)
		{
			// restore window for sensoni call
			FirstAskWindow.Self.transform.parent = null;
			// The first tutorial is reported done once, so its reward comes once and the Gate
			// stops forcing it.
			if(GameSystem.firstTutorial)
			{
				GameSystem.firstTutorial = false;
				NetConn.Request(new TutorialReq());
			}
		}

		if(goOutGameRequested)
		{
			return;
		}
		goOutGameRequested = true;

		// pause off
		CCSound.Instance.Paused = false;
		// Undoes any pause before leaving, so the next scene does not start with time stopped or
		// sound muted.
		Time.timeScale = 1.0F;
		mPauseWindowRoot.SetActive(false);

		// fade
		CCSoundSource bgmSource = CCSound.GetBGMSource();

		if(bgmSource != null)
		{
			bgmSource.Stop(0.25f);
		}

		CCSound.Instance.Paused = false;
		Time.timeScale = 1.0F;
		double previousTimestamp = Helper.GetTimeStamp();

		// outgame Load In Loading
		if(autoGo)
		{
			Application.LoadLevel("OutGameLoading");
		}
		else
		{
			CCSceneManager.ActivateLoadedLevel();
		}

		Debug.Log("GameUnload spend=" + (Helper.GetTimeStamp() - previousTimestamp));

		goOutGameRequested = false;
	}

	private void OnLocalUserComplete()
	{

	}

	private void OnLocalUserError(string status, string message)
	{
	
	}

	void OnApplicationPause(bool pauseStatus)
	{
		// Going to the background stops time and shows the pause window without muting CCSound,
		// unlike Pause. It does this only when not already paused and not dying.
		if(pauseStatus == true && mPauseWindowRoot.activeSelf == false &&
		   Character.Self.mDeadControler.IsIng == false)
		{
			if(Time.timeScale > 0.0F)
			{
				mTimeScale = Time.timeScale;
			}
			Time.timeScale = 0.0F;
			mPauseWindowRoot.SetActive(true);
			Timer.Stop();
			if(IsTutorial == false)
			{
				StartCoroutine(HideResumeCountWindow());
			}
		}
		
		// On return, Pause does nothing if the window is already open, and otherwise pauses with
		// sound muted.
		if(pauseStatus == false)
		{
			Pause();
		}
	}

	/// <summary>
	/// Saves the time scale only while it is above zero, so a second pause cannot overwrite the
	/// saved value with 0.
	/// </summary>
	private void Pause()
	{
		if(mPauseWindowRoot.activeSelf == false &&
		   Character.Self.mDeadControler.IsIng == false)
		{
			bool isBGMSoundPausable = true;
			if(isBGMSoundPausable)
			{
				CCSound.Instance.Paused = true;
			}

			if(Time.timeScale > 0.0F)
			{
				mTimeScale = Time.timeScale;
			}
			Time.timeScale = 0.0F;
			mPauseWindowRoot.SetActive(true);
			Timer.Stop();
			if(IsTutorial == false)
			{
				StartCoroutine(HideResumeCountWindow());
			}
		}
	}

	private bool xingyun; 
	/// <summary>
	/// Sound is unpaused first. If the quit window is open, the method returns there, leaving time
	/// stopped and the pause window shown.
	/// </summary>
	private void Resume()
	{
		AudioListener.pause = false;
		// bgm
		CCSound.Instance.Paused = false;

		xingyun = true;

		if(IsTutorial == false)
		{
			if(InGameOutWindow.Self.gameObject.activeSelf)
			{
				return;
			}
			ResumCountWindow.Self.gameObject.SetActive(true);
			ResumCountWindow.Self.mText.spriteName = "pause_3";
			StartCoroutine(ResumeGame());
		}
		else
		{
			// The tutorial resumes at once without the countdown.
			mPauseWindowRoot.SetActive(false);
			Time.timeScale = mTimeScale;
			Timer.Begin();
		}
	}

	/// <summary>
	/// Waits one frame so the countdown window is hidden after the pause window has been shown.
	/// </summary>
	IEnumerator HideResumeCountWindow()
	{
		yield return null;
		ResumCountWindow.Self.gameObject.SetActive(false);
	}

	/// <summary>
	/// Counts down in real time, because timeScale is 0: at 1.4 seconds the index is 3 - 1 = 2, so
	/// pause_2 is shown. If the pause window reopens, the loop stops and time stays stopped.
	/// </summary>
	IEnumerator ResumeGame()
	{
		yield return null;
		mPauseWindowRoot.SetActive(false);
		float t = Time.realtimeSinceStartup;
		do
		{
			if(mPauseWindowRoot.activeSelf == true)
			{
				break;
			}

			float tt = Time.realtimeSinceStartup - t;

			if(tt > 3.0F)// wait three seconds
			{
				break;
			}

			int index = 3 - (int)tt;
			if(index > 0)
			{
				ResumCountWindow.Self.mText.spriteName = "pause_" + index;
				ResumCountWindow.Self.mText.MakePixelPerfect();
			}
			
			yield return null;
		}while(true);

		if(mPauseWindowRoot.activeSelf == false)
		{
			ResumCountWindow.Self.gameObject.SetActive(false);
			Time.timeScale = mTimeScale;
			Timer.Begin();
		}
	}

	/// <summary>
	/// Tutorial, guest and experimental sessions leave at once; other sessions open the confirm
	/// window.
	/// </summary>
	private void Quit()
	{
		if(IsTutorial == true ||
			GameSystem.isGuestMode == true ||
			GameSystem.isExperimentalMode == true)
		{
			GoOutGame();
		}
		else
		{
			InGameOutWindow.Self.gameObject.SetActive(true);
		}
	}
	
	/// <summary>
	/// lastRunCount is static and shared. Awake resets it, and ShowResultWindow reads it to pick
	/// the last-run window.
	/// </summary>
	public void resetLastRunCount() {
		InGameManager.lastRunCount = 0;
	}
	public void addLastRunCount() {
		InGameManager.lastRunCount++;
	}
	public static int lastRunCount;
	
}
