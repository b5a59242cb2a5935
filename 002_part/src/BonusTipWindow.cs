/// <summary>
/// Popup whose Awake stores the instance in the static Self field.
/// </summary>
public class BonusTipWindow : PopupWindow
{
	public static BonusTipWindow Self = null;

	void Awake()
	{
		Self = this;
	}
}
