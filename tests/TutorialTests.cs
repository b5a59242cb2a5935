using UnityEngine;
using Xunit;

// The first-run tutorial level, the lobby tutorial, the hints and the first-entry profile.
public class TutorialTests
{
	[Fact]
	public void EachHintShowsOnceAndOneAskedWhileAnotherIsOpenComesLater()
	{
		string device = Launch.NewDevice();
		// the play menu asks for the item hint, then the walk-tag hint while the first is open
		Assert.Equal("2", Launch.Run(typeof(TutorialTests), nameof(PlayMenuHint), device));
		Assert.Equal("3", Launch.Run(typeof(TutorialTests), nameof(PlayMenuHint), device));
		Assert.Equal("", Launch.Run(typeof(TutorialTests), nameof(PlayMenuHint), device));
	}

	static string PlayMenuHint(string device)
	{
		Play.ToLobby(device);
		OutGameManager.Instance.ShowPlayMenu();
		EngineHost.Frames(30);
		string shown = "";
		for (int i = 0; i < 5; i++)
		{
			if (GameObject.Find("TopLayer/Anchor/SubTutorialWindow/Type" + i).activeInHierarchy)
				shown += i;
		}
		SubTutorialWindow.Self.Hide();
		EngineHost.Frames(30);
		return shown;
	}
}
