/*
 * Drives the lottery wheel popup. On each Show it finds its widgets by scene path, lays out eight
 * prize sprites around the wheel, and fills icons, daily-task rows and the stage goal from
 * RollManager. A spin tweens the wheel to RollManager's target slot, then rolldone snaps it, opens
 * the result dialog and refreshes the roll count. With no rolls left, a spin offers three rolls
 * for 50 diamonds, which updates and saves NetModuleLocal.db.
 */
using UnityEngine;

public  class NewLotteryWindow : PopupWindow
{
	UISprite[] mTurnPlatePrize;
	UISprite[] IsComplete_Yes;
	UISprite[] IsComplete_No;
	UILabel[] mLotteryTaskDec;
	UILabel mMainDec;
	UILabel mMainReward;
	UILabel mMainLotteryTaskDec;
	UILabel mLotteryCount;
	GameObject mPrizeParent;
	bool running;

	/// <summary>
	/// Set in Awake, so it points at the most recently awakened instance.
	/// </summary>
	public static NewLotteryWindow Self = null;

	void Awake()
	{
		Self = this;
	}
	void Start()
	{
		base.Start();
	}
	public void Show()
	{
		base.Show();
		initPanel();
	}
	/// <summary>
	/// Besides closing, refreshes the lottery alert and, while GameSystem.Guide is set, opens
	/// CreateUserWindow.
	/// </summary>
	void Hide()
	{
		base.Hide();
		OutGameManager.Instance.LotteryAlert();
		if(GameSystem.Guide){
			CreateUserWindow.Self.Show();
		}
	}
	/// <summary>
	/// Finds every widget by absolute scene path, so a missing object makes the GetComponent call
	/// throw. Runs on each Show and ends with updateUI.
	/// </summary>
	void initPanel()
	{
		mPrizeParent = GameObject.Find("TopLayer/Anchor/NewLotteryWindow/Right/Turnplate/Turnplate_Pic/Turnplate_prize");
		mPrizeParent.transform.rotation = Quaternion.Euler(0, 0, 0);
		mTurnPlatePrize = new UISprite[8];
		for(int i = 0; i<mTurnPlatePrize.Length; i++)
		{
			// Each of Prize_01 to Prize_08 is reset, placed 93 units up, then swung 45*i degrees
			// around the wheel centre, so the eight fill the circle and Prize_03 sits at 90
			// degrees.
			var prizeSprite = GameObject.Find("TopLayer/Anchor/NewLotteryWindow/Right/Turnplate/Turnplate_Pic/Turnplate_prize/Prize_0" + (i+1)).GetComponent<UISprite>();
			mTurnPlatePrize[i] = prizeSprite;
			prizeSprite.transform.rotation = Quaternion.Euler(0, 0, 0);
			prizeSprite.transform.localPosition = new Vector3(0,93,0);
			prizeSprite.transform.RotateAround(mPrizeParent.transform.position, Vector3.back, 45*i);
		}
		mLotteryTaskDec = new UILabel[5];
		for(int i = 0; i<mLotteryTaskDec.Length; i++)
		{
			mLotteryTaskDec[i] = GameObject.Find("TopLayer/Anchor/NewLotteryWindow/LeftButtom/Lottery_dec/dec_0" + (i+1)+"/dec_label").GetComponent<UILabel>();
		}
		// The completion marks start hidden, and updateUI shows one per visible row.
		IsComplete_Yes = new UISprite[5];
		for(int i = 0; i<IsComplete_Yes.Length; i++)
		{
			IsComplete_Yes[i] = GameObject.Find("TopLayer/Anchor/NewLotteryWindow/LeftButtom/Lottery_dec/dec_0" + (i+1)+"/yes").GetComponent<UISprite>();
			IsComplete_Yes[i].enabled = false;
		}
		IsComplete_No = new UISprite[5];
		for(int i = 0; i<IsComplete_No.Length; i++)
		{
			IsComplete_No[i] = GameObject.Find("TopLayer/Anchor/NewLotteryWindow/LeftButtom/Lottery_dec/dec_0" + (i+1)+"/no").GetComponent<UISprite>();
			IsComplete_No[i].enabled = false;
		}
		mMainDec = GameObject.Find("TopLayer/Anchor/NewLotteryWindow/LeftTop/TopDec_Label").GetComponent<UILabel>();
		mMainReward = GameObject.Find("TopLayer/Anchor/NewLotteryWindow/LeftTop/TopReward_Label").GetComponent<UILabel>();
		mMainLotteryTaskDec = GameObject.Find("TopLayer/Anchor/NewLotteryWindow/LeftButtom/Lottery_dec").GetComponent<UILabel>();
		mLotteryCount = GameObject.Find("TopLayer/Anchor/NewLotteryWindow/Right/Turnplate/TurnPlate_btn/TurnPlate_Label").GetComponent<UILabel>();
		updateUI();
	}
	/// <summary>
	/// The analytics event is sent even when the spin is refused. With no rolls left, it offers a
	/// purchase instead of spinning.
	/// </summary>
	public void startRun()
	{
		ATMSdk.Instance.onEvent("v14_007_0");
		if(running){
			return;
		}
		if(NetModuleLocal.db.RollCountLeft <= 0){
			buyLottery();
			return;
		}
		running = true;
		updateUI();
		RollManager.Instance.startRun();
		// Full turns plus the target slot. Random.Range with ints excludes 8, so there are 4 to 7
		// negative turns. For example, 5 turns and targetIdx 3 give -1800 + 135 = -1665 degrees.
		int rotate = -Random.Range(4,8) * 360 + RollManager.Instance.targetIdx * 45; 
		Debug.Log("rotate=" +rotate);
		// The 2-second tween calls rolldone on this GameObject when it ends, and running stays
		// true until then.
		iTween.RotateAdd(mPrizeParent, iTween.Hash("amount",new Vector3(0,0,rotate),"time",2,"oncomplete","rolldone","oncompletetarget",this.gameObject));
	}
	/// <summary>
	/// iTween calls this by name, so the name must match the oncomplete value.
	/// </summary>
	public void rolldone()
	{
		var r = mPrizeParent.transform.rotation.eulerAngles;
		// Snaps the wheel onto the nearest 45° slot boundary. For example, 93° becomes 90° and
		// 134.99° becomes 135°.
		mPrizeParent.transform.rotation = Quaternion.Euler(0,0,Mathf.Round(r.z/45)*45);
		RollManager.Instance.openResultDialog();
		running = false;
		updateRollLeft();
	}
	public void updateUI()
	{
		RollManager.Instance.initPanelData();
		RollManager.Instance.checkDailyTarget();
		updateRollLeft();
		// mReward may hold at most eight entries, one per prize sprite. Each icon's sprite name is
		// turnplate_icon plus the reward id.
		for(int i = 0; i<RollManager.Instance.mReward.Count; i++)
		{
			RollManager.RMData rewardData = RollManager.Instance.mReward[i];
			UISprite prize = mTurnPlatePrize[i];
			prize.spriteName = "turnplate_icon" + rewardData.id;
		}	
		mPrizeParent.transform.rotation = Quaternion.Euler(0,0,0);
		var dailyList = RollManager.Instance.getDailyList(false);
		// The number of rows shown is the smallest of RollUpLimit, 5 and the count of daily goals,
		// so a limit of 7 with 3 goals shows 3. Rows past that keep their previous text and hidden
		// marks.
		int total = (int)NetModuleLocal.db.RollUpLimit;
		if(total > 5) total = 5;
		if(total> dailyList.Count) total = dailyList.Count;
		for(int i = 0; i<total; i++)
		{
			RollManager.RMDailyData goal = dailyList[i];
			UILabel text = mLotteryTaskDec[i];
			UISprite yes = IsComplete_Yes[i];
			UISprite no = IsComplete_No[i];
			text.text = goal.desc;
			// State 1 shows the yes mark, and any other state shows the no mark.
			if(goal.state == 1)
			{
				yes.enabled = true;
				no.enabled = false;
			}
			else
			{
				no.enabled = true;
				yes.enabled = false;
			}
		}
		RollManager.RMStageData stageTarget = RollManager.Instance.getCurStageTarget();
		mMainDec.text = stageTarget.desc;
		// With an id of 0 or below, the reward label keeps its previous text.
		if(stageTarget.id>0)
			mMainReward.text = stageTarget.rewardDesc;
	}

	public void updateRollLeft()
	{
		mLotteryCount.text = string.Empty + NetModuleLocal.db.RollCountLeft;
	}	

	/// <summary>
	/// Confirming spends 50 diamonds for 3 rolls. The affordability check reads
	/// Account.Instance.Cash, while the deduction is made on NetModuleLocal.db.NumDiamonds, pushed
	/// to Account through SetDiamond and saved with the new roll count.
	/// </summary>
	public void buyLottery()
	{
		ATMSdk.Instance.onEvent("v14_012_0");
		SysDlg_YesNo.Push(	"花费50钻石购买3次抽奖机会？",
			string.Empty,
			"确定", 
			() => 
			{
			const int needD = 50;
			const int getCnt = 3;
			if(needD > Account.Instance.Cash)
			{
				// When diamonds are short, points the player to the gem shop and closes this
				// window without changing any data.
				MessageWindow.Self.Show("通知", StringTable.Get(349), OutGameManager.Instance.gameObject, "GoGemShop", -30, "button_font_buy");
				Hide();
				return;
			}
			NetModuleLocal.db.NumDiamonds -= needD;
			Account.Instance.SetDiamond(NetModuleLocal.db.NumDiamonds);
			NetModuleLocal.db.RollCountLeft+=getCnt;
			NetModuleLocal.db.Save();
			updateRollLeft();
			OutGameManager.Instance.SetCash();
		},
			"算了"
		);
	}
}
