/*
 * One-button dialog: OK answers yes and runs onOk. Since onNo is null, a No timeout closes it with
 * no callback.
 */
using System;

public class SysDlg_OK : SysDlg
{
	public static void Push(string text, string title = "", string ok = "确定", Action onOk = null, float timeout = 0f, TimeoutAction timeoutAction = TimeoutAction.Yes)
	{
		Push<SysDlg_OK>(text, title, new string[] { "OkButton", ok }, onOk, null, timeout, timeoutAction);
	}

	public void OnOk()
	{
		Answer(true);
	}
}
