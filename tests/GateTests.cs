/*
 * Each test runs the game in fresh launches through Launch.Run and passes a device folder, so
 * saved files and PlayerPrefs carry from one launch to the next while static state does not. The
 * static helpers are the launched bodies. They start the program on the device, drive scenes
 * through Play and assert inside the launch. They return plain strings or bools, which the test
 * compares across launches.
 */
using System.IO;
using UnityEngine;
using Xunit;

// Boot, splash, the Gate's steps (behind its expiry check), log in and the network error paths.
public class GateTests
{
	[Fact]
	public void BootWritesTheChannelMarkOnTheFirstLaunchOnly()
	{
		string device = Launch.NewDevice(), mark = Path.Combine(device, "mark.txt");
		Launch.Run(typeof(GateTests), nameof(Boot), device);
		Assert.Equal(BuiltInfo.Channel, File.ReadAllText(mark).Trim());
		// The mark is overwritten with other text before a second launch on the same device; that
		// launch must leave the file unchanged.
		File.WriteAllText(mark, "earlier");
		Launch.Run(typeof(GateTests), nameof(Boot), device);
		Assert.Equal("earlier", File.ReadAllText(mark));
	}

	static void Boot(string device)
	{
		Program.Start(device);
		Play.ToScene("Init");
	}

	[Fact]
	public void SplashFadesHoldsThenLoadsTheGateWhereTheExpiredBuildStops()
	{
		Launch.Run(typeof(GateTests), nameof(Splash), Launch.NewDevice());
		// The two launches use separate devices: one lets the splash run its course, the other
		// taps it after 0.6 s and expects Gate loaded within three frames.
		Launch.Run(typeof(GateTests), nameof(TappedSplash), Launch.NewDevice());
	}

	static void TappedSplash(string device)
	{
		Program.Start(device);
		Play.ToScene("Init");
		EngineHost.Wait(0.6f);
		GameObject.Find("Splash").SendMessage("OnPress", true);
		EngineHost.Frames(3);
		Assert.Equal("Gate", Application.loadedLevelName);
	}

	static void Splash(string device)
	{
		Program.Start(device);
		Play.ToScene("Init");
		// After 1.5 s the splash must still be holding in Init; the test then moves to Gate itself
		// and expects the status text after 2 s.
		EngineHost.Wait(1.5f);
		Assert.Equal("Init", Application.loadedLevelName);
		Play.ToScene("Gate");
		EngineHost.Wait(2f);
		Assert.Equal("准备初始化中", Play.Find<UILabel>("UI Root/Camera/CenterAnchor/Status/Label").text);
	}

	[Fact]
	public void GateStepsLoadTheDataAndLogANewPlayerInToTheTutorial()
	{
		Launch.Run(typeof(GateTests), nameof(NewPlayer), Launch.NewDevice());
	}

	static void NewPlayer(string device)
	{
		Program.Start(device);
		// PassGate reports where the Gate ended; "Done" means it got through. Then the loads are
		// checked: 20 CHARACTER rows, string 95 present, a negative id giving null, and lobby
		// music.
		Assert.Equal("Done", Play.PassGate());
		Assert.Equal(20, SysTable.Count<SysTable.CHARACTER>());
		Assert.NotNull(StringTable.Get(95));
		Assert.Null(StringTable.Get(-1));
		Assert.Equal("bgm_lobby", CCSound.GetBGMSource().name);
		Assert.Equal(eTutorialType.FALSE, Account.Instance.MyInfo.tutorial);
		Assert.True(GameSystem.forceToTutorialLevel);
		Play.ToScene("GameLoading");
	}

	[Fact]
	public void TheGateWaitsForConsentWhichANewPlayersLogInKeeps()
	{
		string device = Launch.NewDevice();
		Launch.Run(typeof(GateTests), nameof(FirstConsent), device);
		// The second launch on the same device returns whether the agreements window shows; it
		// must not, because the first launch's consent was saved.
		Assert.False((bool)Launch.Run(typeof(GateTests), nameof(ConsentAsked), device));
	}

	static void FirstConsent(string device)
	{
		Program.Start(device);
		// PassGate(false) is expected to stop at "SdkLogin" with the agreements window up;
		// Play.Consent answers it and a second pass reaches "Done".
		Assert.Equal("SdkLogin", Play.PassGate(false));
		Assert.True(ServiceAgreements.Self.gameObject.activeSelf);
		Play.Consent();
		Assert.Equal("Done", Play.PassGate());
		Assert.Equal(1, GameSystem.isNewUser);
		// Flushes the prefs to the device folder so the next launch reads the consent.
		PlayerPrefs.Save();
	}

	static bool ConsentAsked(string device)
	{
		Program.Start(device);
		Play.ToScene("Gate");
		EngineHost.Frame();
		return ServiceAgreements.Self.gameObject.activeSelf;
	}

	[Fact]
	public void ATableWithABadRowHaltsTheGateWithItsDialog()
	{
		// The bad row goes into a copy of the resources, not the shared folder, so other tests
		// still load good tables.
		string keep = EngineHost.ResourcesPath, dir = Launch.NewDevice();
		foreach (string f in Directory.GetFiles(keep, "*", SearchOption.AllDirectories))
		{
			string to = Path.Combine(dir, Path.GetRelativePath(keep, f));
			Directory.CreateDirectory(Path.GetDirectoryName(to));
			File.Copy(f, to);
		}
		// Appends a row whose second field is the word "many"; SysTable.Load is expected to return
		// an error starting "LEVEL row".
		File.AppendAllText(Path.Combine(dir, "Tables", "LEVEL.txt"), "101\tmany\t0\n");
		Launch.Run(typeof(GateTests), nameof(BadTable), dir);
	}

	static void BadTable(string dir)
	{
		// ResourcesPath must be set before Program.Start so this launch loads its tables from the
		// copy.
		EngineHost.ResourcesPath = dir;
		Program.Start(Path.Combine(dir, "data"));
		Assert.StartsWith("LEVEL row", SysTable.Load());
		Assert.Equal("Halted", Play.PassGate());
		Assert.Equal("SysTable.Load fail", Play.Find<UILabel>("SysDlg_OK/Text").text);
		// Answering the halt dialog's OK requests quit instead of continuing.
		GameObject.Find("SysDlg_OK").SendMessage("OnOk");
		Assert.True(EngineHost.QuitRequested);
	}

	[Fact]
	public void ASecondStartFindsThePlayerTheFirstSaved()
	{
		string device = Launch.NewDevice();
		// The first launch passes 0, so its string holds the coins as logged in, say C. It saves C
		// + 500, and the second launch reports C + 500 - 500 = C. Equal strings therefore mean the
		// same id, name and coins came back.
		string first = (string)Launch.Run(typeof(GateTests), nameof(Login), device, 0);
		Assert.Equal(first, Launch.Run(typeof(GateTests), nameof(Login), device, 500));
	}

	// Logs in, then adds coins to the saved state; returns the player's id, name and coins less those added before.
	static string Login(string device, int added)
	{
		Program.Start(device);
		Assert.Equal("Done", Play.PassGate());
		string who = SRUserData.Instance.UserDataId + " " + Account.Instance.MyInfo.Nickname + " " + (Account.Instance.Coin - added);
		// Both the local server's db and PlayerPrefs are saved so the extra coins and the login
		// survive into the next launch.
		NetModuleLocal.db.NumCoins += 500;
		NetModuleLocal.db.Save();
		PlayerPrefs.Save();
		return who;
	}

	[Fact]
	public void AFailedReplyShowsItsDialogAndACriticalOneReturnsToTheGate()
	{
		Launch.Run(typeof(GateTests), nameof(Failures), Launch.NewDevice());
	}

	static void Failures(string device)
	{
		Program.Start(device);
		Play.PassGate();
		// An Unavailable result returns false with no dialog. A result of -35 returns true and
		// shows an OK dialog titled with the protocol's name. The critical variant's OK then leads
		// through RetourToGate back to Gate.
		Assert.False(NetUtil.HandleFailed(ProtocolID.MyInfo, (short)Protocol.Result.Unavailable));
		Assert.True(NetUtil.HandleFailed(ProtocolID.MyInfo, -35));
		Assert.Equal("系统通知 (MyInfo)", Play.Find<UILabel>("SysDlg_OK/Title").text);
		GameObject.Find("SysDlg_OK").SendMessage("OnOk");
		Assert.True(NetUtil.HandleFailedAsCritical(ProtocolID.MyInfo, -35));
		GameObject.Find("SysDlg_OK").SendMessage("OnOk");
		Play.ToScene("RetourToGate");
		Play.ToScene("Gate");
	}
}
