public class TimeLimitGiftWindowsredhat : PopupWindow
{
	public static TimeLimitGiftWindowsredhat Self = null;

	void Awake()
	{
		Self = this;
	}
}
