/// <summary>
/// Popup that keeps its last-awakened instance in the static Self field.
/// </summary>
public class BoastSendWindowFromOutGame : PopupWindow
{
	public static BoastSendWindowFromOutGame Self = null;

	void Awake()
	{
		Self = this;
	}
}
