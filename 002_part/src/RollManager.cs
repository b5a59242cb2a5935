/*
 * Loads three comma-separated tables in Start into dictionaries keyed by row id: wheel prizes, a
 * chain of stage goals and a pool of daily goals. genRewards fills mReward with a set number of
 * prizes per quality. startRun then picks one by weight into randedData and stores its slot in
 * targetIdx, and openResultDialog grants it through addReward, so startRun must come first. Stage
 * goals follow nextId from RollStageTargetId, and a check method finishes the current goal only
 * when its type matches. Daily goals are re-picked on a new day, and checkDailyTarget grants one
 * draw per goal newly met.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;

public class RollManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so an instance that awakes later replaces an earlier one.
    /// </summary>
    public static RollManager Instance = null;

    /// <summary>
    /// One wheel prize row; Load fills the fields from seven comma-separated columns in declaration
    /// order.
    /// </summary>
    public class RMData
    {
        public int id;
        public RMQuality quality;
        public int itemId;
        public int num;
        public RMType type;
        public string desc;
        public int rate;

        public RMData() { }
        /// <summary>
        /// Needs at least seven fields or indexing throws, and int.Parse throws on a non-numeric
        /// field. An undefined number still casts into the enums. A description cannot hold a comma
        /// because the line is split on commas.
        /// </summary>
        public void Load(String line)
        {
            string[] ss = line.Split(',');
            id = int.Parse(ss[0]);
            quality = (RMQuality)int.Parse(ss[1]);
            //
            itemId = int.Parse(ss[2]);
            num = int.Parse(ss[3]);
            type = (RMType)int.Parse(ss[4]);
            //
            desc = ss[5].Replace("{x}", ss[3]);
            rate = int.Parse(ss[6]);
        }
    }

    /// <summary>
    /// One stage goal row. nextId names the goal that becomes current once this one is finished,
    /// num is its threshold, and uplimit, award and coin are what finishStageTarget grants.
    /// </summary>
    public class RMStageData
    {
        public int id;
        public int nextId;
        public string desc;
        public int num;
        public int uplimit;
        public int award;
        public int coin;
        public RMStageType type;

        public string rewardDesc;

        public RMStageData() { }
        /// <summary>
        /// Reads eight fields; "{x}" in the description is replaced by the raw fourth field, the
        /// same text that num parses. setRewardDesc runs last because it reads the three reward
        /// fields.
        /// </summary>
        public void Load(String line)
        {
            string[] ss = line.Split(',');
            id = int.Parse(ss[0]);
            nextId = int.Parse(ss[1]);
            desc = ss[2].Replace("{x}",ss[3]);
            num = int.Parse(ss[3]);
            uplimit = int.Parse(ss[4]);
            award = int.Parse(ss[5]);
            coin = int.Parse(ss[6]);
            type = (RMStageType)int.Parse(ss[7]);
            setRewardDesc();
        }
        /// <summary>
        /// Appends one part per positive reward after the prefix. The first two parts end in a
        /// comma and the coin part does not, so the final trim only applies when coin is 0.
        /// Example: uplimit 1, award 2, coin 0 gives the prefix, the cap part and the draws part,
        /// with the last comma dropped; all three at zero leave just the prefix.
        /// </summary>
        private void setRewardDesc()
        {
            rewardDesc = "奖励：";
            if (uplimit > 0)
            {
                rewardDesc += String.Format("抽奖次数上限+{0},", uplimit);
            }
            if (award > 0)
            {
                rewardDesc += String.Format("额外{0}次抽奖机会,", award);
            }
            if (coin > 0)
            {
                rewardDesc += String.Format("{0}金币", coin);
            }
            if (rewardDesc.EndsWith(","))
            {
                rewardDesc = rewardDesc.Substring(0, rewardDesc.Length - 1);
            }
        }
    }

    /// <summary>
    /// One daily goal row: id selects the check in checkDailyData, num is its threshold, and state
    /// is not read from the table.
    /// </summary>
    public class RMDailyData
    {
        public int id;
        public string desc;
        public int num;
        public int state;

        public RMDailyData() { }
        public void Load(String line)
        {
            string[] ss = line.Split(',');
            id = int.Parse(ss[0]);
            desc = ss[1].Replace("{x}", ss[2]);
            num = int.Parse(ss[2]);
            // State 0 means not done; getDailyList sets it from today's finished goals.
            state = 0;
        }
    }

    /// <summary>
    /// Values 0 to 4 index QualitySize and the buckets in genRewards, and Size equals their count.
    /// startRun's high mode keeps only S and A, the values not above 1.
    /// </summary>
    public enum RMQuality
    {
        S = 0,
        A = 1,
        B1 = 2,
        B2 = 3,
        C = 4,
        Size = 5,
    }

    /// <summary>
    /// Read from the fifth prize column. addReward switches on it, and a number outside these
    /// values reaches its default branch.
    /// </summary>
    public enum RMType
    {
        Bag = 1,
        Diamond = 2,
        Money = 3,
        Character = 4,
        Partner = 5,
        Discount = 6,
    }

    /// <summary>
    /// Keyed by row id; Start uses Add, so a repeated id in a table throws.
    /// </summary>
    private Dictionary<int,RMData> mData = new Dictionary<int,RMData>();

    private Dictionary<int, RMStageData> mStageData = new Dictionary<int,RMStageData>();

    private Dictionary<int, RMDailyData> mDailyData = new Dictionary<int, RMDailyData>();

    //已生成的道具
    public List<RMData> mReward = new List<RMData>();

    /// <summary>
    /// Roll count at which startRun switches to high mode and past which updateMyRoll wraps the
    /// count to 0.
    /// </summary>
    private readonly int HIGH_QUALITY_COUNT = 30;
    /// <summary>
    /// Prizes drawn per quality, indexed by RMQuality: 2+2+1+1+2 gives eight wheel slots when
    /// enough rows are available.
    /// </summary>
    private int[] QualitySize = { 2, 2, 1, 1, 2 };

    /// <summary>
    /// Set by startRun and read by openResultDialog and addReward; null until the first startRun.
    /// </summary>
    private RMData randedData;

    /// <summary>
    /// Slot in mReward of the picked prize; it keeps its previous value when the prize is not found
    /// there.
    /// </summary>
    public int targetIdx;

    /// <summary>
    /// Read from the eighth stage column. Each check method handles one type, and AllDone matches
    /// none of them, so none of them finishes a goal of that type.
    /// </summary>
    public enum RMStageType
    {
        Hour = 0,
        HighScore = 1,
        Character = 2,
        Level = 3,
        BeatMagicGirl = 4,
        AllDone = 999,
    }

    private void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    void Start()
    {
        // Clearing first means the dictionaries hold only the rows read below.
        mData.Clear();
        mStageData.Clear();
        mDailyData.Clear();

        StringReader sr;
        String tmpLine;
        //
        sr = Helper.LoadTextAsset("Tables/ROLLREWARDS");
        while ((tmpLine = sr.ReadLine()) != null)
        {
            tmpLine = tmpLine.Trim();
            if (tmpLine == string.Empty)
            {
                continue;
            }
            if (tmpLine.StartsWith("#"))
            {
                continue;
            }
            RMData tmpData = new RMData();
            tmpData.Load(tmpLine);
            mData.Add(tmpData.id, tmpData);
        }
        //
        sr = Helper.LoadTextAsset("Tables/ROLLSTAGETARGET");
        while ((tmpLine = sr.ReadLine()) != null)
        {
            tmpLine = tmpLine.Trim();
            if (tmpLine == string.Empty)
            {
                continue;
            }
            if (tmpLine.StartsWith("#"))
            {
                continue;
            }
            RMStageData tmpData = new RMStageData();
            tmpData.Load(tmpLine);
            mStageData.Add(tmpData.id, tmpData);
        }
        //
        sr = Helper.LoadTextAsset("Tables/ROLLDAILYTARGET");
        while ((tmpLine = sr.ReadLine()) != null)
        {
            tmpLine = tmpLine.Trim();
            if (tmpLine == string.Empty)
            {
                continue;
            }
            if (tmpLine.StartsWith("#"))
            {
                continue;
            }
            RMDailyData tmpData = new RMDailyData();
            tmpData.Load(tmpLine);
            mDailyData.Add(tmpData.id, tmpData);
        }
    }

    /// <summary>
    /// Refreshes the daily list first, then lets the hour and character stage goals finish and pay
    /// out, and rebuilds the wheel last.
    /// </summary>
    public void initPanelData()
    {
        resetDailyTarget();

        //非阻塞模式 只检查并完成时间
        checkStageHour();
        // Characters are won and bought in the lobby, so their goal is checked here.
        checkCharacter();

        // Rebuilt on every call, so characters now owned and bags now bought drop out of the pool.
        genRewards();
    }

    public void genRewards()
    {
        mReward.Clear();

        // One bucket per quality, indexed by the enum value; a quality of 5 or more in the table
        // makes the indexing below throw.
        List<RMData>[] arrayInQuality = new List<RMData>[QualitySize.Length];
        foreach (RMData runD in mData.Values)
        {
            int runId = runD.id;
            int runQ = (int)runD.quality;
            // A quality with no rows keeps a null list, and rmList.Count below then throws.
            List<RMData> tmpL = arrayInQuality[runQ];
            if (tmpL == null)
            {
                tmpL = new List<RMData>();
                arrayInQuality[runQ] = tmpL;
            }
            //
            bool bBuyed = false;
            // A character for which GetCharacter returns an entry is left out, so the wheel does
            // not offer it again.
            if (runD.type == RMType.Character)
            {
                int rItemId = runD.itemId;
                if (NetModuleLocal.db.GetCharacter(rItemId) != null)
                {
                    bBuyed = true;
                }
            }
            // Bags and discount offers are left out once isGiftBagBuy reports their slot bought.
            if (runD.type == RMType.Bag || runD.type == RMType.Discount)
            {
                if (isGiftBagBuy(runId))
                {
                    bBuyed = true;
                }
            }
            if (!bBuyed)
            {
                tmpL.Add(runD);
                arrayInQuality[runQ] = tmpL;
            }
        }

        for (int runQ = 0; runQ < arrayInQuality.Length; runQ++)
        {
            List<RMData> rmList = arrayInQuality[runQ];
            // A positive rmLen is the shortfall: the whole bucket is taken and rmLen more are
            // drawn from C. Otherwise exactly the quota is drawn without replacement. Example: A's
            // quota is 2 and one A row is left, so rmLen is 1, that row is added and one C row
            // follows.
            int rmLen = QualitySize[runQ] - rmList.Count;
            //随机个数小于池子时往结果里加入全部 再从C类内随机补足个数
            for (int i = (rmLen > 0) ? rmList.Count : QualitySize[runQ]; i > 0; i--)
            {
                int randV = UnityEngine.Random.Range(0, rmList.Count);
                mReward.Add(rmList[randV]);
                rmList.RemoveAt(randV);
            }
            // C is index 4 and comes last, so its own quota draws from what earlier shortfalls
            // left. Example: C holds 5 rows, S is short by 1 and A by 2; 3 C rows fill those gaps
            // and C's quota of 2 takes the last two.
            List<RMData> rmList_C = arrayInQuality[(int)RMQuality.C];
            for (; rmLen > 0; rmLen--)
            {
                // C must still hold enough entries or this index throws.
                int randV = UnityEngine.Random.Range(0, rmList_C.Count);
                mReward.Add(rmList_C[randV]);
                rmList_C.RemoveAt(randV);
            }
        }

        Helper.Shuffle(mReward);
    }

    public void startRun()
    {
        int randSum = 0;
        Dictionary<int, int> randRates = new Dictionary<int, int>();
        // Read before updateMyRoll increments it, so the run that sees 30 is the high-mode one.
        int runRolled = NetModuleLocal.db.RollCountRunned;
        bool highMode = runRolled >= HIGH_QUALITY_COUNT;
        for (int i = 0; i < mReward.Count; i++)
        {
            RMData runD = mReward[i];
            // In high mode only S and A prizes get a weight, so the pick is among them alone.
            if (highMode && (int)runD.quality > (int)RMQuality.A)
            {
                continue;
            }
            randRates.Add(runD.id, runD.rate);
            randSum += runD.rate;
        }
        foreach (int runR in randRates.Keys)
        {
            int randRate = randRates[runR];
            // Sequential pick: each entry is tested against the weight still remaining, e.g. rates
            // 10, 30, 60 give the first a roll in 0..99 below 10.
            int rand = UnityEngine.Random.Range(0, randSum);
            // Continuing the example above: after a first miss randSum is 90 and the second entry
            // wins below 30. After that randSum equals the last rate, so the last entry always
            // wins. Each entry's overall chance is its rate over the starting sum.
            if (rand < randRate)
            {
                randedData = mData[runR];
                break;
            }
            randSum -= randRate;
        }
        //
        Debug.Log("final data:id=" + randedData.id + ",q=" + randedData.quality);
        //
        for (int i = 0; i < mReward.Count; i++)
        {
            // The break keeps the first slot holding the picked id.
            if (mReward[i].id == randedData.id)
            {
                Debug.Log("targetIdx=" + targetIdx);
                targetIdx = i;
                break;
            }
        }

        // Counters move after the pick, so highMode above used the count from before this run.
        updateMyRoll();
    }

    /// <summary>
    /// Runs that see counts 0 to 29 are normal. The run that sees 30 is high mode, and its
    /// increment to 31 wraps to 0. Draws left drop by one but not below 0, then Save is called.
    /// </summary>
    private void updateMyRoll()
    {
        NetModuleLocal.db.RollCountRunned++;
        if (NetModuleLocal.db.RollCountRunned > HIGH_QUALITY_COUNT)
        {
            NetModuleLocal.db.RollCountRunned = 0;
        }
        NetModuleLocal.db.RollCountLeft--;
        if (NetModuleLocal.db.RollCountLeft < 0)
        {
            NetModuleLocal.db.RollCountLeft = 0;
        }
        NetModuleLocal.db.Save();
    }

    public RMStageData getCurStageTarget()
    {
        // Returns null when the stored id exceeds the number of loaded stage rows, so stage ids
        // are expected to run from 1 without gaps. An id at or below that count that is not in the
        // table throws KeyNotFoundException.
        int stageId = NetModuleLocal.db.RollStageTargetId;
        if (stageId > mStageData.Count)
        {
            return null;
        }
        return mStageData[stageId];
    }

    public bool isStageFinished(int sid)
    {
        // The list is comma-joined ids as finishStageTarget writes them. An empty string splits to
        // one empty entry and yields false, and a non-numeric entry makes int.Parse throw.
        string finishStr = NetModuleLocal.db.RollStageFinishedIds;
        string[] finishIds = finishStr.Split(',');
        if (finishIds == null || finishIds[0] == string.Empty)
        {
            return false;
        }
        for (int i = 0; i < finishIds.Length; i++)
        {
            if (int.Parse(finishIds[i]) == sid)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 目标1 游戏时间X小时
    /// </summary>
    public void checkStageHour()
    {
        // Hour goals count real time from FirstRollTime, and the goal is done once num hours have
        // passed since that stamp.
        RMStageData curData = getCurStageTarget();
        if (curData.type != RMStageType.Hour)
        {
            return;
        }
        if (isStageFinished(curData.id))
        {
            return;
        }
        //
        long firstTime = NetModuleLocal.db.FirstRollTime;
        // The first check of an hour goal stamps the current time, so the clock starts then.
        if (firstTime == 0)
        {
            firstTime = Helper.GetSecTimeStamp();
            NetModuleLocal.db.FirstRollTime = (int)firstTime;
        }
        // Remaining seconds: num 2 gives 7200, and 7201 seconds after FirstRollTime the value is
        // -1, so the goal finishes.
        long maxSecond = curData.num * 3600;
        if (firstTime > 0)
        {
            maxSecond -= Helper.GetSecTimeStamp() - firstTime;
        }

        if (maxSecond < 0)
        {
            finishStageTarget(curData);
        }
    }

    /// <summary>
    /// 目标2 最高分数
    /// </summary>
    public void checkHighScore()
    {
        RMStageData curData = getCurStageTarget();
        if (curData.type != RMStageType.HighScore)
        {
            return;
        }
        if (isStageFinished(curData.id))
        {
            return;
        }
        //
        int needScore = curData.num;
        // Any stored best at or above num finishes the goal, including one set before this goal
        // became current.
        int curScore = Account.Instance.HighScore;
        if (needScore <= curScore)
        {
            finishStageTarget(curData);
        }
    }

    /// <summary>
    /// 目标3 解锁角色
    /// </summary>
    public void checkCharacter()
    {
        RMStageData curData = getCurStageTarget();
        if (curData.type != RMStageType.Character)
        {
            return;
        }
        if (isStageFinished(curData.id))
        {
            return;
        }
        //
        int myCharNum = NetModuleLocal.db.CharacterInven.Count;
        // Counts entries in CharacterInven, so characters count however they were obtained.
        if (myCharNum >= curData.num)
        {
            finishStageTarget(curData);
        }
    }

    /// <summary>
    /// 目标4 等级
    /// </summary>
    public void checkLevel()
    {
        RMStageData curData = getCurStageTarget();
        if (curData.type != RMStageType.Level)
        {
            return;
        }
        if (isStageFinished(curData.id))
        {
            return;
        }
        //
        int curLevel = NetModuleLocal.db.Level;
        // Compares the stored Level directly, so a level reached earlier finishes the goal on its
        // first check.
        if (curLevel >= curData.num)
        {
            finishStageTarget(curData);
        }
    }

    /// <summary>
    /// 目标5 打败魔球童子
    /// </summary>
    public void checkBeatGirl(int amount)
    {
        // amount comes from the caller and is not added up here, so a single call must reach num.
        RMStageData curData = getCurStageTarget();
        if (curData.type != RMStageType.BeatMagicGirl)
        {
            return;
        }
        if (isStageFinished(curData.id))
        {
            return;
        }
        //
        if (amount >= curData.num)
        {
            finishStageTarget(curData);
        }
    }

    public void finishStageTarget(RMStageData data)
    {
        // The stored cap, draw count and coins grow before the chain moves on to nextId.
        NetModuleLocal.db.RollUpLimit += data.uplimit;
        NetModuleLocal.db.RollCountLeft += data.award;
        NetModuleLocal.db.NumCoins += data.coin;
        //
        //先切换 再确定 否则阻塞时会送两次
        NetModuleLocal.db.RollStageTargetId = data.nextId;
        // Appends the id without a leading comma when the list is empty, which is the format
        // isStageFinished splits.
        string setStr = NetModuleLocal.db.RollStageFinishedIds;
        if (setStr == string.Empty)
        {
            setStr += data.id.ToString();
        }
        else
        {
            setStr += "," + data.id;
        }
        NetModuleLocal.db.RollStageFinishedIds = setStr;
        //
        NetModuleLocal.db.Save();
        // After a run the lobby's window is gone.
        if (NewLotteryWindow.Self != null)
        {
            NewLotteryWindow.Self.updateRollLeft();
        }
    }

    /// <summary>
    /// Each daily goal grants one draw and records its id in the comma-joined format getDailyList
    /// splits. Unlike finishStageTarget, it does not refresh the lottery window.
    /// </summary>
    public void finishDailyTarget(RMDailyData dd)
    {
        NetModuleLocal.db.RollCountLeft += 1;
        //
        if (NetModuleLocal.db.RollDailyFinishedIds == string.Empty)
        {
            NetModuleLocal.db.RollDailyFinishedIds = dd.id.ToString();
        }
        else
        {
            NetModuleLocal.db.RollDailyFinishedIds += "," + dd.id;
        }
        //
        NetModuleLocal.db.Save();
    }

    /// <summary>
    /// Re-picks when the day of year differs from RollFreshDay or no ids are stored yet, so later
    /// calls on the same day leave progress alone.
    /// </summary>
    public void resetDailyTarget()
    {
        int tmpDay = DateTime.Now.DayOfYear;
        int tmpOldDay = NetModuleLocal.db.RollFreshDay;
        if (tmpDay != tmpOldDay || NetModuleLocal.db.RollDailyTargetIds == string.Empty)
        {
            List<int> ddList = new List<int>();
            String ddStr = string.Empty;
            // Ids 1 and 2 are always taken and three more are drawn from the rest, so with both
            // present the stored list holds five ids with 1 and 2 first. The trailing comma is
            // then cut, e.g. "1,2,7,4,12".
            foreach (int dd in mDailyData.Keys)
            {
                if (dd == 1 || dd == 2)
                {
                    ddStr += dd + ",";
                }
                else
                {
                    ddList.Add(dd);
                }
            }
            // Needs at least three other goals in the table, or ddList[randIdx] below throws.
            for (int i = 0; i < 3; i++)
            {
                int randIdx = UnityEngine.Random.Range(0, ddList.Count);
                ddStr += ddList[randIdx] + ",";
                ddList.RemoveAt(randIdx);
            }
            //
            ddStr = ddStr.Substring(0, ddStr.Length - 1);
            NetModuleLocal.db.RollDailyTargetIds = ddStr;
            //每日重置时同时重置 完成数据 过程数据 重置时间 金币不重置
            NetModuleLocal.db.RollDailyFinishedIds = string.Empty;
            NetModuleLocal.db.RollDailyProcess = string.Empty;
            //
            NetModuleLocal.db.RollFreshDay = tmpDay;
            NetModuleLocal.db.Save();
        }
    }

    /// <summary>
    /// Returns the RMDailyData objects held in mDailyData, with state set to 1 when the id is in
    /// RollDailyFinishedIds and 0 otherwise. With upLimit, the count is RollUpLimit, capped at 5
    /// and at the number of stored ids; e.g. a cap of 3 with five ids gives the first three.
    /// </summary>
    public List<RMDailyData> getDailyList(bool upLimit = false)
    {
        List<RMDailyData> tmpList = new List<RMDailyData>();
        //
        string todayIds = NetModuleLocal.db.RollDailyTargetIds;
        string finishIds = NetModuleLocal.db.RollDailyFinishedIds;
        if (finishIds == string.Empty)
        {
            // "0" keeps the split below parseable; it matches no goal unless a daily row uses id
            // 0.
            finishIds = "0";
        }
        // RemoveEmptyEntries drops the empty entry an empty id string would give, so the list then
        // comes back empty.
        String[] totalIds = todayIds.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
        String[] checkIds = finishIds.Split(',');

        int showLen = upLimit ? NetModuleLocal.db.RollUpLimit.v : totalIds.Length;
        if (showLen > 5)
        {
            showLen = 5;
        }
        if (showLen > totalIds.Length)
        {
            showLen = totalIds.Length;
        }
        for (int i = 0; i < showLen; i++)
        {
            int curId = int.Parse(totalIds[i]);
            // The dictionary holds class instances, so setting state here changes the object
            // earlier callers received too.
            RMDailyData ld = mDailyData[curId];
            ld.state = 0;
            foreach (string cid in checkIds)
            {
                if (int.Parse(cid) == curId)
                {
                    ld.state = 1;
                    break;
                }
            }
            //
            tmpList.Add(ld);
        }
        //
        return tmpList;
    }

    /// <summary>
    /// 需要的数据在对局过程中会不断计算
    /// 这里的检查只是查看完成度 并不计算
    /// </summary>
    public void checkDailyTarget()
    {
        // Only goals within the draw cap are checked and those marked finished are skipped, so
        // each goal grants its draw once until the next daily reset.
        List<RMDailyData> needList = getDailyList(true);
        foreach (RMDailyData rmd in needList)
        {
            if (rmd.state == 1)
            {
                continue;
            }
            if (checkDailyData(rmd))
            {
                finishDailyTarget(rmd);
            }
        }
    }

    private bool checkDailyData(RMDailyData dd)
    {
        // Reads the stored progress counters; this method only compares them with num and changes
        // nothing.
        PlayResult pr = NetModuleLocal.db.getRollDailyProcess();
        bool res = false;
        int ddId = dd.id;
        int ddNum = dd.num;
        // Cases go by goal id, not by a type column, so each daily id has a fixed meaning here,
        // and an id with no case never completes. Case 1 needs nothing, so it finishes on the
        // first check after it is listed.
        switch (ddId)
        {
            //领取每日任务 
            case 1:
                res = true;
                break;
            //玩X次掌机游戏 
            case 2: 
            case 18:
                if (pr.playGame >= ddNum)
                {
                    res = true;
                }
                break;
            //角色本场X分数
            case 3:
                if (pr.score >= ddNum)
                {
                    res = true;
                }
                break;
            //获得道具总数X
            case 4: 
                if (pr.getItem >= ddNum)
                {
                    res = true;
                }
                break;
            //获得X个【太妃糖】
            case 5: 
                if (pr.getCandyTime >= ddNum)
                {
                    res = true;
                }
                break;
            //获得X个【保护盾】
            case 6: 
                if (pr.getProtect >= ddNum)
                {
                    res = true;
                }
                break;
            //获得X个【翅膀】
            case 7:
                if (pr.getWing >= ddNum)
                {
                    res = true;
                }
                break;
            //获得X个【磁铁】
            case 8: 
                if (pr.getMagnet >= ddNum)
                {
                    res = true;
                }
                break;
            //获得X个普通【糖果】
            case 9:
                if (pr.getNorCandy >= ddNum)
                {
                    res = true;
                }
                break;
            //获得X个风车【糖果】
            case 10:
                if (pr.getWindmillCandy >= ddNum)
                {
                    res = true;
                }
                break;
            //获得X个Rainbow【糖果】
            case 11:
                if (pr.getRainbowCandy >= ddNum)
                {
                    res = true;
                }
                break;
            //获得X个糖果
            case 12:
                // The three candy counters are summed, e.g. 10 normal, 3 windmill and 2 rainbow
                // meet a goal of 15.
                if (pr.getNorCandy + pr.getWindmillCandy + pr.getRainbowCandy >= ddNum)
                {
                    res = true;
                }
                break;
            //【跳レ斯】X次
            case 13:
                if (pr.jumpTimes >= ddNum)
                {
                    res = true;
                }
                break;
            //选择【糖果モード】X次
            case 14:
                if (pr.candyMode >= ddNum)
                {
                    res = true;
                }
                break;
            //使用【雨伞】X次
            case 15: 
                if (pr.useStandItem >= ddNum)
                {
                    res = true;
                }
                break;
            //获得X金币
            case 16:
                if (pr.getCoin >= ddNum)
                {
                    res = true;
                }
                break;
            //破坏X个魔法球(包括分身)
            case 17: 
                if (pr.killBoss >= ddNum)
                {
                    res = true;
                }
                break;
            //获得X个【棒棒糖仙子】
            case 19:
                if (pr.getCandyFairy >= ddNum)
                {
                    res = true;
                }
                break;
            //获得X个【快速冲刺】
            case 20:
                if (pr.useRushItem >= ddNum)
                {
                    res = true;
                }
                break;
            //获得X个【经验值道具】
            case 21:
                if (pr.useExpAddItem >= ddNum)
                {
                    res = true;
                }
                break;
            default:
                res = false;
                break;
        }
        return res;
    }

    /// <summary>
    /// Within this class only ShowGiftbox writes it, always to true, and payGiftBag reads it to
    /// choose the discount path.
    /// </summary>
    public bool IsRandomPrize = false;
    public void openResultDialog()
    {
        // Does nothing until startRun has picked a prize.
        if (randedData != null)
        {
            // Discount prizes get two buttons, and both call addReward, so the prize is granted
            // whichever is pressed. The confirm button also sends a fixed event for prize ids 15
            // to 18 through ATMSdk and opens the matching bag window.
            if (randedData.type == RMType.Discount)
            {
                SysDlg_YesNo.Push(randedData.desc, "", "关闭", () =>
                {
                    addReward();

                }, "确定", () =>
                {
                    if (randedData.id == 15)
                    {
                        ATMSdk.Instance.onEvent("v14_008_0");
                    }
                    if (randedData.id == 16)
                    {
                        ATMSdk.Instance.onEvent("v14_010_0");
                    }
                    if (randedData.id == 17)
                    {
                        ATMSdk.Instance.onEvent("v14_011_0");
                    }
                    if (randedData.id == 18)
                    {
                        ATMSdk.Instance.onEvent("v14_009_0");
                    }
                    addReward();
                    // addReward runs before the window opens; ShowGiftbox skips the window when
                    // the bag is already bought.
                    ShowGiftbox(randedData.id);
                    
                    
                });
            }
            else
            {
                SysDlg_OK.Push(randedData.desc, "", "确定", () =>
                {
                    addReward();
                });
            }
        }
    }

    /// <summary>
    /// Sets IsRandomPrize before opening, so a purchase from the opened window goes through
    /// startDiscountPay. Ids other than 15 to 18 open nothing but still set the flag.
    /// </summary>
    private void ShowGiftbox(int id)
    {
        IsRandomPrize = true;
        if (id == 15 && !isGiftBagBuy(id))
        {
            GiftBox_lyrewoman.Self.Show();
        }
        if (id == 16 && !isGiftBagBuy(id))
        {
            GiftBoxredhatWindow.Self.Show();
        }
        if (id == 17 && !isGiftBagBuy(id))
        {
            GiftBoxBinrollWindow.Self.Show();
        }
        if (id == 18 && !isGiftBagBuy(id))
        {
            GiftBox1yuanWindow.Self.Show();
        }
    }

    /// <summary>
    /// Bag and discount ids share a GiftBagsState slot in pairs: 1 with 15, 2 with 16, 3 with 18
    /// and 4 with 17, and a slot holding "1" counts as bought. Any other id returns false. The 3/18
    /// and 4/17 pairing matches the pay types addReward and startDiscountPay use for those ids.
    /// </summary>
    private bool isGiftBagBuy(int rewardId)
    {
        bool bBuyed = false;
        if (rewardId == 1 || rewardId == 15)
        {
            if (NetModuleLocal.db.GiftBagsState[21].Equals("1"))
            {
                bBuyed = true;
            }
        }
        if (rewardId == 2 || rewardId == 16)
        {
            if (NetModuleLocal.db.GiftBagsState[3].Equals("1"))
            {
                bBuyed = true;
            }
        }
        if (rewardId == 3 || rewardId == 18)
        {
            if (NetModuleLocal.db.GiftBagsState[1].Equals("1"))
            {
                bBuyed = true;
            }
        }
        if (rewardId == 4 || rewardId == 17)
        {
            if (NetModuleLocal.db.GiftBagsState[4].Equals("1"))
            {
                bBuyed = true;
            }
        }
        return bBuyed;
    }

    public void startDiscountPay(int id)
    {
        // Ids 15 to 18 each set their own bag type. Any other id leaves def and is not marked
        // bought, so StartPay is called with def.
        SRPayManager.PayType payType = SRPayManager.PayType.def;
        bool bBuyed = false;
        if (id == 15)
        {
            if (isGiftBagBuy(id))
            {
                bBuyed = true;
            }
            payType = SRPayManager.PayType.GiftBox_LyreWoman;
        }
        if (id == 16)
        {
            if (isGiftBagBuy(id))
            {
                bBuyed = true;
            }
            payType = SRPayManager.PayType.Gift_redhat;
        }
        if (id == 17)
        {
            if (isGiftBagBuy(id))
            {
                bBuyed = true;
            }
            payType = SRPayManager.PayType.GiftBox_binroll;
        }
        if (id == 18)
        {
            if (isGiftBagBuy(id))
            {
                bBuyed = true;
            }
            payType = SRPayManager.PayType.GiftBox_SuperGodLight;
        }
        if (bBuyed)
        {
            SysDlg_OK.Push("已购买过此类型的礼包");
            return;
        }
        // Starts a Discount payment with the chosen bag type as the second argument.
        SRPayManager.Instance.StartPay(SRPayManager.PayType.Discount, payType);
    }

    /// <summary>
    /// A bag window's purchase: at the discount when the wheel's prize opened it, else at the bag's
    /// own price.
    /// </summary>
    public void payGiftBag(int id, SRPayManager.PayType payType)
    {
        if (IsRandomPrize)
        {
            startDiscountPay(id);
            return;
        }
        SRPayManager.Instance.StartPay(payType);
    }

    private void addReward()
    {
        int rid = randedData.id;
        RMType rType = randedData.type;
        int rNum = randedData.num;
        // Bag prizes 1 to 4 grant their bag through addPayReward unless it is already bought, in
        // which case only the notice shows; other bag ids grant nothing. Discount prizes grant num
        // diamonds, as Diamond prizes do. Save runs after every branch, including the default.
        switch (rType)
        {
            case RMType.Bag:
                bool bBuyed = false;
                if (rid == 1)
                {
                    if (isGiftBagBuy(rid))
                    {
                        bBuyed = true;
                    }
                    else
                    {
                        SRPayManager.Instance.addPayReward(SRPayManager.PayType.GiftBox_LyreWoman);
                    }
                }
                if (rid == 2)
                {
                    if (isGiftBagBuy(rid))
                    {
                        bBuyed = true;
                    }
                    else
                    {
                        SRPayManager.Instance.addPayReward(SRPayManager.PayType.Gift_redhat);
                    }
                }
                if (rid == 3)
                {
                    if (isGiftBagBuy(rid))
                    {
                        bBuyed = true;
                    }
                    else
                    {
                        SRPayManager.Instance.addPayReward(SRPayManager.PayType.GiftBox_SuperGodLight);
                    }
                }
                if (rid == 4)
                {
                    if (isGiftBagBuy(rid))
                    {
                        bBuyed = true;
                    }
                    else
                    {
                        SRPayManager.Instance.addPayReward(SRPayManager.PayType.GiftBox_binroll);
                    }
                }
                if (bBuyed)
                {
                    SysDlg_OK.Push("已购买过此类型的礼包");
                }
                break;
            case RMType.Character:
                int charId = randedData.itemId;
                SysTable.CHARACTER tmpChar = SysTable.Get<SysTable.CHARACTER>(charId);
                NetModuleLocal.db.AddMyCharacter(charId);
                // Refreshes the lobby models with the currently selected character and partner,
                // not the one just added.
                OutGameManager.Instance.UpdateCharacter(Account.Instance.SelectCharacter.Data.ModelName, Account.Instance.SelectPartner.Data.ModelName);
                break;
            case RMType.Diamond:
                SRPayManager.Instance.AddDiamonds(rNum);
                break;
            case RMType.Discount:
                SRPayManager.Instance.AddDiamonds(rNum);
                break;
            case RMType.Money:
                SRPayManager.Instance.AddCoin(rNum);
                break;
            case RMType.Partner:
                int mcId = randedData.itemId;
                NetModuleLocal.db.AddCandyMonster(mcId);
                OutGameManager.Instance.UpdateCharacter(Account.Instance.SelectCharacter.Data.ModelName, Account.Instance.SelectPartner.Data.ModelName);
                break;
            default:
                break;
        }
        NetModuleLocal.db.Save();
    }
}
