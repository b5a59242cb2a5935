/*
 * A singleton component that runs in-game purchases and grants their rewards. Start loads the tier
 * table into mDatas. StartPay sends a tier's price and pay codes to the Android activity's charge
 * method. It also stores the button context (useType), an optional callback (eventHandler) and,
 * for the two-argument overload, a substitute reward type (actualType). The activity reports back
 * through PayCallBack. PaySuccess maps the returned code to a tier, and addPayReward writes that
 * tier's reward to NetModuleLocal.db and refreshes the Account and OutGameManager displays. So the
 * table must be loaded, and StartPay must come before its callback.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System;

public class SRPayManager : MonoBehaviour
{
    /// <summary>
    /// 充值档位点
    /// </summary>
    public enum PayType {
        /// <summary>
        /// Values count up from 0 by position, and (int)value is the key into mDatas. For example,
        /// GiftBox_vip is 1, gem20 is 2 and gem420 is 3. Reordering or inserting members changes
        /// which table row each one reads.
        /// </summary>
        def,
        GiftBox_vip, // VIP大礼包
        gem20, // 20钻石 6
        gem420, // 420钻石 68
        gem156, // 156钻石 28
        GiftBox_SuperGodLight, // 超级神灯礼包
        CharacterUp, // 角色升级 50钻石
        PetUp, // 宠物升级 20钻石
        Gift_redhat, // 小红帽萌萌礼包
        GiftBox_binroll, // 侦探罗宾礼包
        RareLottery, // 稀世宠物抽奖
        SuperLottery, // 超级稀世宠物抽奖
        Relife20, // 上次跑酷20金币复活
        Relife60, // 上次跑酷60金币复活
        Lotterymeet, //抽奖遇币
        GiftBox_NewPlayer,  //新手礼包
        GiftBox_LyreWoman, //琴瑟仙女礼包
        Discount, //折扣充值
        monthcard, //月卡
        gem60, //60钻石
        RedHat, //首页小红帽250钻石
        Roobin, //首页侦探罗宾250钻石
        CandyPower,//糖果力量300钻石
        BoosterOneKeyFull,
    }

    /// <summary>
    /// 是否已经领取VIP礼包
    /// </summary>
    public static bool IsGiftVip = true;

    /// <summary>
    /// 是否已经领取新手礼包
    /// </summary>
    public static bool IsNewPlayer = true;
    /// <summary>
    /// The new-player pack reward sets this to false and leaves IsNewPlayer itself true again.
    /// </summary>
    public static bool IsNewPlayer1 = true;

    /// <summary>
    /// 是否已经领取超级神灯礼包
    /// </summary>
    public static bool IsSuperGod = true;
      
    /// <summary>
    /// 充值档位数据
    /// </summary>
    public static Dictionary<int,PayClass> mDatas;

    /// <summary>
    /// When it is 1, StartPay sends paycode_jd without its first two characters instead of
    /// paycode_mm. PayCallBack then puts the JD prefix back so PaySuccess can match the full table
    /// value.
    /// </summary>
    public int derivedType;

    /// <summary>
    /// 分享的类型
    /// </summary>
	public enum ShareType
	{
		/// <summary>
		/// These explicit values are passed as ints to the activity's shareSns method.
		/// </summary>
		WeiXin = 1, Sina = 2 
	}

    private static SRPayManager instance;
    public static SRPayManager Instance { get { return instance; } }

    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(this);
        }
        else
        {
            instance = this;
        }

        // m_jo holds the current Android activity. The later calls invoke its charge, shareSns and
        // logout methods by name.
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        m_jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
    }

    /// <summary>
    /// 继续跑酷，糖果力量，推荐充值奖励的类型
    /// </summary>
    public enum UseType
    {
        /// <summary>
        /// Of these values, addPayReward checks only WalkRun20, and only for the gem20 tier.
        /// </summary>
        def,

        LastRun20, // 余下20金币跑酷
        LastRun60,

        PetLevelFull, // 宠物升级，余下20钻石

        CharacterFull, // 人物升级

        WalkRun20, // 60岁充值20钻石送跑酷
    }

    private AndroidJavaObject m_jo = null;
    /// <summary>
    /// This is set by each StartPay and read when that payment's reward is granted. A second
    /// StartPay before the first callback replaces it.
    /// </summary>
    private UseType useType = UseType.def;

    public delegate void EventHandler();
    /// <summary>
    /// Only one callback is pending at a time. Many tiers have no reward code of their own and rely
    /// on this handler to apply their effect.
    /// </summary>
    private EventHandler eventHandler;

    /// <summary>
    /// Event ids indexed by provenance - 5, so only provenance 5 to 8 are in range. Other values
    /// that reach the lookup throw IndexOutOfRangeException.
    /// </summary>
    string[] viparr = { "click_026_1_1", "click_029_1_1", "click_034_1_1", "click_039_1_1" };
    /// <summary>
    /// Indexed by provenance - 1, so this covers provenance 1 to 8.
    /// </summary>
    string[] redarr = { "click_011_1_1", "click_002_1_1", "click_014_1_1", "click_020_1_1", "click_026_1_1", "click_027_1_1", "click_032_1_1", "click_037_1_1" };
    /// <summary>
    /// Indexed by provenance - 4, so this covers provenance 4 to 10.
    /// </summary>
    string[] lightarr = { "click_003_1_1", "click_017_1_1", "click_022_1_1", "click_026_1_1", "click_030_1_1", "click_045_1_1", "click_040_1_1" };
    /// <summary>
    /// Indexed by provenance - 1, covering provenance 1 to 8. Both the Robin and the Lyre Woman
    /// rewards read it.
    /// </summary>
    string[] luobinarr = { "click_012_1_1", "click_004_1_1", "click_015_1_1", "click_021_1_1", "click_026_1_1", "click_028_1_1", "click_033_1_1", "click_038_1_1" };
    /// <summary>
    /// Indexed by provenance - 5, covering provenance 5 to 8.
    /// </summary>
    string[] newplay = { "click_026_1_1", "click_031_1_1", "click_036_1_1", "click_041_1_1" };
    /// <summary>
    /// Indexed by provenance directly, covering provenance 0 to 3.
    /// </summary>
    string[] lyrewomen = { "v14_005_3", "v14_017_2", "v14_014_2", "v14_016_2" };

    void Start()
    {
        /**
         * infos 保存钻石档位数据
         */ 
        mDatas = new Dictionary<int,PayClass>();
        // Each non-blank line of the text asset becomes one PayClass, keyed by its id column.
        StringReader data = Helper.LoadTextAsset("Tables/PayData");
        string line;
        while((line = data.ReadLine()) != null)
        {
            line = line.Trim();
            // Lines are trimmed first, so whitespace-only lines are skipped too. Trimming also
            // strips leading or trailing tabs, which would shift or drop columns at the ends of a
            // row.
            if(line == string.Empty)
            {
                continue;
            }

            PayClass payData = new PayClass();
            payData.Load(line);
            // Dictionary.Add throws if two rows share an id. PaySuccess also expects the ids to
            // run from 1 to Count with no gaps.
            mDatas.Add(payData.id,payData);
        }
    }

    void Update()
    {
    }

    public void StartPay(PayType _type, PayType _actualType)
    {
        // actualType is used only if the payment's callback resolves to the Discount tier. For
        // example, StartPay(Discount, GiftBox_vip) charges the Discount row but grants the VIP
        // pack. The value stays set until this overload is called again.
        actualType = _actualType;
        StartPay(_type);
    }



    /// <summary>
    /// 调用第三方支付
    /// </summary>
    /// <param name="_type">充值档位ID</param>
    /// <param name="ut">点击按钮的类型</param>
    public void StartPay(PayType _type , UseType ut = UseType.def, EventHandler _handle = null)
    {
        Debug.Log(mDatas[(int)_type]);
        // This throws KeyNotFoundException if the table has no row for the tier.
        PayClass payData = mDatas[(int)_type];

        // Each charge gets a fresh order id, which overwrites the value read from the table's
        // sixth column.
        payData.otherid = Helper.getOrderId();

        
        string paycode = payData.paycode_mm;
        // A paycode_jd value of the form JDxxxx is sent as xxxx.
        if (derivedType == 1)
        {
            paycode = payData.paycode_jd.Substring(2);
        }

        // These are stored only now, after the table lookup has succeeded. The reward step reads
        // them later.
        useType = ut;
        eventHandler = _handle;


        Debug.Log("pay code:" + paycode);
        // Arguments are passed in this order: price, the chosen pay code, the lt and dx codes, the
        // order id, the literal 1 and the description.
        m_jo.Call("charge", payData.price, paycode, payData.paycode_lt, payData.paycode_dx, 
            payData.otherid, 1,payData.desc);
    }

    private PayType actualType = PayType.def;

    /// <summary>
    /// 回调
    /// </summary>
    public void PayCallBack(string ret)
    {
        Debug.Log("PayCallBack:" + ret);
        // The callback string is expected as result|type. Without a '|', the success branch fails
        // when it reads parts[1].
        string[] parts = ret.Split('|');
        string result = parts[0];


        // Failure covers "0", an empty result and any single-character result. For example, "0|x"
        // and "a|x" both fail, while "ab|x" goes on to PaySuccess.
        if (result == null || result.Equals("0") || result.Length <= 1)
        {
            // If the game was paused for the purchase with inFever false, this restores normal
            // time and sets the flag back to true before showing the error.
            if (CandyRevelWindow.inFever == false)
            {
                Time.timeScale = 1;
                CandyRevelWindow.inFever = true;
            }
            SysDlg_OK.Push("错误", "充值失败", "确定", null, 0, SysDlg.TimeoutAction.Yes);
            return;
        }
        else
        {
            // The type part is read but not used. Reading it still requires the '|'.
            string type = parts[1];
            if (derivedType == 1 && !result.StartsWith("JD"))
            {
                result = "JD" + result;
            }
            PaySuccess(result);
        }
    }

    /// <summary>
    /// 充值成功，添加充值
    /// result 成功的原始母包中的代码
    /// </summary>
    public void PaySuccess(string pid)
    {
        int paytype = 0;
        PayType _type = PayType.def;
        int matchedId = 0;
        // This takes the first row where any of the four pay codes equals pid. The loop reads keys
        // 1 to Count, so a gap in the table ids throws.
        for (int i = 1; i <= mDatas.Count; i++)
        {
            if (mDatas[i].paycode_lt == pid || mDatas[i].paycode_mm == pid || mDatas[i].paycode_dx == pid || mDatas[i].paycode_jd == pid)
            {
                matchedId = i;
                break;
            }
        }

        // No match leaves 0, which is PayType.def. That hits the default branch, grants nothing,
        // and still marks the database dirty.
        paytype = matchedId;
        _type = (PayType)paytype;

        // The Discount tier stands in for another reward only when StartPay(type, actualType)
        // supplied one.
        if (_type == PayType.Discount)
        {
            if (actualType != PayType.def)
            {
                _type = actualType;
            }
        }

        addPayReward(_type);
    }

    

    public void addPayReward(PayType paytype)
    {
        BuyBoosterItemReq req = null;
        // Each case changes NetModuleLocal.db and then pushes the new totals to Account and
        // OutGameManager. Several cases also call Save, and every path ends in SetDirty.
        switch (paytype)
        {
            case PayType.GiftBox_SuperGodLight:
                //GiftBagsState0是VIP，中间的都不以1 为状态判断。
                NetModuleLocal.db.GiftBagsState[1] = "1";
                NetModuleLocal.db.NumCoins += 18888;
                IsSuperGod = false;
                OutGameManager.isShopItem = true;
                // This server request adds the booster item with Sid 3.
                // NetReqWindow.OnBuyBoosterItem handles the reply.
                req = new BuyBoosterItemReq();
                req.Sid = 3;
                NetConn.Request(req, NetReqWindow.Self.OnBuyBoosterItem);
                NetModuleLocal.db.AddCandyMonster(21);
                OutGameManager.Instance.SetBoosterItemCount();
                GiftTipsWindow.Self.Show("获得：超级神灯精灵X1，金币X18888，接力奔跑X5。", 3.0f);

                // The event id depends on which window opened the purchase. When the superlight
                // flag is false, lightarr needs provenance 4 to 10.
                if (GiftBox1yuanWindow.Self.superlight == true)
                {
                    if (OutGameManager.Instance.provenance == 10)//1+9==10
                    {
                        ATMSdk.Instance.onEvent("v14_009_2"); //首页进入
                    }
                    else
                    {
                        ATMSdk.Instance.onEvent("v14_003_3");//主角色界面进入
                    }
                }
                else
                {
                    ATMSdk.Instance.onEvent(lightarr[OutGameManager.Instance.provenance - 4]); //精灵界面(进入)
                }

                NetModuleLocal.db.Save();
                OutGameManager.Instance.UpdateCharacter(Account.Instance.SelectCharacter.Data.ModelName, "partner_genie_2");
                OutGameManager.Instance.ShowTimeLimitGift1(1);
                Account.Instance.SetCoin(NetModuleLocal.db.NumCoins);
                OutGameManager.Instance.SetCoin();
                break;

            // The new-player pack requests booster Sid 2, then Sid 1.
            case PayType.GiftBox_NewPlayer:
                NetModuleLocal.db.GiftBagsState[0] = "1";
                NetModuleLocal.db.NumCoins += 3000;
                NetModuleLocal.db.NumDiamonds += 120;
                IsNewPlayer = false;
                OutGameManager.isShopItem = true;
                req = new BuyBoosterItemReq();
                req.Sid = 2;
                NetConn.Request(req, NetReqWindow.Self.OnBuyBoosterItem);
                // IsNewPlayer was set false two lines earlier, so this block always runs. It
                // leaves IsNewPlayer true and IsNewPlayer1 false.
                if (IsNewPlayer == false)
                {
                    IsNewPlayer = true;
                    IsNewPlayer1 = false;
                    req = new BuyBoosterItemReq();
                    req.Sid = 1;
                    NetConn.Request(req, NetReqWindow.Self.OnBuyBoosterItem);
                }
                OutGameManager.Instance.SetBoosterItemCount();
                GiftTipsWindow.Self.Show("获得：钻石X120，金币X3000，双倍经验X10，汽水推进器X10。", 3.0f);
                Account.Instance.SetCoin(NetModuleLocal.db.NumCoins);
                Account.Instance.SetDiamond(NetModuleLocal.db.NumDiamonds);
                OutGameManager.Instance.SetCoin();
                OutGameManager.Instance.SetCash();
                NetModuleLocal.db.Save();
                // Apart from provenance 3, newplay needs provenance 5 to 8.
                if (OutGameManager.Instance.provenance == 3)
                    ATMSdk.Instance.onEvent("click_018_1_1");  //游戏过程中（充值）
                else
                    ATMSdk.Instance.onEvent(newplay[OutGameManager.Instance.provenance - 5]);  //商店界面(进入)

                break;

            case PayType.GiftBox_vip:
                NetModuleLocal.db.IsVip = 1;
                NetModuleLocal.db.NumCoins += 3000;
                NetModuleLocal.db.NumEnergyCandies += 5;
                IsGiftVip = false;

                OutGameManager.isShopItem = true;
                req = new BuyBoosterItemReq();
                req.Sid = 2;
                NetConn.Request(req, NetReqWindow.Self.OnBuyBoosterItem);

                // The VIP flag is written to both the local database and SRUserData, so the
                // runtime user data matches the saved value.
                NetModuleLocal.db.IsVip = 1;
                SRUserData.Instance.mIsVIP = 1;

                GiftTipsWindow.Self.Show("获得：VIP特权X1，能量糖果X5，汽水推进器X5，金币X3000。", 3.0f);
                OutGameManager.Instance.SetBoosterItemCount();
                Account.Instance.SetCoin(NetModuleLocal.db.NumCoins);
                OutGameManager.Instance.SetCoin();
                Account.Instance.SetEnergyCandy(NetModuleLocal.db.NumEnergyCandies);
                OutGameManager.Instance.SetLifeCount();
                
                // Provenance 2 and 3 have fixed event ids. Every other value goes through viparr
                // and must be 5 to 8.
                if (OutGameManager.Instance.provenance == 2)
                    ATMSdk.Instance.onEvent("click_001_1_1");//游戏主界面(充值)
                else if (OutGameManager.Instance.provenance == 3)
                    ATMSdk.Instance.onEvent("click_016_1_1");//主菜单界面(充值)
                else
                    ATMSdk.Instance.onEvent(viparr[OutGameManager.Instance.provenance - 5]); //关卡界面(充值)

                NetModuleLocal.db.Save();
                break;

            case PayType.gem20:
                // The diamond amount comes from the tier's count column, not from the enum name.
                AddDiamonds(mDatas[(int)paytype].count);
                // The pending handler runs only when the purchase was started with
                // UseType.WalkRun20. A plain gem20 purchase only adds diamonds.
                if (useType == UseType.WalkRun20)
                {
                    if (eventHandler != null)
                    {
                        eventHandler.Invoke();
                    }
                }
                break;

            case PayType.gem420:
                AddDiamonds(mDatas[(int)paytype].count);
                break;

            case PayType.gem156:
                AddDiamonds(mDatas[(int)paytype].count);
                break;

            case PayType.gem60:
                AddDiamonds(mDatas[(int)paytype].count);
                break;

            // The pack adds character 14 and candy monster 9, and sets the gift-bag and time-limit
            // flags so the pack is marked as bought.
            case PayType.Gift_redhat:
                NetModuleLocal.db.GiftBagsState[3] = "1";
                NetModuleLocal.db.NumCoins += 18888;

                NetModuleLocal.db.AddMyCharacter(14);
                NetModuleLocal.db.AddCandyMonster(9);
                NetModuleLocal.db.TimeLimitGift[2] = "1";
                OutGameManager.Instance.SetBoosterItemCount();
                GiftTipsWindow.Self.Show("获得：S级角色:小红帽萌萌X1，B级宠物法兰肯，金币X18888。", 3.0f);
                // When the redhat flag is false, the event comes from redarr (provenance 1 to 8).
                // Otherwise an event is sent only for provenance 10.
                if (GiftBoxredhatWindow.Self.redhat == false)
                    ATMSdk.Instance.onEvent(redarr[OutGameManager.Instance.provenance - 1]);
                else
                {
                    if (OutGameManager.Instance.provenance == 10) //1+9==10
                        ATMSdk.Instance.onEvent("v14_010_4"); //首页进入
                }
                NetModuleLocal.db.Save();
                OutGameManager.Instance.UpdateCharacter("character_redhood", "partner_franken");
                OutGameManager.Instance.ShowTimeLimitGift1(1);
                Account.Instance.SetCoin(NetModuleLocal.db.NumCoins);
                OutGameManager.Instance.SetCoin();

                // If no run has started yet, it is started here. ShowTimeLimitGift1(0) then runs
                // either way.
                if (!OutGameManager.startgame)
                {
                    OutGameManager.Instance.StartGame();
                }
                OutGameManager.Instance.ShowTimeLimitGift1(0);
                break;
            case PayType.GiftBox_binroll:
                NetModuleLocal.db.GiftBagsState[4] = "1";
                NetModuleLocal.db.TimeLimitGift[1] = "1";
                NetModuleLocal.db.NumCoins += 18888;
                NetModuleLocal.db.AddMyCharacter(20);
                NetModuleLocal.db.AddCandyMonster(22);
                OutGameManager.Instance.SetBoosterItemCount();
                GiftTipsWindow.Self.Show("获得：S级角色:小侦探罗宾X1，A级宠物火鸟X1，金币X18888。", 3.0f);
                if (GiftBoxBinrollWindow.Self.binroll == false)
                    ATMSdk.Instance.onEvent(luobinarr[OutGameManager.Instance.provenance - 1]);
                else
                {
                    if (OutGameManager.Instance.provenance == 10) //1+9==10
                        ATMSdk.Instance.onEvent("v14_011_4"); //首页进入
                }
                NetModuleLocal.db.Save();
                OutGameManager.Instance.UpdateCharacter("character_Lupin", "partner_firebird");
                OutGameManager.Instance.ShowTimeLimitGift1(1);
                Account.Instance.SetCoin(NetModuleLocal.db.NumCoins);
                OutGameManager.Instance.SetCoin();
                if (!OutGameManager.startgame)
                {
                    OutGameManager.Instance.StartGame();
                }
                OutGameManager.Instance.ShowTimeLimitGift1(0);
                break;
            // This sets gift-bag slot 21 and time-limit slot 0, and adds character 12 and candy
            // monster 10.
            case PayType.GiftBox_LyreWoman:
                NetModuleLocal.db.GiftBagsState[21] = "1";
                NetModuleLocal.db.TimeLimitGift[0] = "1";
                NetModuleLocal.db.NumCoins += 18888;
                NetModuleLocal.db.AddMyCharacter(12);
                NetModuleLocal.db.AddCandyMonster(10);
                OutGameManager.Instance.SetBoosterItemCount();
                GiftTipsWindow.Self.Show("获得：S级角色:琴瑟仙女菲娜X1，A级宠物熊猫厨师X1，金币X18888。", 3.0f);
                // This sends an event from luobinarr (provenance 1 to 8). A second event is sent
                // further down.
                ATMSdk.Instance.onEvent(luobinarr[OutGameManager.Instance.provenance - 1]);
                NetModuleLocal.db.Save();
                OutGameManager.Instance.UpdateCharacter("character_piano", "partner_panda");
                OutGameManager.Instance.ShowTimeLimitGift1(1);
                Account.Instance.SetCoin(NetModuleLocal.db.NumCoins);
                OutGameManager.Instance.SetCoin();
                if (!OutGameManager.startgame)
                {
                    OutGameManager.Instance.StartGame();
                }
                NetModuleLocal.db.giftcount = 1;

                OutGameManager.Instance.ShowTimeLimitGift1(0);
                // With the flag true, provenance 6 and 7 have fixed ids and anything else indexes
                // lyrewomen (0 to 3). With the flag false, provenance 9 is told apart from
                // everything else.
                if (GiftBox_lyrewoman.Self.lyrewomens == true)
                {
                    if (OutGameManager.Instance.provenance == 6)
                        ATMSdk.Instance.onEvent("v14_013_2"); //角色界面进入
                    else if (OutGameManager.Instance.provenance == 7)
                        ATMSdk.Instance.onEvent("v14_015_2"); //挑战界面进入
                    else
                        ATMSdk.Instance.onEvent(lyrewomen[OutGameManager.Instance.provenance]); //游戏主界面进入
                }
                else
                {
                    if (OutGameManager.Instance.provenance == 9)   //1+8==9
                        ATMSdk.Instance.onEvent("v14_004_3"); //商品界面进入
                    else
                        ATMSdk.Instance.onEvent("v14_008_4"); //首页进入
                }
                break;
            // These tiers change no data here. The caller's handler supplies the whole effect.
            case PayType.CharacterUp:
                if (eventHandler != null)
                {
                    eventHandler.Invoke();
                }
                break;
            case PayType.monthcard:
                if (eventHandler != null)
                {
                    eventHandler.Invoke();
                }
                break;
            case PayType.PetUp:
                if (eventHandler != null)
                {
                    eventHandler.Invoke();
                }
                break;
            case PayType.Relife20:
                if (eventHandler != null)
                {
                    eventHandler.Invoke();
                }
                break;
            case PayType.Relife60:
                if (eventHandler != null)
                {
                    eventHandler.Invoke();
                }
                // After the handler runs, the in-game last-run count is reset for the 60-coin
                // revive.
                InGameManager.Self.resetLastRunCount();
                break;
            case PayType.RedHat:
                if (eventHandler != null)
                {
                    eventHandler.Invoke();
                }
                break;
            case PayType.Roobin:
                if (eventHandler != null)
                {
                    eventHandler.Invoke();
                }
                break;
            case PayType.SuperLottery:
                if (eventHandler != null)
                {
                    eventHandler.Invoke();
                }
                break;
            case PayType.RareLottery:
                if (eventHandler != null)
                {
                    eventHandler.Invoke();
                }
                break;
            case PayType.CandyPower:
                // This marks time-limit slot 3 before the caller's handler runs.
                NetModuleLocal.db.TimeLimitGift[3] = "1";
                if (eventHandler != null)
                {
                    eventHandler.Invoke();
                }
                break;
            case PayType.Lotterymeet:
                ATMSdk.Instance.onEvent("click_064_1_1");//抽奖界面点击遇币
                // This sends an event and sets the in-game fever counter to 100. There is no
                // handler call.
                InGameManager.Self.rmbFeverCount = 100;
                break;
            default:
                break;
        }
        // This runs for every tier, including unmatched ones.
        NetModuleLocal.db.SetDirty();
    }

    /// <summary>
    /// 增添钻石
    /// </summary>
    /// <param name="count">钻石数量</param>
    public void AddDiamonds(int count)
    {
        // The change is made only in memory. Saving relies on addPayReward's SetDirty or on the
        // caller.
        NetModuleLocal.db.NumDiamonds += count;
        Account.Instance.SetDiamond(NetModuleLocal.db.NumDiamonds);
        OutGameManager.Instance.SetCash();
    }

    /// <summary>
    /// 增添金币
    /// </summary>
    /// <param name="count">金币数量</param>
    public void AddCoin(int count)
    {
        // Like AddDiamonds, this updates the database count and the two displays without saving.
        NetModuleLocal.db.NumCoins += count;
        Account.Instance.SetCoin(NetModuleLocal.db.NumCoins);
        OutGameManager.Instance.SetCoin();
    }

    private void AddBoosterItem(SysTable.BOOSTER.TYPE sid, int count)
    {
        // If the database already has the item, its count grows by count, every Account entry with
        // the same Sid grows by count, and a new AHItemInfo is appended to the Account list. If
        // not, only a new database entry holding count is added.
        NetLocalDB.ItemInfo item = NetModuleLocal.db.GetItem((int)sid);
        if (item != null)
        {
            for (int i = 0; i < Account.Instance.MyInfo.ItemInven.Items.Count; i++)
            {
                if ((int)sid == Account.Instance.MyInfo.ItemInven.Items[i].Sid)
                {
                    Account.Instance.MyInfo.ItemInven.Items[i].Count += count;
                }
            }

            AHItemInfo _item = new AHItemInfo();
            item.Sid = (int)sid;
            item.Count += count;
            Account.Instance.MyInfo.ItemInven.Items.Add(_item);
        }
        else
        {
            NetModuleLocal.db.ItemInven.Add(new NetLocalDB.ItemInfo()
            {
                Sid = (int)sid,
                Count = count
            });
        }
    }

    public void FlushUIData()
    {
        Account.Instance.SetCoin(NetModuleLocal.db.NumCoins);
        Account.Instance.SetDiamond(NetModuleLocal.db.NumDiamonds);
        Account.Instance.SetEnergyCandy(NetModuleLocal.db.NumEnergyCandies);
        // Only item ids 1, 2, 3, 5 and 7 are copied, each to its booster type. A missing item
        // leaves the Account value for that type unchanged.
        if (NetModuleLocal.db.GetItem(1) != null)
        {
            Account.Instance.SetBoosterItem(SysTable.BOOSTER.TYPE.EXPx2, NetModuleLocal.db.GetItem(1).Count);
        }
        if (NetModuleLocal.db.GetItem(2) != null)
        {
            Account.Instance.SetBoosterItem(SysTable.BOOSTER.TYPE.ZETCOASTER, NetModuleLocal.db.GetItem(2).Count);
        }
        if (NetModuleLocal.db.GetItem(3) != null)
        {
            Account.Instance.SetBoosterItem(SysTable.BOOSTER.TYPE.WALKTAG, NetModuleLocal.db.GetItem(3).Count);
        }
        if (NetModuleLocal.db.GetItem(5) != null)
        {
            Account.Instance.SetBoosterItem(SysTable.BOOSTER.TYPE.LIFEPLUS, NetModuleLocal.db.GetItem(5).Count);
        }
        if (NetModuleLocal.db.GetItem(7) != null)
        {
            Account.Instance.SetBoosterItem(SysTable.BOOSTER.TYPE.CANDYPOWERPLUS, NetModuleLocal.db.GetItem(7).Count);
        }
        SRUserData.Instance.mIsVIP = NetModuleLocal.db.IsVip;
        OutGameManager.Instance.SetCoin();
        OutGameManager.Instance.SetCash();
        OutGameManager.Instance.SetLifeCount();
        OutGameManager.Instance.SetBoosterItemCount();
    }
    private void openRole(int roleId)
    {
        NetLocalDB.CharacterInfo character = NetModuleLocal.db.GetCharacter(roleId);
        if (character != null)
        {
            // An owned character goes up one level, up to 10. A character at 10 stays there, and a
            // missing one is added to the database.
            if (character.Level < 10)
            {
                character.Level += 1;
            }
        }
        else
        {
            NetModuleLocal.db.AddCharacter(roleId);
        }
        // In every case, a level-1 entry is appended to the Account character list before the slot
        // lists are rebuilt.
        AHCharacterInfo _character = new AHCharacterInfo();
        _character.Sid = roleId;
        _character.Level = 1;
        Account.Instance.MyInfo.CharacterInven.Add(_character);
        OutGameManager.Instance.SetWalkTagList();
        WalkTagSlot.ResetSlots();
        CharacterSlot.ResetSlots();
    }

    private void openPartner(int partnerid)
    {
        // This uses the same rule as openRole for partners: one level up to 10, or a new entry,
        // then a level-1 Account entry and a slot reset.
        NetLocalDB.CandymonInfo candymon = NetModuleLocal.db.GetCandymon(partnerid);
        if (candymon != null)
        {
            if (candymon.Level < 10)
            {
                candymon.Level += 1;
            }
        }
        else
        {
            NetModuleLocal.db.AddCandymon(partnerid);
        }
        AHCandymonInfo _candymon = new AHCandymonInfo();
        _candymon.Sid = partnerid;
        _candymon.Level = (short)1;
        Account.Instance.MyInfo.CandymonInven.Add(_candymon);
        PartnerSlot.ResetSlots();
    }

    /// <summary>
    /// 手机分享需要调用的
    /// </summary>
    /// <param name="_comtent"></param>
    /// <param name="_type"></param>
    public void shareSns(string _comtent, ShareType _type)
    {
        string imagePath = "";
        // On Android and iOS the image is read from persistentDataPath. Elsewhere it is read from
        // dataPath.
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            imagePath = Application.persistentDataPath;
        }
        else
        {
            imagePath = Application.dataPath;
        }

        imagePath = imagePath + "/SRShareImage.png";

        Debug.Log("+++++shareSns : _comtent :" + _comtent + ", _type :" + _type + ",_imagepath:" + imagePath);
        // The activity receives the text, the share type as 1 or 2, and the image path. The image
        // must already exist at that path.
        m_jo.Call("shareSns", _comtent, (int)_type, imagePath);
    }

    public void logout()
    {
        m_jo.Call("logout");

        // After the activity's logout call, the saved login id is set to "0" and the cached user
        // data is cleared.
        PlayerPrefs.SetString("lastloginid", "0");
        SRUserData.Instance.resetUserData();
    }

    /// <summary>
    /// 打开android评价界面
    /// </summary>
    public void inviteRate()
    {
    }

    public void RateCallBack(string flag)
    {
        // Only the flag "1" changes anything, and it sets Comment to -2. Every other flag is
        // ignored.
        if (flag.Equals("1"))
        {
            NetModuleLocal.db.Comment = -2;
        }
    }

    /// <summary>
    /// One tab-separated row of the pay table. Every field except otherid keeps its loaded value.
    /// StartPay overwrites otherid with a fresh order id on each charge.
    /// </summary>
    public class PayClass
    {
        public int id;
        public string price;
        public string paycode_lt;
        public string paycode_mm;
        public string paycode_dx;
        public string paycode_jd;
        public string otherid;
        public int count;
        public string desc;

        public PayClass() { }
        public void Load(string line)
        {
            // Columns run in this order: id, price, lt, mm, dx, otherid, count, desc, jd. A row
            // needs at least nine columns. A non-numeric id or count throws FormatException.
            string[] parts = line.Split('\t');
            id = int.Parse(parts[0]);
            price = parts[1];
            paycode_lt = parts[2];
            paycode_mm = parts[3];
            paycode_dx = parts[4];
            otherid = parts[5];
            count = int.Parse(parts[6]);
            desc = parts[7];

            // The jd code comes after the description, in the ninth column.
            paycode_jd = parts[8];
        }
    }
}
