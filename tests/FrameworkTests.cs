/*
 * Checks the system dialog queue after an engine reset. Two pushed dialogs show one at a time, and
 * OK's SendMessage hands over to the Yes/No. The Yes/No's 2-second timeout then answers No on its
 * own, which happens between 1.9 s and 2.1 s of waiting.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class FrameworkTests
{
	[Fact]
	public void SysDlgQueuesAndAnswersBySendMessageOrTimeout()
	{
		EngineHost.Reset(Launch.NewDevice());
		var answers = new List<string>();
		SysDlg_OK.Push("first", "T1", "OK", () => answers.Add("ok"));
		SysDlg_YesNo.Push("second", "T2", "Yes", () => answers.Add("yes"), "No", () => answers.Add("no"), 2f, SysDlg.TimeoutAction.No);
		Assert.True(SysDlg.IsPushedAny);
		Assert.False(GameObject.Find("SysDlg_YesNo").activeSelf);
		Assert.Equal("first", GameObject.Find("SysDlg_OK/Text").GetComponent<UILabel>().text);

		GameObject.Find("SysDlg_OK").SendMessage("OnOk");
		Assert.Equal("T2", GameObject.Find("SysDlg_YesNo/Title").GetComponent<UILabel>().text);
		EngineHost.Wait(1.9f);
		Assert.Equal(new[] { "ok" }, answers);
		EngineHost.Wait(0.2f);
		Assert.Equal(new[] { "ok", "no" }, answers);
		Assert.False(SysDlg.IsPushedAny);
	}
}
