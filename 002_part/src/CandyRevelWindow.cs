/// <summary>
/// Popup whose static inFever Character.rmbBeginFever sets when a bought fever starts.
/// </summary>
public class CandyRevelWindow : PopupWindow
{
	public static bool inFever;
}
