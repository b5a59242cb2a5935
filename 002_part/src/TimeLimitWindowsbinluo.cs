/*
 * Limited-time offer for the character with Sid 20. Buy refuses when TimeLimitGift[1] is "1" or
 * the inventory already holds Sid 20. Otherwise it starts a Roobin payment, and its roobin
 * callback sends the purchase request, resets the slots, saves and hides the window.
 */
using UnityEngine;
using Protocol;

public class TimeLimitWindowsbinluo : PopupWindow
{
    public static TimeLimitWindowsbinluo Self = null;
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
         if (NetModuleLocal.db.TimeLimitGift[1].Equals("1"))
         {
             SysDlg_OK.Push("该礼包你已经拥有", string.Empty, "确定", null);
             return;
         }
         
         // Scans the whole inventory and stops at the first character with Sid 20.
         foreach (NetLocalDB.CharacterInfo info in NetModuleLocal.db.CharacterInven)
         {
             if (info.Sid == 20)
             {
                 SysDlg_OK.Push("您已经拥有角色", string.Empty, "确定", null);
                 return;
             }
         }
        Debug.Log("购买小侦探");
        // roobin runs only as the payment's callback.
        SRPayManager.Instance.StartPay(SRPayManager.PayType.Roobin, SRPayManager.UseType.def, roobin);
    }

     void roobin()
     {
         GameSystem.boobin = false;
         // Sends the buy request, with NetReqWindow.Self.OnBuyCharacter as the response handler.
         NetConn.Request(new BuyCharacterReq() { Sid = 20 }, NetReqWindow.Self.OnBuyCharacter, false);
         CharacterSlot.ResetSlots();

         NetModuleLocal.db.Save();
         base.Hide();
     }
}
