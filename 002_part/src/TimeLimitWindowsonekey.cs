/*
 * One-key full-level offer. Buy refuses when TimeLimitGift[3] is "1" or PowerUpLevel is 30.
 * Otherwise it starts a CandyPower payment.
 */
using UnityEngine;
using Protocol;
public class TimeLimitWindowsonekey : PopupWindow
{
    public static TimeLimitWindowsonekey Self = null;
    void Awake()
    {
        Self = this;

    }
        
	// Use this for initialization
	void Start () 
    {
        base.Start();
	}
	
	// Update is called once per frame
	void Update () 
    {
	    
	}
 
    void Hide()
    {
        base.Hide();
    }

     void Buy()
    {
         if (NetModuleLocal.db.TimeLimitGift[3].Equals("1") || NetModuleLocal.db.PowerUpLevel == 30)
         {
             SysDlg_OK.Push("该礼包你已经拥有", string.Empty, "确定", null);
             return;
         }
        Debug.Log("one key full level");
        SRPayManager.Instance.StartPay(SRPayManager.PayType.CandyPower, SRPayManager.UseType.def, fulllevel);
    }
    
     void fulllevel()
     {
         // Sets OutGameManager.isShopItem, then requests ability type 2.
         OutGameManager.isShopItem = true;
         NetConn.Request(new BuyAbilityReq() { AbilityType = 2 }, NetReqWindow.Self.OnBuyAbility, false);

         // Setting the flag to "1" and saving makes later Buy calls refuse.
         NetModuleLocal.db.TimeLimitGift[3] = "1";
         NetModuleLocal.db.Save();
         OutGameManager.Instance.ShowTimeLimitGift1(1);
         base.Hide();
     }
}
