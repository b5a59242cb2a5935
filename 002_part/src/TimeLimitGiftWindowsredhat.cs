/// <summary>
/// The time-limited offer of character 14, as TimeLimitWindowsbinluo offers character 20.
/// </summary>
public class TimeLimitGiftWindowsredhat : PopupWindow
{
	public static TimeLimitGiftWindowsredhat Self = null;

	void Awake()
	{
		Self = this;
	}

	void Buy()
	{
		// TimeLimitGift[2] is this offer's bought flag and is "1" once redhat has run; owning
		// character 14 also blocks buying.
		if (NetModuleLocal.db.TimeLimitGift[2].Equals("1") || NetModuleLocal.db.GetCharacter(14) != null)
		{
			SysDlg_OK.Push("该礼包你已经拥有", string.Empty, "确定", null);
			return;
		}
		// redhat is handed to StartPay as the callback for this pay type.
		SRPayManager.Instance.StartPay(SRPayManager.PayType.RedHat, SRPayManager.UseType.def, redhat);
	}

	void redhat()
	{
		NetConn.Request(new BuyCharacterReq() { Sid = 14 }, NetReqWindow.Self.OnBuyCharacter, false);
		// The flag is set and saved as soon as the request is sent, without waiting for
		// OnBuyCharacter.
		NetModuleLocal.db.TimeLimitGift[2] = "1";
		NetModuleLocal.db.Save();
		Hide();
	}
}
