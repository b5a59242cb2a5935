/*
 * Drives the daily sign-in. Show compares the stored day-of-year "time" with today and either
 * opens the popup or hands control back through OutGameManager.AttendanceEnd, which Hide also
 * calls. Opening loads the seriesLogin table into the normal and special reward sets that
 * SRAttendanceSlot reads, then marks the slots for redraw. Claiming advances the stored "getday"
 * counter in PlayerPrefs, records today, adds lottery points and grants the reward entry for the
 * day just claimed.
 */
using UnityEngine;
using System.IO;
using System;
using LitJson;
/// <summary>
/// Daily sign-in popup; shows only when the stored "time" (the day-of-year of the last sign-in) is not
/// today, otherwise ends the flow at once.
/// </summary>
public class SRAttendanceWindow : PopupWindow
{
    #region Public Member Variables --------------------------------------

    static public SRAttendanceWindow Self = null;
    public int flag = 0;
    public GameObject mGiftBox;
    public GameObject mMainWindow;

    public GameObject mNoticeWindow;
    public GameObject mGetButton;

    public UILabel mMessageLabel;

    /// <summary>
    /// Day-of-year of the last sign-in, mirrored in PlayerPrefs under "time".
    /// </summary>
    public int time;
    /// <summary>
    /// Copy of the PlayerPrefs "getday" counter: the number of sign-ins in the current 7-day round.
    /// </summary>
    public int day;

    public string fileContent;
    #endregion

    #region Public Methods -----------------------------------------------

    void Awake()
    {
        Self = this;
        mGiftBox = transform.FindChild("mGiftBox").gameObject;
        mMainWindow = transform.FindChild("mMainWindow").gameObject;
        mNoticeWindow = transform.FindChild("mNoticeWindow").gameObject;
        mMessageLabel = transform.FindChild("mMainWindow/mMessageLabel").GetComponent<UILabel>();
    }

    void Start()
    {
        base.Start();
        // With no saved value the window counts as due.
        time = PlayerPrefs.GetInt("time", 0);//获取签到的时间，上次的时间
    }

    void Update()
    {

    }

    public override void Show()
    {
        // IsshowA is cleared on every Show, whether or not the popup opens.
        OutGameManager.IsshowA = false;

        if (time != System.DateTime.Now.DayOfYear)
        {
            Main();
            base.Show();
            // GetFunc loads the reward sets before the slots are marked, so their next Update
            // reads filled lists.
            GetFunc();
            SRAttendanceSlot.ResetAll();
        }
        else
        {
            OutGameManager.Instance.AttendanceEnd();

        }
    }

    public override void Hide()
    {
        base.Hide();
        // Closing always ends the attendance step, as the already-signed branch of Show does.
        OutGameManager.Instance.AttendanceEnd();
    }

    /// <summary>
    /// Explain and Main swap between the notice layer and the main layer; Show always starts on the
    /// main one.
    /// </summary>
    void Explain()
    {
        mMainWindow.SetActive(false);
        mNoticeWindow.SetActive(true);
    }

    void Main()
    {
        mMainWindow.SetActive(true);
        mNoticeWindow.SetActive(false);
    }

    void Get()
    {
        // A second claim on the same day returns without granting anything.
        if (time == System.DateTime.Now.DayOfYear)
        {
            return;
        }
        BonusTipWindow.Self.Show();
        day = PlayerPrefs.GetInt("getday");
        // getday reads 0 until the first claim stores a value from 1 to 7, so this bundle of
        // coins, candies and boosters is granted only on that first claim.
        if (day == 0)
        {
            int buygold = 6666;
            int buydiamond = 5;

            NetModuleLocal.db.NumCoins += buygold;
            NetModuleLocal.db.NumEnergyCandies += buydiamond;
            SRUserData.Instance.AddBoosterItem(SysTable.BOOSTER.TYPE.ZETCOASTER, 3);
            SRUserData.Instance.AddBoosterItem(SysTable.BOOSTER.TYPE.LIFEPLUS, 3);
            SRUserData.Instance.AddBoosterItem(SysTable.BOOSTER.TYPE.WALKTAG, 2);
        }
        // A round is 7 days; after day 7 the next sign-in is day 1 again.
        PlayerPrefs.SetInt("getday", day % 7 + 1);
        // Once the counter is stored (for example, 7 becomes 7 % 7 + 1 = 1, and 2 becomes 3),
        // today is recorded so that Show and Get treat the day as done.
        time = System.DateTime.Now.DayOfYear;
        PlayerPrefs.SetInt("time", time);
        //增加玩家的抽奖积分，每天增加签到20积分
        NetModuleLocal.db.AddLotteryPoint(NetLocalDB.eGetLotteryType.Attendance, 20);
        // getGift runs after getday is advanced, so it grants entry getday - 1, the day just
        // claimed: getday 2 becomes 3, and entry 2 is granted.
        getGift();
    }

    public void GetFunc()
    {
        day = PlayerPrefs.GetInt("getday");
        // Example: getday 3 puts 3 and 7 - 3 = 4 into the message.
        mMessageLabel.text = string.Format("本轮累计签到{0}次，{1}天后重置", day, 7 - day);
        SRAttendanceSlot.ResetAll();

        // Both branches read Tables/seriesLogin the same way, appending one normal and one special
        // reward set per table entry in order, so entry i backs slot i.
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            TextReader reader = Helper.LoadTextAsset("Tables/seriesLogin");
            fileContent = reader.ReadToEnd();
            reader.Close();
            reader.Dispose();

            JsonData activity = JsonMapper.ToObject(fileContent);
            for (int i = 0; i < activity.Count; i++)
            {
                // 普通的.
                JsonData normalObj = activity[i]["itemValue"]["normal"];
                AttendanceRewardArrs normalArrayData = new AttendanceRewardArrs();
                for (int j = 0; j < normalObj.Count; j++)
                {
                    JsonData obj = normalObj[j];
                    AttendanceRewardData normalsinglebagdata = new AttendanceRewardData(obj["type"].ToString(), (int)obj["count"]);
                    normalArrayData.mRewardList.Add(normalsinglebagdata);
                }
                SRUserData.Instance.mNormalAttendanceRewardData.Add(normalArrayData);
                // 特殊的
                JsonData specialObj = activity[i]["itemValue"]["special"];
                AttendanceRewardArrs specialArrayData = new AttendanceRewardArrs();
                for (int j = 0; j < specialObj.Count; j++)
                {
                    JsonData obj = specialObj[j];
                    AttendanceRewardData specialsinglebagdata = new AttendanceRewardData(obj["type"].ToString(), (int)obj["count"]);
                    specialArrayData.mRewardList.Add(specialsinglebagdata);
                }
                SRUserData.Instance.mSpecialAttendanceRewardData.Add(specialArrayData);

            }
        }
        else
        {
                TextReader reader = Helper.LoadTextAsset("Tables/seriesLogin");
                fileContent = reader.ReadToEnd();
                reader.Close();
                reader.Dispose();

                JsonData activity = JsonMapper.ToObject(fileContent);
                for (int i = 0; i <= activity.Count - 1; i++)
                {
                    // 普通的.
                    JsonData normalObj = activity[i]["itemValue"]["normal"];
                    AttendanceRewardArrs normalArrayData = new AttendanceRewardArrs();
                    for (int j = 0; j < normalObj.Count; j++)
                    {
                        JsonData obj = normalObj[j];
                        AttendanceRewardData normalsinglebagdata = new AttendanceRewardData(obj["type"].ToString(), (int)obj["count"]);
                        normalArrayData.mRewardList.Add(normalsinglebagdata);
                    }
                    SRUserData.Instance.mNormalAttendanceRewardData.Add(normalArrayData);
                    // 特殊的
                    JsonData specialObj = activity[i]["itemValue"]["special"];
                    AttendanceRewardArrs specialArrayData = new AttendanceRewardArrs();
                    for (int j = 0; j < specialObj.Count; j++)
                    {
                        JsonData obj = specialObj[j];
                        AttendanceRewardData specialsinglebagdata = new AttendanceRewardData(obj["type"].ToString(), (int)obj["count"]);
                        specialArrayData.mRewardList.Add(specialsinglebagdata);
                    }
                    SRUserData.Instance.mSpecialAttendanceRewardData.Add(specialArrayData);
                }
        }
    }

    /// <summary>
    /// 获取签到奖励值
    /// </summary>
    void getGift()
    {
        TextReader reader;

            // The table is read again here, so granting does not depend on GetFunc having run.
            reader = Helper.LoadTextAsset("Tables/seriesLogin");
            fileContent = reader.ReadToEnd();
            reader.Close();
            reader.Dispose();

        day = PlayerPrefs.GetInt("getday");
        JsonData activity = JsonMapper.ToObject(fileContent);
        // Grants the reward of entry day-1 that the slots show (special or normal).
        for (int i = 0; i <= activity.Count; i++)
        {
            if (i == day - 1)
            {
                SRUserData.Instance.FlushGameItem(activity[day - 1]["itemValue"][SRUserData.Instance.isspecial == 1 ? "special" : "normal"]);
                break;
            }

        }
    }

    /// <summary>
    /// Shows or hides the mGiftBox child found in Awake.
    /// </summary>
    void showgiftbox()
    {
        mGiftBox.SetActive(true);
    }

    void HideGiftbox()
    {
        mGiftBox.SetActive(false);
    }
    #endregion
}
