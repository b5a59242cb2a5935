/*
 * Keeps one persistent copy of the signed-in player's server-side data and turns server JSON
 * replies into in-memory lists for leaderboards, mail, tasks, attendance rewards, notices and
 * activity tickets. Most callbacks take reply text, parse it with LitJson, and act only when "ret"
 * is 1000. Several of them also write into the local store NetModuleLocal.db and save it. Reward
 * grants go through AddItemByGiftID or AddBoosterItem, which change db counts, after which
 * FlushUIData copies the new totals into Account and OutGameManager. Awake must run first, because
 * it creates the lists the callbacks clear and fill.
 */
using System;
using static SysTable;
using UnityEngine;
using System.IO;
using System.Collections.Generic;
using LitJson;
using Random = UnityEngine.Random;

/// <summary>
/// Unity component used as a single instance that survives scene loads. Other code reaches it
/// through Instance.
/// </summary>
public class SRUserData : MonoBehaviour
{
    /// <summary>
    /// Set by the first Awake that finds no other live instance. Read through Instance.
    /// </summary>
    private static SRUserData instance;

    private static Dictionary<string, int> gt;

    public static SRUserData Instance
    {
        get { return instance; }
    }
	
	// 最高分数    
	public int mMaxScore;

    //  UserId
    public string m_sUserId;

    // UserDataId
    public string m_sUserDataId;

    // 游戏ID
    public string m_sUserGameId;

    // 头像ID
    public int m_sUserHeadId;

    // 是否VIP
    public int mIsVIP;

    /// <summary>
    /// Compared with friend uids in GetFriendLBDataFinc to drop the device friend from the friend
    /// leaderboard.
    /// </summary>
    public string DeviceId = string.Empty;

    // 被赠送体力好友列表
    public JsonData mGiveFriendLifeArr;

    // 系统公告详细信息
    public JsonData mSysNoticeDatas;

    // 是否显示系统公告
    public bool mbIsShowSysNotice = true;

    // 糖果池微糖列表
    public GiftPartnerData[] mGiftPartnerArr =
    {
        new GiftPartnerData(9, 8),
        new GiftPartnerData(18, 18)
    };

    // 好友排行榜数据
    public List<LBSlot> mFirendLBData;

    // 世界排行榜数据
    public List<LBSlot> mWorldLBData;

    // 甜心信箱
    public List<MailDataSlot> mSweetyMailData;

    // 好友请求信箱
    public List<FriendRequistSlot> mFriendMailData;

    // 系统信箱
    public List<MailDataSlot> mSystemMailData;

    // 每日任务信息
    public DailyTaskSlot mDeilyTaskData;

    // 系统任务
    public List<MainTaskSlot> mMainTaskData;

    // 活动劵信息
    public List<ActivityConfData> mActivityConfData;

    // 用户活动劵信息
    public List<UserActivityData> mUserActivityData;

    // 用户签到信息
    public UserAttendanceData mUserAttendanceData;

    // 用户签到信息
    public NewAttendanceData mNewAttendanceData;

    // 获得晶片
    public int mLotteryPoint
    {
        // No own storage: reads and writes go straight to the lottery-point record in the local
        // db, with the value cast to AHInt on write.
        set { NetModuleLocal.db.mLotteryPointNifo.mLotteryPoint = (AHInt)value; }
        get { return NetModuleLocal.db.mLotteryPointNifo.mLotteryPoint; }
    }

    // 每天排行榜
    public List<int> mhighscore;

    // 获得用户UserId
    public string UserId
    {
        set { this.m_sUserId = value; }
        get { return this.m_sUserId; }
    }

    // 获得用戶UserDataId
    public string UserDataId
    {
        set { this.m_sUserDataId = value; }
        get { return this.m_sUserDataId; }
    }

    // 获得用戶UserGameId
    public string UserGameId
    {
        // Writing also copies the id into the local db, so the value outlives this object.
        set
        {
            this.m_sUserGameId = value;
			NetModuleLocal.db.gameId = m_sUserGameId;
        }
        get
        {
            // With no id held in memory, for example after resetUserData, the id last saved
            // locally is returned instead.
            if (this.m_sUserGameId == null || this.m_sUserGameId == string.Empty)
            {
                return NetModuleLocal.db.gameId;
            }
            else
            {
                return this.m_sUserGameId;
            }
        }
    }

    // 获得用戶头像
    public int UserHeadId
    {
        set { this.m_sUserHeadId = value; }
        get { return this.m_sUserHeadId; }
    }

    //每天正规大礼包
    public List<AttendanceRewardArrs> mNormalAttendanceRewardData;

    //每天特殊码大礼包
    public List<TheCountDownArrs> mTheCountDownData;

    //领取码大礼包
    public List<AttendanceRewardArrs> mSpecialAttendanceRewardData;

    //厨师狂欢
    public int isspecial = 1;
    /// <summary>
    /// Best coin total shown on the player's own leaderboard row. GetSelfLBSlot refreshes it from
    /// player prefs.
    /// </summary>
    public int hc = 0;

    /// <summary>
    /// Lists are created here, not in field initialisers, so resetUserData and every callback can
    /// call Clear or Add on them without a null check.
    /// </summary>
    void Awake()
    {
        // DontDestroyOnLoad runs before the duplicate check, so a duplicate's whole GameObject is
        // destroyed, not only this component.
        DontDestroyOnLoad(gameObject);
        // 如果不是第一次进入游戏
        if (instance != null && instance != this)
        {
            // 切换Scene的时候，先把先前的那个Object调用Destroy方法，
            // 然后才生成下一个Object
            Destroy(gameObject);
        }
        else
        {
            // 表示第一次进入游戏，不去调用Destroy方法，表示该GameObject已经生成
            instance = this;
        }

        // This setup also runs on a duplicate before Unity removes it, because Destroy takes
        // effect only at the end of the frame.
        mFirendLBData = new List<LBSlot>();
        mWorldLBData = new List<LBSlot>();
        mSweetyMailData = new List<MailDataSlot>();
        mFriendMailData = new List<FriendRequistSlot>();
        mSystemMailData = new List<MailDataSlot>();
        mMainTaskData = new List<MainTaskSlot>();
        mActivityConfData = new List<ActivityConfData>();
        mUserActivityData = new List<UserActivityData>();
        mNormalAttendanceRewardData = new List<AttendanceRewardArrs>();
        mSpecialAttendanceRewardData = new List<AttendanceRewardArrs>();
        
        mSysNoticeDatas = null;
        mDeilyTaskData = null;
        mGiveFriendLifeArr = null;
        mUserAttendanceData = null;
    }

    /// <summary>
    /// 重置数据
    /// </summary>
    public void resetUserData()
    {
        mFirendLBData.Clear();
        mWorldLBData.Clear();
        mSweetyMailData.Clear();
        mFriendMailData.Clear();
        mSystemMailData.Clear();
        mMainTaskData.Clear();
        mActivityConfData.Clear();
        mUserActivityData.Clear();
        mSysNoticeDatas = null;
        mDeilyTaskData = null;
        mGiveFriendLifeArr = null;
        mUserAttendanceData = null;
		mMaxScore = 0;
		m_sUserId = null;
		// The game id is cleared only in memory. Until a new id is set, the UserGameId getter
		// falls back to the id saved in the local db.
		m_sUserGameId = null;
    }

    // 游戏结束通知服务器
    public void gamePlayFinishedCallBack(string _text)
    {
        // Null or empty text means no reply, so nothing changes.
        if (_text == null || _text == string.Empty) return;

        JsonData ret = JsonMapper.ToObject(_text);

        // Here the status is compared as an int. The other callbacks compare its string form with
        // "1000".
        if ((int)ret["ret"] != 1000) return;

        JsonData _data = ret["data"];
        mMaxScore = (int)_data["maxScore"];
        // Goes through the property, so the returned game id is also saved to the local db.
        UserGameId = _data["gameId"].ToString();
        UnityEngine.Debug.LogError("passMission returned gameId:" + UserGameId);
        int achieveCount = _data["achieveActivity"].Count;
        JsonData achieveActivityJsonData = _data["achieveActivity"];
        // The activity ticket list is replaced, not merged. The reply's "achieveActivity" array is
        // the full current set.
        mUserActivityData.Clear();
        for (int i = 0; i < achieveCount; i++)
        {
            // Each array element is serialised back to JSON and mapped onto UserActivityData by
            // field name.
            mUserActivityData.Add(JsonMapper.ToObject<UserActivityData>(achieveActivityJsonData[i].ToJson()));
        }
    }

    //获得活动劵
    public void gameGetActivityFinishedCallBack(JsonData _data)
    {
        mMaxScore = (int)_data["maxScore"];

        JsonData achieveActivityJsonData = _data["achieveActivity"];
        int achieveCount = achieveActivityJsonData.Count;

        mUserActivityData.Clear();
        for (int i = 0; i < achieveCount; i++)
        {
            mUserActivityData.Add(JsonMapper.ToObject<UserActivityData>(achieveActivityJsonData[i].ToJson()));
        }

        addActivityRewards(_data);
    }

    //用户初始化信息
    public void GetUserDataFinc(string _text)
    {
        if (_text == null) return;

        JsonData data = JsonMapper.ToObject(_text);

        if (data["ret"].ToString() == "1000")
        {
            UserGameId = data["data"]["gameId"].ToString();
            UserHeadId = (int)data["data"]["headIcon"];
            // The send-energy array is kept as raw JsonData for later lookups by userId.
            mGiveFriendLifeArr = data["data"]["sendPhyArray"];

            // The VIP value is the level number in gameVIP.lv, passed on to SaveInfoToDB as IsVip.
            int _isvip = (int)data["data"]["gameVIP"]["lv"];
            mMaxScore = (int)data["data"]["maxScore"];

            SetUserAttendanceData(data["data"]["seriesLogin"]);

            // New users stop here, so their freshly created local data is not replaced by the
            // server copy.
            if (GameSystem.isNewUser == 1)
            {
                return;
            }

            MyInfo info = NetModuleLocal.MakeMyInfo(data["data"]);
            SaveInfoToDB(_isvip, UserHeadId, (int)data["data"]["lotteryPoint"], info);
        }
    }

    /// <summary>
    /// 存储数据到本地
    /// </summary>
    /// <param name="_isvip"></param>
    /// <param name="headid"></param>
    /// <param name="lpoint"></param>
    /// <param name="info"></param>
    public void SaveInfoToDB(int _isvip, int headid, int lpoint, MyInfo info)
    {
        NetModuleLocal.db.IsVip = _isvip;
        NetModuleLocal.db.UserHeadId = headid;
        NetModuleLocal.db.tutorial = info.tutorial;
        
        NetModuleLocal.db.CcTimeLevel = info.CcTimeLevel;
        NetModuleLocal.db.Exp = info.Exp;
        NetModuleLocal.db.ExpUpLevel = info.ExpUpLevel;
        NetModuleLocal.db.FortunePoints = info.FortunePoints;
        NetModuleLocal.db.Highscore = info.Highscore;
        NetModuleLocal.db.Level = info.Level;
        NetModuleLocal.db.NextCharacterSid = info.NextCharacterSid;
        NetModuleLocal.db.Nickname = info.Nickname;
        NetModuleLocal.db.NumCoins = info.NumCoins;
        NetModuleLocal.db.NumDiamonds = info.NumDiamonds;
        UnityEngine.Debug.LogError("local NumEnergyCandies:"+NetModuleLocal.db.NumEnergyCandies+",server NumEnergyCandies:"+info.NumEnergyCandies);
        NetModuleLocal.db.PointUpLevel = info.PointUpLevel;
        NetModuleLocal.db.PowerUpLevel = info.PowerUpLevel;
        NetModuleLocal.db.Rank = info.Rank;
        
        NetModuleLocal.db.UsedCandymonLevel = info.UsedCandymonLevel;
        NetModuleLocal.db.UsedCandymonSid = info.UsedCandymonSid;
        NetModuleLocal.db.UsedCharacterLevel = info.UsedCharacterLevel;
        NetModuleLocal.db.UsedCharacterSid = info.UsedCharacterSid;
        NetModuleLocal.db.WeeklyHighscore = info.WeeklyHighscore;
        NetModuleLocal.db.SetLotteryPoint(lpoint);
        // Each inventory is cleared and rebuilt from the snapshot, so items that are missing on
        // the server disappear locally.
        NetModuleLocal.db.CharacterInven.Clear();
        
        for (int i = 0; i < info.CharacterInven.Count; i++)
        {
            NetModuleLocal.db.CharacterInven.Add(
                new NetLocalDB.CharacterInfo()
                {
                    Sid = info.CharacterInven[i].Sid,
                    Level = info.CharacterInven[i].Level
                });
        }

        NetModuleLocal.db.CandymonInven.Clear();
        for (int i = 0; i < info.CandymonInven.Count; i++)
        {
            NetLocalDB.CandymonInfo newCandymonInfo = new NetLocalDB.CandymonInfo();
            newCandymonInfo.Sid = info.CandymonInven[i].Sid;

            newCandymonInfo.Level = info.CandymonInven[i].Level;
            newCandymonInfo.GetDate = info.CandymonInven[i].GetDate;
            newCandymonInfo.UseCount = info.CandymonInven[i].UseCount;
            newCandymonInfo.UseDate = info.CandymonInven[i].UseDate;
            NetModuleLocal.db.CandymonInven.Add(newCandymonInfo);
        }

        NetModuleLocal.db.ItemInven.Clear();
        for (int i = 0; i < info.ItemInven.Items.Count; i++)
        {
            NetModuleLocal.db.ItemInven.Add(
                new NetLocalDB.ItemInfo() 
                { 
                    Sid = info.ItemInven.Items[i].Sid,
                    Count = info.ItemInven.Items[i].Count 
                });
        }
        // Set after the item loop from the same inventory object.
        NetModuleLocal.db.RandomBoosterItemSid = info.ItemInven.RandomBoosterSid;

        // One Save after all fields, so a half-written profile is never stored by this method.
        NetModuleLocal.db.Save();
    }
    /// <summary>
    /// Builds attendance state from the "seriesLogin" object. isSpecial is fixed at 1 whatever the
    /// server sends.
    /// </summary>
    public void SetUserAttendanceData(JsonData  _seriesLogin)
    {
        UserAttendanceData mData = new UserAttendanceData();
        mData.getDay = (int)_seriesLogin["getDay"];
        mData.cleanWeek = (int)_seriesLogin["cleanWeek"];
        mData.isSpecial = 1;
        mData.timestamp = (int)_seriesLogin["timestamp"];
        mUserAttendanceData = mData;
    }


    // 登陆成功获得活动劵列表
    public void GetActivityConfDataFinc(string _text)
    {
        if(_text == null) return;

        JsonData data = JsonMapper.ToObject(_text);
        if (data["ret"].ToString() == "1000")
        {
            JsonData dataArr = data["data"];
            mActivityConfData.Clear();
            for (int i = 0; i < dataArr.Count; i++)
            {
                ActivityConfData activityConfData = JsonMapper.ToObject<ActivityConfData>(dataArr[i].ToJson());
                mActivityConfData.Add(activityConfData);
            }
        }
    }
    /// <summary>
    /// Builds the leaderboard row for the local player from Account and this object. The friend
    /// board shows the weekly high score and the world board the all-time one. The coin value is
    /// the best seen so far: the stored best is kept in player prefs under "fc", or "fc_fast" in
    /// fast-iteration mode, and replaced when the last result is higher. For example, stored 500
    /// and ResultWindow.mTotalCoin 800 give 800, which is saved.
    /// </summary>
    public LBSlot GetSelfLBSlot(int rank, bool isFrirnd = true)
    {
        // 获得本人数据
        string suffix = "fc";
        if (GameSystem.fastIteration)
        {
            suffix += "_fast";
        }
        hc = AHPlayerPrefs.GetInt(suffix, 0);
        if (hc < ResultWindow.mTotalCoin)
        {
            hc = ResultWindow.mTotalCoin;
            AHPlayerPrefs.SetInt(suffix, hc);
        }
        
        LBSlot selfLBSlot = new LBSlot();
        selfLBSlot.uid = this.UserDataId;
        selfLBSlot.gameid = this.UserGameId;
        selfLBSlot.rank = rank;
        selfLBSlot.name = Account.Instance.MyInfo.Nickname;
        selfLBSlot.heroid = Account.Instance.SelectCharacter.Data.ID;
        selfLBSlot.herolv = Account.Instance.GetCharacterLv(selfLBSlot.heroid);
        selfLBSlot.candymonid = Account.Instance.SelectPartner.Data.ID;
        selfLBSlot.lv = Account.Instance.Level;
        selfLBSlot.highscore = isFrirnd == true ? Account.Instance.WeeklyHighscore : Account.Instance.HighScore;
        selfLBSlot.highcoin = hc;
        selfLBSlot.headIcon = Instance.UserHeadId;
        // Both dates are GetServerDate(0), the epoch shifted by eight hours.
        selfLBSlot.lastplay_date = GetServerDate(0);
        selfLBSlot.last_recv_energy_candy_date = GetServerDate(0);

        return selfLBSlot;
    }

    // 获得好友排行榜数据
    public void GetFriendLBDataFinc(string _text)
    {
        if (_text == null)
        {
            _text = NetModuleLocal.db.FriendLBData;
        }

        // 如果没有好友，只在排行榜第一位显示自己的数据
        if (_text == "0")
        {
            if (mFirendLBData.Count != 0)
            {
                mFirendLBData.Clear();
            }
            LBSlot selfLBSlot = GetSelfLBSlot(1, true);
            mFirendLBData.Add(selfLBSlot);
            NetModuleLocal.db.FriendLBData = _text;
            return;
        }

        JsonData data = JsonMapper.ToObject(_text);
        bool isAdd = false;
		mFirendLBData.Clear();
		JsonData dataArr = data;
        int rank = 0;
        LBSlot selfSlot = null;
        // At most seven friends are read.
        for (int i = 0; i < 7 && i < dataArr.Count; i++)
        {
            JsonData friendData = dataArr[i];
            LBSlot slot = new LBSlot();
            // Rank is advanced before the filters below, so the device-friend skip still uses up a
            // rank number, while the self-row branch gives it back.
            slot.rank = ++rank;
            slot.uid = friendData["userId"].ToString();
            slot.gameid = friendData["gameId"].ToString();
            // Missing fields fall back to an empty name or to 1 for each number.
            slot.name = friendData["gameName"] != null ? friendData["gameName"].ToString() : string.Empty;
            slot.heroid = friendData["curRole"]!=null? (int)friendData["curRole"] : 1;
            slot.herolv = friendData["roleLv"] != null ? (int)friendData["roleLv"] : 1;
            slot.candymonid = friendData["curPet"] != null ? (int)friendData["curPet"] : 1;
            slot.lv = friendData["gameLv"] != null ? (int)friendData["gameLv"] : 1;
            slot.highscore = friendData["score"] != null ? (int)friendData["score"] : 1;
            slot.highcoin = friendData["getMaxCoin"] != null ? (int)friendData["getMaxCoin"] : 1;
            slot.headIcon = friendData["headIcon"] != null ? (int)friendData["headIcon"] : 1;
            slot.lastplay_date = DateTime.Now;
            slot.last_recv_energy_candy_date = GetServerDate(0);
            if (mGiveFriendLifeArr != null)
            {
				for (int j = 0;j < mGiveFriendLifeArr.Count;j++)
				{
                    if (slot.uid == mGiveFriendLifeArr[j]["userId"].ToString())
                    {
                        // The matching send-energy entry's timestamp, in seconds, replaces the
                        // default date. Only the first match is used.
                        slot.last_recv_energy_candy_date = GetServerDate(long.Parse(mGiveFriendLifeArr[j]["timestamp"].ToString()));	
                        break;
                    }

                }
            }

			// 跳过设备好友
			if((int)GameSystem.userType != 0 && Instance.DeviceId == slot.uid) continue;
			
			// 保留自己以外的好友
			if (instance.UserGameId == slot.gameid)
			{
			    selfSlot = new LBSlot();
				selfSlot = slot;
				// The player's own server row takes no place on the board, so the counter is wound
				// back and the next friend reuses this rank.
				rank--;
			}
            else
            {
				// 判断当前玩家和本人的排名
                if (!isAdd && Account.Instance.WeeklyHighscore >= slot.highscore)
                {
                    isAdd = true;
                	// The self row takes the current rank and the friend moves down one. Example:
                	// with rank 2 here, self gets 2 and the friend 3.
                	LBSlot selfLBSlot = GetSelfLBSlot(rank,true);
					slot.rank = ++rank;
                    mFirendLBData.Add(selfLBSlot);
                }
				mFirendLBData.Add(slot);
            }
        }
        
        // The player's score beat no listed friend, so the self row goes last, one below the last
        // rank given out.
        if (!isAdd)
        {
            isAdd = true;
            LBSlot selfLBSlot = GetSelfLBSlot(rank + 1, true);
            mFirendLBData.Add(selfLBSlot);
        }
        // Stored even when parsed from the cached copy, so the cache always holds the last board
        // built.
        NetModuleLocal.db.FriendLBData = _text;
        NetModuleLocal.db.Save();
    }
    public void GetWorldLBData()
    {
    }
    /// <summary>
    /// Builds the world board locally. The reply text, or the cached copy when it is null, is only
    /// stored. Ranks and neighbour scores come from the saved high score, the VIP flag and
    /// UnityEngine.Random.
    /// </summary>
    public void GetWorldLBDataFinc(string _text)
    {
        mhighscore.Clear();
        
        if (_text == null)
        {
            _text = NetModuleLocal.db.WorldLBData;
        }

        LBSlot selfSlot = GetSelfLBSlot(1, true);

        mWorldLBData.Add(selfSlot);
        mWorldLBData.Clear();
        int headIcon = 0;
        // Starting rank. Only the bracket for scores up to 100,000 lowers it from this value. The
        // other brackets overwrite it.
        int myrank = 299999;
        int mycoin = 0;
        int myscore = 0;
        int rank = 0;
        int rank1 = 0;
        int num = 0;
        int num1 = 1;
        int num2 = 0;
        int num3 = 0;
        int thisrank = 0;
        // Non-VIP above 1,000,000: rank is 2000 minus one per 10,000 points over a million. For
        // 2,000,000 the offset is 100, giving rank 1900. Six neighbours fall in [score-50,000,
        // score) and one in [score, score+30,000), because the int Random.Range excludes its upper
        // bound.
        if (NetModuleLocal.db.Highscore>1000000 && NetModuleLocal.db.IsVip == 0)
        {
            num3 = 52000;
            int rankOffset = NetModuleLocal.db.Highscore;
            rankOffset = (rankOffset - 1000000)/10000;
            myrank = 2000 - rankOffset;
            for (int i = 0; i < 6; i++)
            {
                mhighscore.Add(Random.Range(NetModuleLocal.db.Highscore - 50000, NetModuleLocal.db.Highscore));
            }
            mhighscore.Add(Random.Range(NetModuleLocal.db.Highscore , NetModuleLocal.db.Highscore + 30000));
            mhighscore.Sort();
        }
        // VIP above 3,000,000: rank is 10 minus one per 500,000 points over three million, never
        // below 3. For 4,000,000 the rank is 8. For 10,000,000 the offset is 14, and the result of
        // -4 is raised to 3.
        if (NetModuleLocal.db.Highscore > 3000000 && NetModuleLocal.db.IsVip == 1)
        {
            num3 = 52010;
            int rankOffset = NetModuleLocal.db.Highscore;
            rankOffset = (rankOffset - 3000000)/500000;
            myrank = 10 - rankOffset;
            if (myrank <= 3) {
                myrank = 3;
            }
            for (int i = 0; i < 6; i++)
            {
                mhighscore.Add(Random.Range(3000000, NetModuleLocal.db.Highscore));
            }
            mhighscore.Add(Random.Range(NetModuleLocal.db.Highscore, NetModuleLocal.db.Highscore + 500000));
            mhighscore.Sort();
        }
        // VIP from just above 1,000,000 up to 3,000,000: rank is 2010 minus one per 1,000 points
        // over a million. For 2,000,000 the rank is 1010.
        if (NetModuleLocal.db.Highscore > 1000000 && NetModuleLocal.db.Highscore <= 3000000 && NetModuleLocal.db.IsVip == 1)
        {
            num3 = 52000;
            int rankOffset = NetModuleLocal.db.Highscore;
            rankOffset = (rankOffset - 1000000)/1000;
            myrank = 2000 - rankOffset + 10;
            for (int i = 0; i < 6; i++)
            {
                mhighscore.Add(Random.Range(NetModuleLocal.db.Highscore - 5000, NetModuleLocal.db.Highscore));
            }
            mhighscore.Add(Random.Range(NetModuleLocal.db.Highscore, NetModuleLocal.db.Highscore + 3000));
            mhighscore.Sort();
        }
        // Any player with 100,001 to 1,000,000: rank is 52,010 minus 5% of the score. For 500,000
        // the offset is 25,000, giving rank 27,010.
        if (NetModuleLocal.db.Highscore > 100000 && NetModuleLocal.db.Highscore <= 1000000) {
            num1 = 50000;
            int rankOffset = NetModuleLocal.db.Highscore;
            rankOffset = rankOffset*5/100;
            myrank = 50000 - rankOffset + 2010;
            for (int i = 0; i < 6; i++) {
                mhighscore.Add(Random.Range(NetModuleLocal.db.Highscore - 100, NetModuleLocal.db.Highscore));
            }
            mhighscore.Add(Random.Range(NetModuleLocal.db.Highscore, NetModuleLocal.db.Highscore + 60));
            mhighscore.Sort();
        }
        // Scores 0 to 100,000: 2.5 rank places per point come off the 299,999 start. For 40,000
        // that is 100,000, giving rank 199,999. Neighbour scores stay within 5 below and 3 above.
        if (NetModuleLocal.db.Highscore >= 0 && NetModuleLocal.db.Highscore <= 100000) {
            rank1 = 250000;
            int rankOffset = NetModuleLocal.db.Highscore;
            rankOffset = (rankOffset*25)/10;
            myrank -= rankOffset;
            for (int i = 0; i < 6; i++) {
                mhighscore.Add(Random.Range(NetModuleLocal.db.Highscore - 5, NetModuleLocal.db.Highscore));
            }
            mhighscore.Add(Random.Range(NetModuleLocal.db.Highscore, NetModuleLocal.db.Highscore + 3));
            mhighscore.Sort();
        }
        
        
        // Eight rows with consecutive ranks from myrank. Row 0 takes the highest generated score
        // (mhighscore[6]), row 1 is the player, and rows 2 to 7 take mhighscore[5] down to [0], so
        // the scores fall as the rank rises. When the saved high score is 0, every other row shows
        // 0.
        for (int i = 0; i < 8; i++)
        {
            LBSlot slot = new LBSlot();

            headIcon = Random.Range(1, 6);
            if (i == 0) {
                slot.uid = "1";
                slot.gameid = "1";
                slot.rank = myrank++; 
                slot.name = "1";
                slot.heroid = 0;
                slot.herolv = 0;
                slot.candymonid = 0;
                slot.lv = 0;
                if (NetModuleLocal.db.Highscore == 0)
                {
                    slot.highscore = 0;
                }
                else
                {
                    slot.highscore = mhighscore[6];
                }
                slot.highcoin = 1;
                slot.headIcon = headIcon;
                slot.lastplay_date = DateTime.Now;
                slot.last_recv_energy_candy_date = GetServerDate(0);
                num2--;
            }
            else if (i == 1)
            {
                slot.uid = "1";
                slot.gameid = "1";
                // The local db ranking is written after the increment. With myrank 1901 here, this
                // row shows 1901 and db.Ranking stores 1902.
                slot.rank = myrank++; 
                NetModuleLocal.db.Ranking = myrank;
                NetModuleLocal.db.Save();
                slot.name = NetModuleLocal.db.Nickname;
                slot.heroid = 1;
                slot.herolv = 1;
                slot.candymonid = 1;
                slot.lv = 1;
                slot.highscore = NetModuleLocal.db.Highscore;
                slot.highcoin = 1; 
                slot.headIcon =  headIcon;
                slot.lastplay_date = DateTime.Now;
                slot.last_recv_energy_candy_date = GetServerDate(0);
            }
            else
            {
                slot.uid = "1";
                slot.gameid = "1";
                slot.rank = myrank++; 
                slot.name = "1";
                slot.heroid = 0;
                slot.herolv = 0;
                slot.candymonid = 0;
                slot.lv = 0;
                if (NetModuleLocal.db.Highscore == 0) {
                    slot.highscore = 0;
                }
                else {
                    slot.highscore = mhighscore[7 - i];
                }
                slot.highcoin = 1;

                slot.headIcon = headIcon;
                slot.lastplay_date = DateTime.Now;
                slot.last_recv_energy_candy_date = GetServerDate(0);
            }
            // Every row uses game id "1". Only when the player's own game id is "1" are rows
            // skipped, with the rank counter wound back so the next row reuses the number.
            if (instance.UserGameId == slot.gameid)
            {
                myrank--;
            }
            else {
                mWorldLBData.Add(slot);
            }
            
        }
        NetModuleLocal.db.WorldLBData = _text;
        NetModuleLocal.db.Save();
    }

    // 获得信箱数据
    public void GetMailDataCallFunc(string _text)
    {
        if (_text == null) return;

        JsonData data = JsonMapper.ToObject(_text);

        if (data["ret"].ToString() == "1000")
        {
            mFriendMailData.Clear();
            mSweetyMailData.Clear();
            mSystemMailData.Clear();

            JsonData dataArr = data["data"]["mailList"];

            for (int i = 0; i < dataArr.Count; i++)
            {
                MailDataSlot mailData = new MailDataSlot();
                mailData.uid = dataArr[i]["fromUserId"].ToString();
                // Game id and uid both take the sender's user id.
                mailData.gameid = dataArr[i]["fromUserId"].ToString();
                mailData.mailid = dataArr[i]["_id"].ToString();
                mailData.name = dataArr[i]["fromeName"].ToString();
                mailData.mailtype = 0;
                mailData.isread = false;
                mailData.title = dataArr[i]["title"].ToString();
                mailData.content = dataArr[i]["content"].ToString();
                mailData.theme = dataArr[i]["theme"].ToString();
                if (dataArr[i]["fromUserId"].ToString() == "systemId") {
                    for (int j = 0; j < dataArr[i]["attach"].Count; j ++) {
                        SRGiftClass giftClass = new SRGiftClass();
                        giftClass.type =  dataArr[i]["attach"][j]["type"].ToString();
                        giftClass.count = (int)dataArr[i]["attach"][j]["count"];
                        mailData.reward.Add(giftClass);
                    }
                    mSystemMailData.Add(mailData);
                } else {
                    mSweetyMailData.Add(mailData);
                }
            }

            JsonData dataArr2 = data["data"]["friendAddMsg"];

            for (int i = 0; i < dataArr2.Count; i++)
            {
                FriendRequistSlot friendRequistSlot = new FriendRequistSlot();
                friendRequistSlot._id = dataArr2[i]["_id"].ToString();
                friendRequistSlot.fromUserId = dataArr2[i]["fromUserId"].ToString();
                friendRequistSlot.fromGameName = dataArr2[i]["fromGameName"].ToString();
                friendRequistSlot.msgContent = dataArr2[i]["msgContent"].ToString();
                friendRequistSlot.fromHeadIcon = (int)dataArr2[i]["fromHeadIcon"];
                // The timestamp is read as an int of seconds and turned into a date with the
                // eight-hour shift.
                friendRequistSlot.times = GetServerDate((int)dataArr2[i]["timestamp"]);
                mFriendMailData.Add(friendRequistSlot);
            }
        }
    }

    // 获得每日任务
    public void GetDailyTaskFunc(string _text)
    {
        if (_text == null) return;

        JsonData data = JsonMapper.ToObject(_text);
        if (data["ret"].ToString() == "1000")
        {
            DailyTaskSlot taskData = new DailyTaskSlot();
            taskData.taskCount = (int)data["data"]["dailyTask"]["times"];
            JsonData taskArr = data["data"]["dailyTask"]["task"];
            taskData.taskId = taskArr["taskId"].ToString();
            taskData.desc = taskArr["desc"].ToString();
            taskData.rewardDesc = taskArr["rewardDesc"].ToString();
            taskData.nowcount = (int)taskArr["times"];
            taskData.maxcount = (int)taskArr["count"];
            taskData.taskType = taskArr["taskType"].ToString();
            taskData.isFinished = (bool)taskArr["isFinished"];
            for (int i = 0; i < taskArr["reward"].Count; i++)
            {
                SRGiftClass giftClass = new SRGiftClass();
                giftClass.type = taskArr["reward"][i]["type"].ToString();
                giftClass.count = (int)taskArr["reward"][i]["count"];
                taskData.reward.Add(giftClass);
            }
            mDeilyTaskData = taskData;
        }
    }
    /// <summary>
    /// Builds the visible main-task list from a JSON array that is indexed by position.
    /// NetModuleLocal.db.MainTask[i] holds the finished ids at position i. Tasks are filtered by
    /// account level, a finished task is replaced by the one its "nextid" points to, three task
    /// chains (rescue, level-up and eat texts) can restart at fixed positions, and progress comes
    /// from local db counters.
    /// </summary>
    public void GetMainTaskFunc(string _text)
    {
        if (_text == null) return;
        mMainTaskData.Clear();
        JsonData data = JsonMapper.ToObject(_text);
        // The three xhCount markers are reset for each call. 1, 2 and 3 later mark that the
        // rescue, level-up and eat chains have already been restarted in this pass.
        NetModuleLocal.db.xhCount1 = 0;
        NetModuleLocal.db.xhCount2 = 0;
        NetModuleLocal.db.xhCount3 = 0;
        for (int i = 0; i < data.Count; i++) {
            MainTaskSlot taskData = new MainTaskSlot();
            JsonData taskArr = data[i];
            // Level 1 shows only level-up tasks. Level 2 matches no branch, so nothing is filtered
            // at that level. Levels 3 to 6 and 7 upwards each allow a growing set of message kinds
            // and fixed task ids.
            if (Account.Instance.Level == 1 && !taskArr["taskMsg"].ToString().Contains("将账号等级升到")) {
                continue;
            } else if (Account.Instance.Level == 4 && 
                       !taskArr["taskMsg"].ToString().Contains("将账号等级升到") && 
                       !taskArr["taskMsg"].ToString().Contains("累计在游戏中吃到") &&
                       !taskArr["_id"].ToString().Equals("54dac697507b84907e85efee")  &&
                       !taskArr["_id"].ToString().Equals("54dac697507b84907e85efe4")) { 
                continue;
            } else if (Account.Instance.Level == 3 && !taskArr["taskMsg"].ToString().Contains("将账号等级升到") && 
                      !taskArr["_id"].ToString().Equals("54dac697507b84907e85efe4")) {
                continue;
            } else if (Account.Instance.Level == 5 && 
                       !taskArr["taskMsg"].ToString().Contains("将账号等级升到") && 
                       !taskArr["taskMsg"].ToString().Contains("累计在游戏中吃到") &&
                       !taskArr["_id"].ToString().Equals("54dac697507b84907e85efee")  &&
                       !taskArr["_id"].ToString().Equals("54dac697507b84907e85efe4") &&
                       !taskArr["taskMsg"].ToString().Contains("累计救出")) { 
                continue;
            } else if (Account.Instance.Level == 6 && 
                       !taskArr["taskMsg"].ToString().Contains("将账号等级升到") && 
                       !taskArr["taskMsg"].ToString().Contains("累计在游戏中吃到") &&
                       !taskArr["_id"].ToString().Equals("54dac697507b84907e85efee")  &&
                       !taskArr["_id"].ToString().Equals("54dac697507b84907e85efe4") &&
                       !taskArr["taskMsg"].ToString().Contains("累计救出") && 
                       !taskArr["_id"].ToString().Equals("54dac697507b84907e85eff4")) { 
                continue;
            } else if (Account.Instance.Level >= 7 && 
                       !taskArr["taskMsg"].ToString().Contains("将账号等级升到") && 
                       !taskArr["taskMsg"].ToString().Contains("累计在游戏中吃到") &&
                       !taskArr["_id"].ToString().Equals("54dac697507b84907e85efee")  &&
                       !taskArr["_id"].ToString().Equals("54dac697507b84907e85efe4") &&
                       !taskArr["taskMsg"].ToString().Contains("累计救出") && 
                       !taskArr["_id"].ToString().Equals("54dac697507b84907e85eff5")) { 
                continue;
            }
            // The task at this position is already finished, so the entry at its "nextid" position
            // is shown instead, but only if that one is not finished too. Otherwise the position
            // is skipped.
            if (NetModuleLocal.db.MainTask[i].Contains(taskArr["_id"].ToString())) {
                int _nextid = (int)taskArr["nextid"];
                taskArr = data[_nextid];
                Debug.Log(_nextid);
                if (Account.Instance.Level <= 100 && !NetModuleLocal.db.MainTask[_nextid].Contains(taskArr["_id"].ToString())) {
                    taskArr = data[_nextid];
                    if (taskArr["taskMsg"].ToString().Contains("将账号等级升到")) {
                        // The value 4 written in this path matches none of the markers 1, 2 or 3
                        // tested in the other branch.
                        NetModuleLocal.db.xhCount3 = 4;
                        NetModuleLocal.db.xhCount1 = 4;
                    }
                    if (taskArr["taskMsg"].ToString().Contains("累计救出")) {
                        NetModuleLocal.db.xhCount3 = 4;
                        NetModuleLocal.db.xhCount2 = 4;
                    }
                    if (taskArr["taskMsg"].ToString().Contains("累计在游戏中吃到")) {
                        NetModuleLocal.db.xhCount1 = 4;
                        NetModuleLocal.db.xhCount2 = 4;
                    }
                } else {
                    continue;   
                }
            } else {
                // An unfinished rescue task restarts at position 32 once per pass. It is skipped
                // if position 32 is finished, or if marker 1 is already set or the listed id is
                // stored there.
                if (taskArr["taskMsg"].ToString().Contains("累计救出")) {
                    if (NetModuleLocal.db.MainTask[32].Contains(data[32]["_id"].ToString())) {
                        continue;
                    } else {
                        if (NetModuleLocal.db.xhCount1 != 1 && 
                            !NetModuleLocal.db.MainTask[32].Contains("54dac697507b84907e85efef")) {
                            NetModuleLocal.db.xhCount1 = 1;
                            taskArr = data[32];
                        } else {
                            continue;
                        }
                    }
                }
                // The same one-time restart for the level-up chain, at position 16 with marker 2.
                if (taskArr["taskMsg"].ToString().Contains("将账号等级升到")) {
                    if (NetModuleLocal.db.MainTask[16].Contains(data[16]["_id"].ToString())) {
                        continue;
                    } else {
                        if (NetModuleLocal.db.xhCount2 != 2 && 
                            !NetModuleLocal.db.MainTask[16].Contains("54dac697507b84907e85efd0")) {
                            NetModuleLocal.db.xhCount2 = 2;
                            taskArr = data[16];
                        } else {
                            continue;
                        }
                    }
                }
                // The same one-time restart for the eat chain, at position 14 with marker 3.
                if (taskArr["taskMsg"].ToString().Contains("累计在游戏中吃到")) {
                    if (NetModuleLocal.db.MainTask[14].Contains(data[14]["_id"].ToString())) {
                        continue;
                    } else {
                        if (NetModuleLocal.db.xhCount3 != 3 && 
                            !NetModuleLocal.db.MainTask[14].Contains("54dac697507b84907e85efe5")) {
                            NetModuleLocal.db.xhCount3 = 3;
                            taskArr = data[14];
                        } else {
                            continue;   
                        }
                    }
                }
                // These four message kinds are each shown from a fixed position in the array
                // instead of their own.
                if (taskArr["taskMsg"].ToString().Contains("进入3次糖果狂欢关卡")) {
                    taskArr = data[13];
                }
                if (taskArr["taskMsg"].ToString().Contains("累计获得2个翅膀道具")) {
                    taskArr = data[31];
                }
                if (taskArr["taskMsg"].ToString().Contains("购买一个新角色")) {
                    taskArr = data[15];
                }
                if (taskArr["taskMsg"].ToString().Contains("使用一次替身道具")) {
                    taskArr = data[37];
                }
                // Saves the markers to the db each time a task reaches this branch.
                NetModuleLocal.db.Save();
            }
            // Progress is taken from local counters matched by message text, not from the server.
            // The level-up task shows the current account level.
            if (taskArr["taskMsg"].ToString().Contains("累计救出")) {
                taskData.nowcount = NetModuleLocal.db.TailCount;
            }
			if (taskArr["taskMsg"].ToString().Contains("将账号等级升到")) {
				taskData.nowcount = Account.Instance.Level;
			}
			if (taskArr["taskMsg"].ToString().Contains("累计在游戏中吃到")) {
				taskData.nowcount = NetModuleLocal.db.Maintaskcoin;
			}
			if (taskArr["taskMsg"].ToString().Contains("进入3次糖果狂欢关卡")) {
				taskData.nowcount = NetModuleLocal.db.MaintaskFeverCount;
			}
			if (taskArr["taskMsg"].ToString().Contains("累计获得2个翅膀道具")) {
				taskData.nowcount = NetModuleLocal.db.MaintaskChiBang;
			}
			if (taskArr["taskMsg"].ToString().Contains("购买一个新角色")) {
				taskData.nowcount = NetModuleLocal.db.MaintaskBuyPerson;
			}
			if (taskArr["taskMsg"].ToString().Contains("使用一次替身道具")) {
				taskData.nowcount = NetModuleLocal.db.MaintaskWalkTag;
			}
			taskData.taskId = taskArr["_id"].ToString();
            taskData.taskCount = (int)taskArr["typeIndex"];
            taskData.desc = taskArr["taskMsg"].ToString();
            taskData.rewardDesc = taskArr["rewardMsg"].ToString();
            
            taskData.maxcount = (int)taskArr["count"];
            taskData.taskType = taskArr["taskType"].ToString();
            // Main tasks always start unfinished here. Completion is judged elsewhere against
            // maxcount.
            taskData.isFinished = false;
            for (int j = 0; j < taskArr["reward"].Count; j++) {
                SRGiftClass giftClass = new SRGiftClass();
                giftClass.type = taskArr["reward"][j]["type"].ToString();
                giftClass.count = (int)taskArr["reward"][j]["count"];
                taskData.reward.Add(giftClass);
            }
            mMainTaskData.Add(taskData);
        }
    }
    
    //获得签到内容
    public void GetAttendance(string _text)
    {
        if (_text == null) return;
        JsonData data = JsonMapper.ToObject(_text);

        for (int i = 0; i < data.Count; i++)
        {
            JsonData dataArr = data[i]["itemValue"]["normal"];
            AttendanceRewardArrs mNormalArrs = new AttendanceRewardArrs();
            for (int j = 0; j < dataArr.Count; j++)
            {
                JsonData dataArra = dataArr[j];
                AttendanceRewardData RewardArrs = new AttendanceRewardData
                    (dataArra["type"].ToString(), (int)dataArra["count"]);
                mNormalArrs.mRewardList.Add(RewardArrs);
            }
            Instance.mNormalAttendanceRewardData.Add(mNormalArrs);

            dataArr = data[i]["itemValue"]["special"];
            AttendanceRewardArrs mSpecialArrs = new AttendanceRewardArrs();
            for (int j = 0; j < dataArr.Count; j++)
            {
                JsonData dataArra = dataArr[j];
                AttendanceRewardData RewardArrs = new AttendanceRewardData
                    (dataArra["type"].ToString(), (int)dataArra["count"]);
                mSpecialArrs.mRewardList.Add(RewardArrs);
            }
            Instance.mSpecialAttendanceRewardData.Add(mSpecialArrs);
        }
    }
    //获取领取码签到菜单
    public void getGift(string _text)
    {
        if (_text == null) return;
        JsonData data = JsonMapper.ToObject(_text);
        for (int i = 0; i <= data.Count; i++)
        {
            if (data != null)
            {
                JsonData dataArr = data[SRAttendanceWindow.Self.day]["itemValue"]["normal"];
                Instance.FlushGameItem(dataArr);
                break;
            }
        }
    }
    // 获得每日签到信息
    public void GetAttendanceInfoFinc(string _text)
    {
        if (_text == null) return;
        JsonData data = JsonMapper.ToObject(_text);
        for (int i = 0; i < data.Count; i++)
        {
            JsonData dataArr = data[i]["itemValue"]["normal"];
            AttendanceRewardArrs mNormalArrs = new AttendanceRewardArrs();
            for (int j = 0; j < dataArr.Count; j++)
            {
                JsonData dataArra = dataArr[j];
                AttendanceRewardData RewardArrs = new AttendanceRewardData
                    (dataArra["type"].ToString(), (int)dataArra["count"]);
                mNormalArrs.mRewardList.Add(RewardArrs);
            }
            mNormalAttendanceRewardData.Add(mNormalArrs);

            dataArr = data[i]["itemValue"]["special"];
            AttendanceRewardArrs mSpecialArrs = new AttendanceRewardArrs();
            
            for (int j = 0; j < dataArr.Count; j++)
            {
                JsonData dataArra = dataArr[j];
                AttendanceRewardData RewardArrs = new AttendanceRewardData
                    (dataArra["type"].ToString(), (int)dataArra["count"]);
                mSpecialArrs.mRewardList.Add(RewardArrs);
            }
            mSpecialAttendanceRewardData.Add(mSpecialArrs);
        }
    }

    // 游戏公告
    public void GetSysNoticeFunc(string _text)
    {
        if (_text == null) return;

        JsonData data = JsonMapper.ToObject(_text);

        if (data["ret"].ToString() == "1000")
        {
            // The notice payload is stored as raw JsonData for the notice UI to read.
            mSysNoticeDatas = data["data"];
        }
    }
    // 秒数求时间
    public static DateTime GetServerDate(long seconds)
    {
        DateTime parseTime = new DateTime(1970, 1, 1); 
        return parseTime.AddSeconds(seconds).AddHours(8);
    }
    // 接收请求
    public void TriggerDelayMission(string _type, int count)
    {
        // This throws if no daily task reply has arrived yet, because mDeilyTaskData starts out
        // null. Progress is capped at maxcount, and finished is set once the count reaches it.
        if(mDeilyTaskData.taskType == _type)
        {
            mDeilyTaskData.nowcount += count;
            if(mDeilyTaskData.nowcount >= mDeilyTaskData.maxcount)
            {
                mDeilyTaskData.nowcount = mDeilyTaskData.maxcount;
                mDeilyTaskData.isFinished = true;
            }
        }
    }

    // 获得宠物之心回调
    public void GetGiftPetFinc(string _text)
    {
        if (_text == null) return;

        JsonData data = JsonMapper.ToObject(_text);
        if (data["ret"].ToString() == "1000")
        {
            // A successful reply's "_id" becomes UserDataId, which later fills uid on the player's
            // own leaderboard row.
            Instance.UserDataId = data["data"]["_id"].ToString();
        }
    }

    //刷新签到东西
    public void FlushGameItem(JsonData data)
    {
        JsonData dataArr = data;
        if (dataArr.IsArray)
        {
            for (int i = 0; i < dataArr.Count; i++ )
            {
                SRGiftClass gift = new SRGiftClass();
                gift.count = (int)dataArr[i]["count"];
                gift.type = dataArr[i]["type"].ToString();
                Instance.AddItem(gift);
            }
        }
    }

    //初始化活动劵
    public void addActivityRewards(JsonData data)
    {
        NetModuleLocal.db.NumCoins += (int)data["coinCount"];
        NetModuleLocal.db.NumDiamonds += (int)data["diamondCount"];
        NetModuleLocal.db.NumEnergyCandies += (int)data["phyPower"]["phyCount"];
        AddBoosterItem(SysTable.BOOSTER.TYPE.EXPx2, (int)data["propItemArray"][3]["count"]);
        AddBoosterItem(SysTable.BOOSTER.TYPE.ZETCOASTER, (int)data["propItemArray"][5]["count"]);
        AddBoosterItem(SysTable.BOOSTER.TYPE.WALKTAG, (int)data["propItemArray"][4]["count"]);
        AddBoosterItem(SysTable.BOOSTER.TYPE.LIFEPLUS, (int)data["propItemArray"][2]["count"]);
        AddBoosterItem(SysTable.BOOSTER.TYPE.CANDYPOWERPLUS, (int)data["propItemArray"][1]["count"]);
        NetModuleLocal.db.SetDirty();
        FlushUIData();
    }

    /// <summary>
    /// Pushes the current db totals to Account and the out-of-game UI. Item sids 1, 2, 3, 5 and 7
    /// feed the five booster types. A missing item leaves that booster's display as it was.
    /// </summary>
    public void FlushUIData()
    {
        Account.Instance.SetCoin(NetModuleLocal.db.NumCoins);
        Account.Instance.SetDiamond(NetModuleLocal.db.NumDiamonds);
        Account.Instance.SetEnergyCandy(NetModuleLocal.db.NumEnergyCandies);
        
        if(NetModuleLocal.db.GetItem(1) != null)
            Account.Instance.SetBoosterItem(SysTable.BOOSTER.TYPE.EXPx2, NetModuleLocal.db.GetItem(1).Count);
        if (NetModuleLocal.db.GetItem(2) != null)
            Account.Instance.SetBoosterItem(SysTable.BOOSTER.TYPE.ZETCOASTER, NetModuleLocal.db.GetItem(2).Count);
        if (NetModuleLocal.db.GetItem(3) != null)
            Account.Instance.SetBoosterItem(SysTable.BOOSTER.TYPE.WALKTAG, NetModuleLocal.db.GetItem(3).Count);
        if (NetModuleLocal.db.GetItem(5) != null)
            Account.Instance.SetBoosterItem(SysTable.BOOSTER.TYPE.LIFEPLUS, NetModuleLocal.db.GetItem(5).Count);
        if (NetModuleLocal.db.GetItem(7) != null)
            Account.Instance.SetBoosterItem(SysTable.BOOSTER.TYPE.CANDYPOWERPLUS, NetModuleLocal.db.GetItem(7).Count);

        OutGameManager.Instance.SetCoin();
        OutGameManager.Instance.SetCash();
        OutGameManager.Instance.SetLifeCount();
        OutGameManager.Instance.SetBoosterItemCount();
    }

    /// <summary>
    /// 领取入口 奖励类
    /// </summary>
    /// <param name="gift"></param>
    public void AddItem(SRGiftClass gift)
    {
        string desc = string.Empty;
        AddItemByGiftID(gift.type, gift.count, out desc);
        gift.desc = desc;
    }

    // 通用领取入口，奖励用id判断
    public void AddItemByGiftID(string kid, int count, out string desc)
    {
        string str = string.Empty;
        bool changeFlag = true;
        switch (kid)
        {
            case "001":
                NetModuleLocal.db.NumCoins += count;
                str = "金币";
                break;
            case "002":
                NetModuleLocal.db.NumDiamonds += count;
                str = "钻石";
                break;
            case "003":
                NetModuleLocal.db.NumEnergyCandies += count;
                str = "体力";
                break;
            case "010":
                AddBoosterItem(BOOSTER.TYPE.CANDYPOWERPLUS, count);
                str = "增加体力道具";
                break;
            case "011":
                str = "增加盾牌道具";
                AddBoosterItem(BOOSTER.TYPE.LIFEPLUS, count);
                break;
            case "012":
                str = "经验值2倍道具";
                AddBoosterItem(BOOSTER.TYPE.EXPx2, count);
                break;
            case "013":
                str = "接力奔跑";
                AddBoosterItem(BOOSTER.TYPE.WALKTAG, count);
                break;
            case "014":
                str = "汽水推进器";
                AddBoosterItem(BOOSTER.TYPE.ZETCOASTER, count);
                break;
            case "022":
                str = "海盗箱";
				// Partner codes add a partner by a fixed id and rebuild the partner list at once,
				// whatever the count.
				NetModuleLocal.db.AddGiftCandymon(7);
                OutGameManager.Instance.SetPartnerList();
                break;
            case "025":
                str = "熊猫厨师";
				NetModuleLocal.db.AddGiftCandymon(10);
                OutGameManager.Instance.SetPartnerList();
                break;
            case "020":
                str = "宝箱";
				NetModuleLocal.db.AddGiftCandymon(5);
                OutGameManager.Instance.SetPartnerList();
                break;
            default:
                changeFlag = false;
                break;
        }

        desc = str + count;

        if (changeFlag)
        {
            NetModuleLocal.db.SetDirty();
            FlushUIData();
        }
    }

	/// <summary>
	/// Adds count to an existing inventory entry for the booster's sid, or creates one. The db is
	/// not marked dirty here, so callers do that.
	/// </summary>
	public void AddBoosterItem(BOOSTER.TYPE sid, int count)
	{
		NetLocalDB.ItemInfo item = NetModuleLocal.db.GetItem((int)sid);

		if (item != null)
		{
			item.Count += count;
		}
		else
		{
			NetModuleLocal.db.ItemInven.Add(new NetLocalDB.ItemInfo() { Sid = (int)sid, Count = count });
		}
	}
    
    /// <summary>
    /// 聊天随机取名字
    /// </summary>
    /// <returns></returns>
    public string GetRandName()
    {
        Dictionary<int, string> FirstName = new Dictionary<int, string>();
        Dictionary<int, string> LastName = new Dictionary<int, string>();

        StringReader t_reader = null;
        string ts;
        int count = 0;

        t_reader = Helper.LoadTextAsset("Tables/firstName");
        while ((ts = t_reader.ReadLine()) != null)
        {
            ts = ts.Trim();
            if (ts == string.Empty) continue;

            FirstName.Add(count, ts);
            count++;
        }
        int count2 = 0;
        t_reader = Helper.LoadTextAsset("Tables/lastName");
        while ((ts = t_reader.ReadLine()) != null)
        {
            ts = ts.Trim();
            if (ts == string.Empty) continue;

            LastName.Add(count2, ts);
            count2++;
        }

        // Random.Range with ints excludes the upper bound, so every pick is a valid key. If a
        // table has no non-blank lines, key 0 is absent and the lookup throws.
        int randOne = Random.Range(0, count);
        int randTwo = Random.Range(0, count2);

        return FirstName[randOne] + LastName[randTwo];
    }

    /// <summary>
    /// Walks the friend board in rank order and returns the first row, other than the player's own,
    /// whose high score the given score equals or beats. This is the highest-ranked such friend.
    /// Returns null if none qualifies.
    /// </summary>
    public LBSlot checkFriendRand(AHInt score)
    {
        if (mFirendLBData == null || mFirendLBData.Equals("0"))
        {
            return null;
        }

        for (int i = 0; i < mFirendLBData.Count; i++)
        {
            LBSlot slot = mFirendLBData[i];
            if (slot.gameid == Instance.UserGameId)
            {
                continue;
            }

            if (slot.highscore <= score)
            {
                return slot;
            }
            
        }
        return null;
    }
}
