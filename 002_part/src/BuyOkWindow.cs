/// <summary>
/// Popup that keeps its last-awakened instance in the static Self field.
/// </summary>
public class BuyOkWindow : PopupWindow
{
	public static BuyOkWindow Self = null;

	void Awake()
	{
		Self = this;
	}
}
