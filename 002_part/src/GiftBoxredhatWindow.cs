/// <summary>
/// Buy shows an already-bought notice if GiftBagsState[3] is "1"; otherwise it hides and pays gift
/// bag 16 through RollManager. Disabling clears IsRandomPrize.
/// </summary>
public class GiftBoxredhatWindow : PopupWindow
{
	public static GiftBoxredhatWindow Self = null;
	public bool redhat;

	void Awake()
	{
		Self = this;
	}

	void Buy()
	{
		if (NetModuleLocal.db.GiftBagsState[3].Equals("1"))
		{
			SysDlg_OK.Push("该礼包已购买", string.Empty, "确定", null, 0, SysDlg.TimeoutAction.Yes);
			return;
		}
		Hide();
		RollManager.Instance.payGiftBag(16, SRPayManager.PayType.Gift_redhat);
	}

	void OnDisable()
	{
		RollManager.Instance.IsRandomPrize = false;
	}
}
