/// <summary>
/// Popup that records its last-woken instance in the static _self field.
/// </summary>
public class ActivityLotteryDescWindow : PopupWindow
{
	public static ActivityLotteryDescWindow _self = null;

	void Awake()
	{
		_self = this;
	}
}
