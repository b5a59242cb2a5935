/*
 * One item in the diamond shop. SetData loads a DATACASH row, fills name, icon and price, and
 * picks sale artwork, while also checking the locally saved month-card state. Buy maps the row's
 * ID to an SRPayManager pay type, starts payment and briefly disables the button. MonthSuccess
 * records a month-card purchase in NetModuleLocal.db, adds 50 diamonds, saves and redraws the slot
 * as row 1.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Collections;

public class GemSlot : MonoBehaviour
{
    UILabel mName;
    UILabel mCost;
    UISprite mIcon;
    SysTable.DATACASH mData;
    UIButton mButton;
    GameObject mbg;

    UISprite mSaleBg;
    UISprite mSale;
    void Awake()
    {
        Transform tm = transform;
        mName = tm.FindChild("Name").GetComponent<UILabel>();
        mCost = tm.FindChild("SelectButton/Text").GetComponent<UILabel>();
        mIcon = tm.FindChild("Icon").GetComponent<UISprite>();
        mButton = tm.FindChild("SelectButton").GetComponent<UIButton>();
        mbg = tm.FindChild("aa").gameObject;
        mSaleBg = tm.FindChild("SelectButton/Background").GetComponent<UISprite>();
        mSale = tm.FindChild("BG1").GetComponent<UISprite>();
    }

    public void SetData(int sid)
    {
        int iDay = 0;
        DateTime now = DateTime.Now;

        // BuyNowTime holds year, month and day strings at indices 0 to 2; more than 30 whole days
        // since that date ends the card. Example: bought on 1 March and checked on 2 April gives
        // 32 days, so MonthCard becomes 0.
        if (NetModuleLocal.db.MonthCard == 1)
        {
            DateTime dt = new DateTime(int.Parse(NetModuleLocal.db.BuyNowTime[0]),
                                                int.Parse(NetModuleLocal.db.BuyNowTime[1]), int.Parse(NetModuleLocal.db.BuyNowTime[2]));
            if ((now - dt).Days > 30)
            {
                NetModuleLocal.db.MonthCard = 0;
            }
        }


        // GetRewardDay is a day of the month, so this fires on the first SetData of each new day
        // while the card is active, then stores today and saves.
        if (now.Day != NetModuleLocal.db.GetRewardDay)
        {
            if (NetModuleLocal.db.MonthCard == 1)
            {
                NetModuleLocal.db.BuyNowTime[3] = iDay.ToString();
                NetModuleLocal.db.GetRewardDay = now.Day;
                NetModuleLocal.db.Save();
            }
        }

        mData = SysTable.Get<SysTable.DATACASH>(sid);

        // Rows with market_code 2 use the artwork of the row five lower; for example, row 7 shows
        // the case 2 sprites.
        if (mData.market_code == 2)
        {
            sid -= 5;
        }
        mName.text = mData.name;

        mIcon.spriteName = mData.iconname.ToLower();
        mIcon.MakePixelPerfect();

        // N0 adds group separators with no decimals; for example, 1200 shows as 1,200元 in a
        // culture using commas.
        mCost.text = string.Format("{0:N0}元", mData.price);

        if (sid > 0)
        {
            // Values other than 1 to 3 leave the sale sprites as they were.
            switch (sid)
            {
                case 1:
                    mSaleBg.spriteName = "2yuan";
                    mSale.spriteName = "20 2";
                    break;
                case 2:
                    mSaleBg.spriteName = "BTN_15";
                    mSale.spriteName = "188";
                    break;
                case 3:
                    mSaleBg.spriteName = "BTN-_30";
                    mSale.spriteName = "488";
                    break;
            }
        }
    }



    public void Reset()
    {
        NetReqWindow.Self.Hide();
    }

    void Buy()
    {
        // That sprite marks the item as already taken, so taps do nothing.
        if (mSaleBg.spriteName.Equals("add_partner_button_geted")) return;

        mButton.isEnabled = false;
        // EnableBtn re-enables the button 0.1 s later, which blocks double taps.
        StartCoroutine(EnableBtn());

        SRPayManager.PayType payType = SRPayManager.PayType.def;
        // Uses the table row's ID, not the adjusted sid from SetData; other IDs pay with
        // PayType.def.
        int sid = mData.ID;
        switch (sid)
        {
            case 1:
                payType = SRPayManager.PayType.gem20;
                break;
            case 2:
                payType = SRPayManager.PayType.gem156;
                break;
            case 3:
                payType = SRPayManager.PayType.gem420;
                break;
        }
        SRPayManager.Instance.StartPay(payType, SRPayManager.UseType.def, null);
    }

    void MonthSuccess()
    {
        int iDay = 1;
        DateTime now = DateTime.Now;
        NetModuleLocal.db.BuyNowTime[0] = now.Year.ToString();
        NetModuleLocal.db.BuyNowTime[1] = now.Month.ToString();
        NetModuleLocal.db.BuyNowTime[2] = now.Day.ToString();
        NetModuleLocal.db.BuyNowTime[3] = iDay.ToString();
        NetModuleLocal.db.GetRewardDay = now.Day;
        NetModuleLocal.db.NumDiamonds += 50;
        // The account and the cash display are synced from the saved diamond count.
        Account.Instance.SetDiamond(NetModuleLocal.db.NumDiamonds);
        OutGameManager.Instance.SetCash();
        mButton.isEnabled = false;
        NetModuleLocal.db.MonthCard = 1;
        NetModuleLocal.db.Save();

        SetData(1);
    }

    IEnumerator EnableBtn()
    {
        yield return new WaitForSeconds(0.1f);
        mButton.isEnabled = true;
    }
    
}
