/*
 * Popup, reachable through the static Self, that starts a payment and, in its callback, buys an
 * ability and marks a time-limited gift as bought.
 */
using UnityEngine;

public class PowerOneKeyFullWindow : PopupWindow
{
    #region Public Member Variables --------------------------------------

    static public PowerOneKeyFullWindow Self = null;

    #endregion

    #region Public Methods -----------------------------------------------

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
    }
    void Hide()
    {
        base.Hide();
    }

    void GetBtn()
    {
        SRPayManager.Instance.StartPay(SRPayManager.PayType.PetUp, SRPayManager.UseType.def, this.timeLimitGiftonekeyfulllevel);
    }
    /// <summary>
    /// Passed to StartPay as the callback. It logs an event, sends a BuyAbilityReq with AbilityType
    /// 2, saves TimeLimitGift[3] as "1", counts the gift, shows the confirmation and hides the
    /// window.
    /// </summary>
    void timeLimitGiftonekeyfulllevel()
    {
        ATMSdk.Instance.onEvent("click_013", "type,1");
        OutGameManager.isShopItem = true;
        BuyAbilityReq buyAbilityReq = new BuyAbilityReq();
        buyAbilityReq.AbilityType = 2;
        NetConn.Request(buyAbilityReq, NetReqWindow.Self.OnBuyAbility, false);

        NetModuleLocal.db.TimeLimitGift[3] = "1";
        NetModuleLocal.db.Save();
        OutGameManager.Instance.ShowBuyOkWindow();
        NetModuleLocal.db.giftcount += 1;
        OutGameManager.Instance.ShowTimeLimitGift1(0);
        Hide();
    }
    void Update()
    {
       
    }
    #endregion
}
