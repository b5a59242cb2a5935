/*
 * Two-button dialog: the YesButton and NoButton labels come from yes and no. OnYes runs onYes,
 * OnNo runs onNo, and a timeout picks one by timeoutAction.
 */
using System;

public class SysDlg_YesNo : SysDlg
{
	public static void Push(string text, string title, string yes, Action onYes, string no, Action onNo = null, float timeout = 0f, TimeoutAction timeoutAction = TimeoutAction.Yes)
	{
		Push<SysDlg_YesNo>(text, title, new string[] { "YesButton", yes, "NoButton", no }, onYes, onNo, timeout, timeoutAction);
	}

	public void OnYes()
	{
		Answer(true);
	}

	public void OnNo()
	{
		Answer(false);
	}
}
