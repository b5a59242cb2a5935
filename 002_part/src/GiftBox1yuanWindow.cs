/// <summary>
/// Buy shows an already-bought notice if GiftBagsState[1] is "1"; otherwise it hides and pays gift
/// bag 18 through RollManager. Disabling clears IsRandomPrize.
/// </summary>
public class GiftBox1yuanWindow : PopupWindow
{
	public static GiftBox1yuanWindow Self = null;
	public bool superlight;

	void Awake()
	{
		Self = this;
	}

	void Buy()
	{
		if (NetModuleLocal.db.GiftBagsState[1].Equals("1"))
		{
			SysDlg_OK.Push("该礼包已购买", string.Empty, "确定", null, 0, SysDlg.TimeoutAction.Yes);
			return;
		}
		Hide();
		RollManager.Instance.payGiftBag(18, SRPayManager.PayType.GiftBox_SuperGodLight);
	}

	void OnDisable()
	{
		RollManager.Instance.IsRandomPrize = false;
	}
}
