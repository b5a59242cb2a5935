/*
 * Computes the end-of-run score, coins and experience from the session, character skills, ability
 * levels, VIP state and one-shot boosters, then reports them and animates the result panel.
 * ReqPlayResult is the entry point: it resets the skill bonuses and runs CalcScore, CalcCoin and
 * CalcXP in that order. In experimental mode it then shows the panel directly; otherwise it sends
 * a PlayResultReq and updates local records. ShowImpl fills the labels, records new high scores
 * and starts the tweens and the score count-up. Ok then walks a chain of follow-up windows before
 * leaving the game, and other windows call back into Ok through Self.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ResultWindow : MonoBehaviour
{
	public static ResultWindow Self = null;
	
	
	//结果界面综合得分
	AHInt mScore = 0;
	//结果界面藤蔓得分
	AHInt mTailerScore = 0;
	//结果界面等级加分
	AHInt mLevelBonusScore = 0;
	//结果界面被动加分(角色技能)
	AHInt mAddScore = 0;
	//所有得分
	AHInt mTotalScore = 0;
	
	//金币数
	AHInt mCoin = 0;
	
	//技能加金币
	AHInt mAddCoin = 0;
	
	//经验数
	AHInt mXP = 0;
	
	//最终加经验
	AHInt mAddXP = 0;
	//总经验
	AHInt mTotalXP = 0;
	//最终获得金币
	public static AHInt mTotalCoin = 0;
	
	/// <summary>
	/// Only the values 1, 2 or 3 show the rank emblem in ShowImpl.
	/// </summary>
	public int mRank = 4;
	
	private UILabel mHighScore;
	public UILabel mScoreLabel;
	private UILabel mLevelBonusLabel;
	private UILabel mLevelBonusCountLabel;
	private UILabel mTailerCountLabel;
	private UILabel mTailerScoreLabel;
	private UILabel mXPLabel;
	private UILabel mCoinLabel;
	private UILabel mTranscendLabel;
	
	private UITweener[] mShowTweeners;
	private UITweener[] mTextTweeners;
	
	private GameObject mRankRoot;
	private UISprite mRankIcon;
	private UITweener[] mRankTweeners;
	
	private GameObject mResultWindowBack;
	
	private GameObject mFX;
	
	private UIButton[] mBoastBtn;
	private UILabel[] mScoresLabel;
	
	//最高图标
	GameObject mHighIcon;
	/// <summary>
	/// Set in ShowImpl when the run beats the stored high score, and consumed by Ok to open the
	/// best-score window.
	/// </summary>
	public bool mMyBast;
	public bool mWeeklyBest;
	public bool mLevelUp;
	
	public bool mRankUp;
	public bool mMyWeeklyRankingChanged;
	// VIP激活
	GameObject mVipOff;
	GameObject mVipOn;
	
	void Start()
	{
		Transform t = transform;

		// The panel's own tweeners start disabled; ShowImpl replays them forwards and Hide plays
		// them backwards.
		mShowTweeners = GetComponents<UITweener>();
		for (int i=0; i<mShowTweeners.Length; ++i)
		{
			mShowTweeners[i].enabled = false;
		}
		
		// GetComponents returns every UIButton on that one object, and experimental mode disables
		// all of them but the first.
		mBoastBtn = t.FindChild("Button1").GetComponents<UIButton>();
		
		mHighScore = t.FindChild("label/HighScore").GetComponent<UILabel>();
		mScoreLabel = t.FindChild("Score").GetComponent<UILabel>();
		mLevelBonusLabel = t.FindChild("LevelBonus").GetComponent<UILabel>();
		mLevelBonusCountLabel = t.FindChild("LevelBonusCount").GetComponent<UILabel>();
		mTailerCountLabel = t.FindChild("TailerCount").GetComponent<UILabel>();
		mTailerScoreLabel = t.FindChild("TailerScore").GetComponent<UILabel>();
		mXPLabel = t.FindChild("label/XP").GetComponent<UILabel>();
		mCoinLabel = t.FindChild("label/Coin").GetComponent<UILabel>();

		mRankRoot = t.FindChild("Rank").gameObject;
		mRankIcon = t.FindChild("Rank/Icon/icon").GetComponent<UISprite>();
		mRankTweeners = mRankRoot.GetComponentsInChildren<UITweener>();
		mRankRoot.SetActive(false);

		// GameObject.Find only returns active objects, so these must be active when Start runs.
		// After that they are kept in fields and toggled directly.
		mResultWindowBack = GameObject.Find("ResultWindowBack");
		mResultWindowBack.SetActive(false);
		
		mHighIcon = GameObject.Find ("highicon");
		mVipOff = GameObject.Find("vipoff");
		mVipOn = GameObject.Find ("vipon");
		
		// ShowImpl resets and plays all three, so each of these components must exist on its
		// label.
		mTextTweeners = new UITweener[3];
		mTextTweeners[0] = mScoreLabel.GetComponent<TweenScale>();
		mTextTweeners[1] = mScoreLabel.GetComponent<TweenAlpha>();
		mTextTweeners[2] = mLevelBonusLabel.GetComponent<TweenPosition>();

		mScoresLabel = new UILabel[3];
		mScoresLabel[0] = t.FindChild("label/scores/l1").GetComponent<UILabel>();
		mScoresLabel[1] = t.FindChild("label/scores/l2").GetComponent<UILabel>();
		mScoresLabel[2] = t.FindChild("label/scores/l3").GetComponent<UILabel>();
		
		mTranscendLabel = t.FindChild("label/aa").GetComponent<UILabel>();

		// The gate effect is only looked up outside the tutorial, and ShowFX and Hide check the
		// same flag before using it.
		if( !InGameManager.Self.IsTutorial )
		{
			mFX = t.FindChild("obj_gate_tailer_counter").gameObject;
			mFX.SetActive(false);
		}
		
		for (int i=0; i<mTextTweeners.Length; ++i)
		{
			mTextTweeners[i].enabled = false;
		}
		
		Self = this;
		// Self is published before hiding, so other windows can reach the panel while it is
		// inactive.
		HideTrue();
	}

	void CalcScore(SysTable.LEVEL levelData)
	{
		SysTable.AVILITY data = SysTable.Get<SysTable.AVILITY>(Account.Instance.PointUpLv);

		int firstScore = 0;
		// With walk-tag, the first character's share is its FirstScore and the rest of the session
		// score goes to the tag character. Otherwise the whole score is the first share.
		firstScore = Character.Self.UseWalktag ? (int)Character.Self.FirstScore : InGameManager.Self.Score;

		int afterScore = 0;

		//1:单一玩家:起始加分
		if (Account.Instance.SelectCharacter.Skill.ID == 1)
		{
			// Skill 1 gives a flat bonus. Skill 20 gives the skill value as a fraction of that
			// character's own share, rounded up.
			mAddScore = (int)Account.Instance.SelectCharacter.Skill.GetValue(Account.Instance.SelectCharacter.SkillLevel);
		}
		//20:单一玩家:boss分加成
		else if (Account.Instance.SelectCharacter.Skill.ID == 20)
		{
			mAddScore = Mathf.CeilToInt(firstScore * Account.Instance.SelectCharacter.Skill.GetValue(Account.Instance.SelectCharacter.SkillLevel));
		}

		if (Character.Self.UseWalktag && Account.Instance.SelectWalkTagCharacter != null)
		{
			afterScore = InGameManager.Self.Score - firstScore;
			if (Account.Instance.SelectWalkTagCharacter.Skill.ID == 1)
			{
				mAddScore += (int)Account.Instance.SelectWalkTagCharacter.Skill.GetValue(Account.Instance.SelectWalkTagCharacter.SkillLevel);
			}
			//20:单一玩家:boss分加成
			else if (Account.Instance.SelectWalkTagCharacter.Skill.ID == 20)
			{
				mAddScore += Mathf.CeilToInt(afterScore * Account.Instance.SelectWalkTagCharacter.Skill.GetValue(Account.Instance.SelectWalkTagCharacter.SkillLevel));
			}
		}
		
		mScore = firstScore+afterScore;
		// For example, firstScore 10,000 with PointUp 0.2 gives 12,000, Lvbonus 5 gives 600 and 3
		// tailers give 3,000. With no skill bonus the total is 15,600, and VIP adds 1,560 for
		// 17,160.
		mScore += Mathf.CeilToInt(mScore*data.PointUp);
		mTailerScore = InGameManager.Self.TailerCount * 1000;
		mLevelBonusScore = Mathf.CeilToInt(mScore * levelData.Lvbonus * 0.01f);

		// VIP加分
		mTotalScore = (mScore + mLevelBonusScore + mAddScore + mTailerScore);
		
		if( SRUserData.Instance.mIsVIP != 0 )
		{
			mTotalScore += Mathf.CeilToInt(mTotalScore * 0.1f);
		}

		// The breakdown labels show the parts before the VIP bonus; the random booster below
		// changes only the total.
		mScoresLabel[0].text = string.Format("{0:N0}", mScore);
		mScoresLabel[1].text = string.Format("{0:N0}", mLevelBonusScore);
		mScoresLabel[2].text = string.Format("{0:N0}", mTailerScore);

		// A score booster multiplies the total by its skill value once. It is consumed by clearing
		// RandomBoosterSid, so CalcCoin then sees no booster.
		if(Account.Instance.RandomBoosterSid > 0)
		{
			var randomBoost = SysTable.Get<SysTable.RANDOMBOOSTER>(Account.Instance.RandomBoosterSid);
			if(randomBoost.SourceFile == 1 && randomBoost.CharacterSkill.ID == 20)
			{
				mTotalScore += Mathf.CeilToInt((int)mTotalScore * randomBoost.CharacterSkill.GetValue(randomBoost.SkillLv));
				Account.Instance.RandomBoosterSid = 0;
			}
		}

		// A non-null slot means the total passed a friend; the slot is handed to RankingUpWindow
		// for its Show.
		LBSlot rand = SRUserData.Instance.checkFriendRand((int)mTotalScore);
		if(rand != null)
		{
			mRankUp = true;
			RankingUpWindow.Instance.fInfo = rand;
		}
		// end VIP加分
	}
	
	void CalcCoin(SysTable.LEVEL levelData)
	{
		var beforeCoin = 0;
		if(Character.Self.UseWalktag)
		{
			// Coins split the same way as score: FirstCoin before the tag switch, and the
			// remainder after it.
			beforeCoin = (int)Character.Self.FirstCoin;
		}
		else
		{
			beforeCoin = InGameManager.Self.Coin;
		}
		
		var afterCoin = 0;
		if (Account.Instance.SelectCharacter.Skill.ID == 4)
		{
			mAddCoin = Mathf.CeilToInt(
				beforeCoin* Account.Instance.SelectCharacter.Skill.GetValue(Account.Instance.SelectCharacter.SkillLevel));
		}
		
		// A character with data ID 13 earns an extra 10% of its own share, on top of any skill 4
		// bonus.
		if(Account.Instance.SelectCharacter.Data.ID == 13)
		{
			mAddCoin += Mathf.CeilToInt(beforeCoin*0.1f);
		}
		
		if(Character.Self.UseWalktag && Account.Instance.SelectWalkTagCharacter != null)
		{
			afterCoin = (int)(InGameManager.Self.Coin-Character.Self.FirstCoin);
			if (Account.Instance.SelectWalkTagCharacter.Skill.ID == 4)
			{
				mAddCoin += Mathf.CeilToInt(afterCoin* Account.Instance.SelectWalkTagCharacter.Skill.GetValue(Account.Instance.SelectWalkTagCharacter.SkillLevel));
			}
			
			if(Account.Instance.SelectWalkTagCharacter.Data.ID == 13)
			{
				mAddCoin += Mathf.CeilToInt(afterCoin*0.1f);
			}
		}
		
		mCoin = beforeCoin + afterCoin;

		// The VIP 15% applies only to collected coins, before the skill bonus is added. For
		// example, 200 coins with character 13 gives 200+30 = 230, plus 20, so 250, and a matching
		// coin booster doubles that to 500.
		if( SRUserData.Instance.mIsVIP != 0 )
		{
			mCoin += Mathf.CeilToInt( ((int)mCoin) * 0.15f ) ;
		}
		
		mTotalCoin = mCoin + mAddCoin;

		if(Account.Instance.RandomBoosterSid > 0)
		{
			var randomBoost = SysTable.Get<SysTable.RANDOMBOOSTER>(Account.Instance.RandomBoosterSid);
			if(randomBoost.SourceFile == 3 && randomBoost.ID == 10)
			{
				mTotalCoin *= 2;
				Account.Instance.RandomBoosterSid = 0;
			}
		}
	}
	
	void CalcXP(SysTable.LEVEL levelData)
	{	
		SysTable.AVILITY data = SysTable.Get<SysTable.AVILITY>(Account.Instance.XpUpLv);
		var beforeXP = 0;
		
		if(Character.Self.UseWalktag)
		{
			// Experience is 10 per second of play time, split at the tag switch: 30.5 s gives 305.
			beforeXP = (int)(Character.Self.FirstTime*10.0f);
		}
		else
		{
			beforeXP = (int)(InGameManager.Self.PlayTime*10.0f);
		}
		
		var afterXP = 0;
		if (Account.Instance.SelectCharacter.Skill.ID == 2)
		{
			mAddXP = (int)(Account.Instance.SelectCharacter.Skill.GetValue(Account.Instance.SelectCharacter.SkillLevel));
		}
		else if (Account.Instance.SelectCharacter.Skill.ID == 7)
		{
			mAddXP = Mathf.CeilToInt(beforeXP * Account.Instance.SelectCharacter.Skill.GetValue(Account.Instance.SelectCharacter.SkillLevel));
		}

		if (Character.Self.UseWalktag && Account.Instance.SelectWalkTagCharacter != null)
		{
			afterXP = (int)((InGameManager.Self.PlayTime-Character.Self.FirstTime)*10.0f);
			if (Account.Instance.SelectWalkTagCharacter.Skill.ID == 2)
			{
				mAddXP += (int)Account.Instance.SelectWalkTagCharacter.Skill.GetValue(Account.Instance.SelectWalkTagCharacter.SkillLevel);
			}
			else if (Account.Instance.SelectWalkTagCharacter.Skill.ID == 7)
			{
				mAddXP += Mathf.CeilToInt(afterXP * Account.Instance.SelectWalkTagCharacter.Skill.GetValue(Account.Instance.SelectWalkTagCharacter.SkillLevel));
			}
		}
		
		mXP = beforeXP + afterXP;
		
		// Ability XpUp scales base experience, rounded up: 305 at 0.1 gives 305+31 = 336. Skill 2
		// adds a flat amount and skill 7 adds a fraction of each share.
		mXP += Mathf.CeilToInt(mXP*data.XpUp);
		
		mTotalXP = mXP + mAddXP;
		
		// The experience item doubles the final total once and counts its use in the play result.
		// It is then cleared so the next run does not reuse it.
		if(Account.Instance.UseExpUpBoostItem)
		{
			InGameManager.Self.mPlayResult.useExpAddItem++;
			Account.Instance.UseExpUpBoostItem = false;
			mTotalXP *= 2;
		}
	}
	
	public void ReqPlayResult()
	{
		SysTable.LEVEL levelData = SysTable.Get<SysTable.LEVEL>(Account.Instance.Level);

		// The tag character's bonuses are added with +=, so these must start at zero for each run.
		mAddScore = 0;
		mAddCoin = 0;
		mAddXP = 0;
		// Order matters: CalcScore may clear RandomBoosterSid before CalcCoin reads it.
		CalcScore(levelData);
		CalcCoin(levelData);
		CalcXP(levelData);
		
		mLevelBonusCountLabel.text = string.Format("x{0:N0}%", levelData.Lvbonus);
		mTailerCountLabel.text = string.Format("x{0:N0}마리", InGameManager.Self.TailerCount);
		mTailerScoreLabel.text = string.Format("{0:N0}",(int)mTailerScore);
		
		mResultWindowBack.SetActive(true);
		
		// Experimental mode skips the request and the local bookkeeping, and shows the panel at
		// once.
		if(GameSystem.isExperimentalMode)
		{
			Self.Show();
		}
		else
		{
			// Each reported value is floored at 0, so a negative total is sent as 0.
			Protocol.Protocol protocol = new PlayResultReq
			{
					Coin = Mathf.Max((int)mTotalCoin, 0),
					Exp = Mathf.Max((int)mTotalXP, 0),
					Score = Mathf.Max((int)mTotalScore, 0),
					eventCandyID = Mathf.Max(0, (int)InGameManager.Self.EventCandyID), //0값인 경우 에러발생으로 인한 최소값 0
					eventCandyCount = Mathf.Max(0, (int)InGameManager.Self.EventCandyCount),
					NumSavedTailers = Mathf.Max(InGameManager.Self.TailerCount, 0),
			};
			var r = InGameManager.Self.mPlayResult;
			r.playGame++;
			r.getCoin = mTotalCoin;
			r.score = mTotalScore;
			r.getCandyFairy = InGameManager.Self.TailerCount;

			// The updated play result feeds the daily targets and the boss check before the
			// request is sent.
			NetModuleLocal.db.processRollDailyTarget(r);
			RollManager.Instance.checkBeatGirl(InGameManager.Self.mPlayResult.killBoss.v);
			RollManager.Instance.checkDailyTarget();
			

			// Tailers are added to the local total only from level 5, and coins to the main task
			// tally only from level 4. Each is saved right away.
			if(Account.Instance.Level >= 5)
			{
				NetModuleLocal.db.TailCount+= InGameManager.Self.TailerCount;
				NetModuleLocal.db.Save();
			}


			if(Account.Instance.Level >= 4)
			{
				NetModuleLocal.db.Maintaskcoin += (int)mTotalCoin;
				NetModuleLocal.db.Save();
			}
			// The lobby's PLAY_SCORE events read this run's score.
			AHPlayerPrefs.SetInt("LastPlayScore", Mathf.Max((int)mTotalScore, 0));
			NetReqWindow.Request(protocol, NetReqWindow.Self.OnPlayResult, true);
			NetModuleLocal.db.AddLotteryPoint(NetLocalDB.eGetLotteryType.FinGame, 10);
		}
		
		CCSound.SetSmoothVolume("$MainBGM$", 0.25f, 0.1f, 0f);
		CCSound.StopInGroup("loopedsfx", 0f, 0f);
		
		mReqTime = Time.realtimeSinceStartup;
	}
	
	IEnumerator ShowFX()
	{
		yield return new WaitForSeconds(0.5f);
		
		mFX.SetActive(true);
	}
	
	IEnumerator ShowWindw(float time)
	{
		// A negative delay is treated as zero.
		if(time < 0.0f)
		{
			time = 0.0f;
		}
		
		// WaitForSeconds runs on scaled time, so with a time scale of zero the wait would never
		// finish.
		if(Time.timeScale <= 0.0f)
			Time.timeScale = 1.0f;
		
		yield return new WaitForSeconds(time);
		
		ShowImpl();
	}
	
	public void Show()
	{

		ShowImpl();
	}
	
	float mReqTime = 0;
	
	public void ShowImpl()
	{
		CCSound.Play ( "r_score", 1f, 1f, 0.0f, 0f, 0f);
		mVipOff.SetActive(false);
		mVipOn.SetActive(false);
		if( SRUserData.Instance.mIsVIP == 0)		
		{
			mVipOff.SetActive(true);
		}
		else
		{
			mVipOn.SetActive(true);
		}
		
		
		mHighScore.text = "0";
		mScoreLabel.text = "0";
		mXPLabel.text = "0";
		mCoinLabel.text = "0";
		
		for (int i=0; i<mShowTweeners.Length; ++i)
		{
			mShowTweeners[i].Reset();
			// Clearing the callback stops a HideTrue left by an earlier Hide from closing the
			// panel at the end of the show tween.
			mShowTweeners[i].callWhenFinished = string.Empty;
			mShowTweeners[i].Play(true);
		}

		gameObject.SetActive(true);
		
		if( !InGameManager.Self.IsTutorial )
		{
			StartCoroutine(ShowFX());
		}
		
		transform.localPosition = new Vector3(0,0,-30);
		
		mMyBast = false;
		// Beating the stored high score updates it, shows the high icon and sets mMyBast for Ok.
		if(Account.Instance.HighScore < (int)mTotalScore)
		{
			Account.Instance.HighScore = (int)mTotalScore;
			
			mMyBast = true;
			mHighIcon.SetActive(true);
		}
		else
		{
			mHighIcon.SetActive(false);
		}
		RollManager.Instance.checkHighScore();
		mWeeklyBest = false;
		if(Account.Instance.WeeklyHighscore < (int)mTotalScore)
		{
			Account.Instance.WeeklyHighscore = (int)mTotalScore;
		}
		
		mHighScore.text = string.Format("{0:N0}", Account.Instance.HighScore);
		mLevelBonusLabel.text = string.Format("{0:N0}", (int)mLevelBonusScore);
		mXPLabel.text = string.Format("{0:N0}", (int)mTotalXP);
		
		if(!InGameManager.dcoin)
		{
			InGameManager.dcoin = true;
		}
		
		mCoinLabel.text = string.Format("{0:N0}", (int)mTotalCoin);
		
		mScoreLabel.text = string.Format("{0:N0}", (int)mScore);
		// The percentage grows with the score in bands. A score of 5,000 gives
		// round(20+5000/9999*10) = 25%, and 50,000 gives round(30+0.5*30) = 45%. Scores of exactly
		// 0, 10,000, 100,000, 300,000 or 1,000,000 match no branch and leave the label's previous
		// text.
		if (mScore>0 && mScore<10000)
		{
			mTranscendLabel.text = "[ff8800]恭喜您超越了全国[ff0000]"+(Mathf.Round((20+((int)mScore/9999.0f)*10)))+"%[ff8800]的玩家";
			
		}
		else if (mScore>10000 && mScore<100000)
		{
			mTranscendLabel.text = "[ff8800]恭喜您超越了全国[ff0000]"+(Mathf.Round((30+((int)mScore/99999.0f)*30)))+"%[ff8800]的玩家";
		}
		else if (mScore>100000 && mScore<300000)
		{
			mTranscendLabel.text = "[ff8800]恭喜您超越了全国[ff0000]"+(Mathf.Round((60+((int)mScore/299999.0f)*20)))+"%[ff8800]的玩家";
		}
		else if (mScore>300000 && mScore<1000000)
		{
			mTranscendLabel.text = "[ff8800]恭喜您超越了全国[ff0000]"+(Mathf.Round((80+((int)mScore/999999.0f)*19)))+"%[ff8800]的玩家";
		}
		else if (mScore>1000000)
		{
			mTranscendLabel.text = "[ff8800]恭喜您超越了全国[ff0000]"+99+"%[ff8800]的玩家";
		}
		
			
		for (int i=0; i<mTextTweeners.Length; ++i)
		{
			mTextTweeners[i].Reset();
			mTextTweeners[i].Play(true);
		}

		if (mRank == 1 || mRank == 2 || mRank == 3)
		{
			CCSound.Play ( "r_emblem", 1f, 1f, 0.0f , 0f, 0f);
			mRankRoot.SetActive(true);
			// The sprite name ends in the rank digit, for example "result_rank icon02".
			mRankIcon.spriteName = "result_rank icon0" + mRank;
			mRankIcon.MakePixelPerfect();
			for (int i=0; i<mRankTweeners.Length; ++i)
			{
				mRankTweeners[i].Reset();
				mRankTweeners[i].Play(true);
			}
		}
		StartCoroutine(Run());
		if(GameSystem.isExperimentalMode)
		{
			for(int i = 1 ; i < mBoastBtn.Length; ++i)
				mBoastBtn[i].isEnabled = false;
		}
		else
		{
			if(!InGameManager.Self.IsTutorial)
			{
				transform.FindChild("DemoTextRoot").gameObject.SetActive(false);
			}
		}
	}
	
	
	IEnumerator Run()
	{
		// After 1.5 s, the score label counts up from the base score to the total over about one
		// second.
		yield return new WaitForSeconds(1.5f);
	
		
		float time = 0.0f;
		while(true)
		{
			float t = time/1.0f;
			// Mathf.Lerp clamps its factor to 1, so the last pass, made once time is past 1, shows
			// exactly the total.
			mScoreLabel.text = string.Format("{0:N0}", (int)Mathf.Lerp((int)mScore, (int)mTotalScore, time));
	
			
			if(t > 1.0f)
			{
				break;
			}
			else
			{
				time += Time.deltaTime;
				yield return null;
			}
		}
	}
	
	private void HideTrue()
	{
		gameObject.SetActive(false);
	}
	
	private void Hide()
	{
	
		if( !InGameManager.Self.IsTutorial )
		{
			mFX.SetActive(false);
		}

		// All show tweeners play backwards, but only the first carries the HideTrue callback, so
		// the panel closes when that one finishes.
		for (int i=0; i<mShowTweeners.Length; ++i)
		{
			mShowTweeners[i].Play(false);
		}
		
		mShowTweeners[0].callWhenFinished = "HideTrue";
		
		TweenAlpha ta = gameObject.AddComponent<TweenAlpha>();
		ta.method = UITweener.Method.EaseInOut;
		ta.delay = 0.0f;
		ta.duration = 0.3f;
		ta.from = 1f;
		ta.to = 0.0f;
		ta.Reset();
		ta.Play (true);
	}
	
	private void Boast()
	{
		Hide();
		mWeeklyBest = false;
		// The weekly best window receives the final total.
		WeeklyBestWindow.Self.Show((int)mTotalScore);
		CCSound.Play ( "r_bestscoreweek", 1f, 1f, 0.0f , 0f, 0f);
	}
	
	public void Ok()
	{
		// Experimental mode leaves at once, without the follow-up windows.
		if(GameSystem.isExperimentalMode)
		{
			InGameManager.Self.GoOutGame(false);
			return;
		}
		Hide();
		ATMSdk.Instance.onEvent("click_16");
		// Each follow-up window leads back into Ok, and each call consumes one pending flag: the
		// best score first, then the level-up. With no flags left, the game is exited.
		if(mMyBast)
		{
			mMyBast = false;
			MyBestWindow.Self.Show();
			CCSound.Play ( "r_bestscoretotal", 1f, 1f, 0.0f , 0f, 0f);
		}
		else if(mLevelUp)
		{
			mLevelUp = false;
			LevelUpWindow.Self.Show();
			
			RollManager.Instance.checkLevel();
			CCSound.Play ( "r_levelup", 1f, 1f, 0.0f , 0f, 0f);
		}
		else
		{
			
			InGameManager.Self.GoOutGame(false);
		}
	}
}
