/*
 * Countdown banner that hands out a sequence of gifts. Progress is kept in PlayerPrefs: Mark is
 * the next gift index, Countdown the total seconds, and "begin" the start time. Each frame
 * UpdateTime works out the remaining seconds as Countdown minus the seconds since "begin", and
 * shows them as hh:mm:ss. At zero, UpdateUI swaps the timer for Petdraw. getMyGift then reads the
 * Tables/DownCount JSON, and GetFun grants the gift for row Mark and stores the next countdown.
 * Refresh restores the timer display after a claim.
 */
using System.Linq;
using System.Text;
using System.IO;
using UnityEngine;
using LitJson;
using System;

public class TheCountdown : MonoBehaviour 
{
	private static TheCountdown instance;
    public UILabel mLifeCountText;
    public UIButton mLiftButton;
    public GameObject Petdraw;
    public int Mark;
    public int Countdown;
    public UISprite mBack;
    public UISprite GiftPetdraw;

    public UISprite chouqu;
    private bool isReceive=false;
    public string begin;
    public int mTime;
    private string bannerName;
    public int totalSeconds;
    public TimeSpan lifeTime;
    private  string fileContent ;
    public static TheCountdown Instance
    {
        get { return instance; }
    }

	// Use this for initialization
	void Start () 
    {
        mLifeCountText = transform.FindChild("mLifeCountText").GetComponent<UILabel>();
        Petdraw = transform.FindChild("Petdraw").gameObject;
        mBack = transform.FindChild("mBack").GetComponent<UISprite>();
        GiftPetdraw = transform.FindChild("GiftPetdraw").GetComponent<UISprite>();
        chouqu = transform.FindChild("chouqu").GetComponent<UISprite>();
        // OutGameManager.Instance.begin must be a string DateTime.Parse accepts.
        DateTime beginTime = DateTime.Parse(OutGameManager.Instance.begin);
        TimeSpan elapsed = System.DateTime.Now.Subtract(beginTime);

        mTime = (int)(elapsed.TotalSeconds);
        Countdown = PlayerPrefs.GetInt("Countdown", 300);
        // For example, a stored 300 with 120 s elapsed since OutGameManager's begin leaves 180 in
        // PlayerPrefs.
        PlayerPrefs.SetInt("Countdown", Countdown - mTime);
        // the stored countdown now counts from this start
        begin = PlayerPrefs.GetString("begin");
        Petdraw.SetActive(false);
        chouqu.gameObject.SetActive(false);
        Petdraw.gameObject.SetActive(false);
        
        bannerName = PlayerPrefs.GetString("names", "banner_binggan");

	}
	
	// Update is called once per frame
	void Update () 
    {
        UpdateTime();
        Refresh();
        Debug.Log(Mark.ToString() + "woyebuzhidaoshisha");
	}

    /// <summary>
    /// The text must be a JSON array. Only the row at index Mark is used, and it needs "Umeng",
    /// "Time", "imgName" and "Tips". If there are fewer than Mark + 1 rows, nothing is granted.
    /// </summary>
    void GetFun(string _text)
    {
        if (_text == null)
        {
            return ;
        }
        JsonData jsondata = JsonMapper.ToObject(_text);

        for (int index = 0; index < jsondata.Count; index++)
        {
            JsonData row = jsondata[index];
            if (Mark == index)
            {
                switch (Mark)
                {
                    case 0:
                        NetModuleLocal.db.AddMyCharacter(2);
                        break;
                    case 1:
                        NetModuleLocal.db.AddMyCharacter(11);
                        break;
                    case 2:
                        NetModuleLocal.db.AddCandyMonster(5);
                        break;
                    case 3:
                        NetModuleLocal.db.AddCandyMonster(12);
                        break;
                    case 4:
                        NetModuleLocal.db.NumCoins += 15000;
                        break;
                    case 5:
                        RollManager.Instance.IsRandomPrize = true;
                        GiftBox1yuanWindow.Self.Show();
                        break;
                    case 6:
                        RollManager.Instance.IsRandomPrize = true;
                        GiftBox_lyrewoman.Self.Show();
                        break;
                    case 7:
                        OutGameManager.Instance.CandyMonBuy4();
                        break;
                    // Reached for any Mark of 8 or more.
                    default:
                        SRPayManager.Instance.StartPay(SRPayManager.PayType.Discount, SRPayManager.PayType.SuperLottery);
                        break;
                }

                ATMSdk.Instance.onEvent(row["Umeng"].ToString());               //友盟统计
                // Adds the current elapsed seconds so the remaining time right after a claim
                // equals the row's Time. For example, Time 600 with 1000 s elapsed stores 1600,
                // and UpdateTime then gives 1600 − 1000 = 600.
                PlayerPrefs.SetInt("Countdown", (int)row["Time"] + (int)lifeTime.TotalSeconds);
                PlayerPrefs.SetString("names", row["imgName"].ToString());

                // Only gifts 0 to 4 show a 2-second tip and set isReceive, which lets Refresh
                // bring the timer back.
                if (Mark < 5)
                { 
				TheCountTipsWindow.Self.Show(row["Tips"].ToString(), 2f);
                isReceive = true;      
                }
    			break;
            }
        }
    }

    void UpdateTime()
    {
        // The PlayerPrefs key "begin" must hold a date DateTime.Parse accepts.
        lifeTime = (System.DateTime.Now - DateTime.Parse(begin));
        Mark = PlayerPrefs.GetInt("Mark", 0);
		Countdown = PlayerPrefs.GetInt("Countdown", 300);
        bannerName = PlayerPrefs.GetString("names", "banner_binggan");
        mBack.spriteName = bannerName;
        totalSeconds = Countdown - (int)lifeTime.TotalSeconds;

        // A result of Countdown or more means no time, or negative time, has passed. It is capped
        // at Countdown − 1, so 300 becomes 299.
        if (totalSeconds >= Countdown)
        {
            totalSeconds = Countdown - 1;
        }

        // The text is not updated once time is up, and UpdateUI switches the display instead.
        if (totalSeconds <= 0)
        {
            UpdateUI();
            return;
        }

        // For example, 3725 s gives hours 1, minutes 62 % 60 = 2, seconds 5, shown as 01:02:05.
        int minutes = Mathf.Max(totalSeconds / 60, 0);
        if (minutes >= 60)
        {
            minutes = Mathf.Max((totalSeconds / 60) % 60, 0);
        }
        int seconds = Mathf.Max(totalSeconds % 60, 0);

        int hours = Mathf.Max((totalSeconds / 60) / 60, 0);

        mLifeCountText.text = string.Format("{0:00}:{1:00}:{2:00}", hours, minutes, seconds);
    }

    /// <summary>
    /// totalSeconds comes from the last UpdateTime. The dirty flag and UI flush run whether or not
    /// the claim succeeds.
    /// </summary>
    void getMyGift()
    {
        OutGameManager.Instance.provenance = 9;
        Mark = PlayerPrefs.GetInt("Mark", 0);
        if (totalSeconds <= 0)
        {
            StringReader strReader = Helper.LoadTextAsset("Tables/DownCount");
            fileContent = strReader.ReadToEnd();
            GetFun(fileContent);
            strReader.Close();
            strReader.Dispose();
            // Mark stops at 7, so later claims use row 7 again.
            if (Mark<7)
            {
                PlayerPrefs.SetInt("Mark", Mark + 1);
            }
        }
        else
        {
            SysDlg_OK.Push("未到领取时间！", "领取失败", "确定", null);
        }
        NetModuleLocal.db.SetDirty();
        SRUserData.Instance.FlushUIData();
    }

    void UpdateUI()
    {
        // Both branches hide the timer text and GiftPetdraw. Only the first five gifts, Mark 0 to
        // 4, show Petdraw.
        if (Mark <= 4)
        {
            Petdraw.SetActive(true);
			mLifeCountText.gameObject.SetActive(false);
            GiftPetdraw.gameObject.SetActive(false);
        }
        else
        {
            Petdraw.SetActive(false);
            mLifeCountText.gameObject.SetActive(false);
            GiftPetdraw.gameObject.SetActive(false);
        }
    }
    void Refresh()
    {
        // Mark here is the value after getMyGift's increment, read in UpdateTime. For example,
        // claiming gift 4 gives Mark 5, which is below 6, so the timer and GiftPetdraw return.
        if (isReceive && Mark < 6)
        {
            Petdraw.SetActive(false);
			mLifeCountText.gameObject.SetActive(true);
            GiftPetdraw.gameObject.SetActive(true);
            isReceive = false;
        }
    }

}
