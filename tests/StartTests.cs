using System;
using System.IO;
using Game;
using Host;
using UnityEngine;
using Xunit;

// The start, each job from the start through the host with typed commands.
public class StartTests : IDisposable
{
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;
	Runner runner;

	// The game prints on the console: it is read for the whole test. The user data starts as in a
	// new process, whatever other tests left in the statics.
	public StartTests()
	{
		Console.SetOut(output);
		GameEngine.m_sysData.Reset();
		Global.g_optionSetInfo.Reset();
		Global.g_ruleSetInfo.Reset();
		Global.g_userInfo.Reset();
		Global.g_ratingInfo.Reset();
	}

	public void Dispose()
	{
		Console.SetOut(console);
	}

	// As in a fresh process: new system data, and the options, rule sets, rating and user record read
	// from it (a test's game or save leaves its own behind).
	internal static void FreshData()
	{
		GameEngine.m_sysData = new GameEngine.SYSTEM_DATA();
		Global.g_optionSetInfo = GameEngine.m_sysData.m_option;
		Global.g_ruleSetInfo = GameEngine.m_sysData.m_InfoRule;
		Global.g_ratingInfo = GameEngine.m_sysData.m_infoRating;
		Global.g_userInfo = GameEngine.m_sysData.m_infoUser;
	}

	// A new data folder with what ships (StreamingAssets), as the start command's own.
	internal static string ShippedData()
	{
		string data = Path.Combine(Path.GetTempPath(), "host-" + Guid.NewGuid().ToString("N"));
		string from = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "StreamingAssets");
		foreach (string f in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
		{
			string to = data + "/StreamingAssets" + f.Substring(from.Length);
			Directory.CreateDirectory(Path.GetDirectoryName(to));
			File.Copy(f, to);
		}
		return data;
	}

	// A data folder with what ships, and a save when wanted.
	static string NewData(bool saved = false)
	{
		string data = ShippedData();
		if (saved)
			using (var t = new StartTests())
				t.Play(data, "key A", "key A");
		return data;
	}

	// Starts the game on that data folder, types the commands and returns what it printed.
	string Play(string data, params string[] commands)
	{
		runner = new Runner(data, output);
		runner.Start();
		foreach (string c in commands)
			runner.Run(c);
		return output.ToString();
	}

	static bool Shown(GameObject window) => window.activeInHierarchy && window.GetComponent<UIPanel>().alpha == 1;

	[Fact]
	public void StartUpShowsTheTitle()
	{
		string output = Play(NewData(), "show StartPanel");
		Assert.True(Shown(ShogiWndMgr.Instance.startObj));
		Assert.Contains("  FromStartBtn", output);
		Assert.Equal(KeyCode.D, InputManager.Instance.padConfig.Pad[(int)InputManager.SystemPad.A_Up]);
	}

	[Fact]
	public void StartAnewSavesTheUserDataAndOpensTheMainMenu()
	{
		string data = NewData();
		Play(data, "key A", "key A");
		Assert.True(File.Exists(Path.Combine(data, "UserSave.dat")));
		Assert.True(Shown(ShogiWndMgr.Instance.mainMenuObj));

		// With data there, 1002 asks first; YES formats it (the name set on creation is gone).
		string output = Play(data, "key A", "show msgText", "key LEFT", "key A", "key A");
		Assert.Contains("セーブデータがあります。", output);
		Assert.Equal("", GameEngine.m_sysData.m_chPlayerName);
		Assert.True(Shown(ShogiWndMgr.Instance.mainMenuObj));
	}

	[Fact]
	public void ContinueLoadsTheSaveOrStaysOnStartAnew()
	{
		string data = NewData(saved: true);
		GameEngine.m_sysData.m_chPlayerName = "";
		Play(data, "key RIGHT", "key A");
		Assert.Equal("プレイヤー", GameEngine.m_sysData.m_chPlayerName);
		Assert.True(Shown(ShogiWndMgr.Instance.mainMenuObj));

		string output = Play(NewData(), "key RIGHT", "key A", "show msgText");
		Assert.Contains("セーブデータを作成しました。", output);
	}

	[Fact]
	public void HelpOpensTheShippedPage()
	{
		string data = NewData();
		string output = Play(data, "key X");
		Assert.Contains("[url] " + data + "/StreamingAssets/HelpContents/index.htm", output);
		Assert.True(File.Exists(Path.Combine(data, "StreamingAssets/HelpContents/index.htm")));
	}

	[Fact]
	public void EachMainMenuEntryOpensItsWindow()
	{
		string data = NewData(saved: true);
		for (int i = 1; i <= 7; i++)
		{
			Play(data, "key RIGHT", "key A", "click MenuBtn_" + i);
			ShogiWndMgr m = ShogiWndMgr.Instance;
			GameObject window = new[] { m.gameMenuObj, m.ratingObj, m.pairObj, m.dojoObj, m.schoolObj, m.creditObj, m.settingObj }[i - 1];
			Assert.True(window.activeInHierarchy && !m.mainMenuObj.activeSelf, "MenuBtn_" + i);
		}
	}

	[Fact]
	public void GameSettingsLeadToTheLoadWindowAndBack()
	{
		Play(NewData(saved: true), "key RIGHT", "key A", "click MenuBtn_1", "key DOWN", "key A");
		Assert.True(OpenPanelManager.Instance.gameObject.activeSelf);
		runner.Run("key B");
		Assert.False(OpenPanelManager.Instance.gameObject.activeSelf);
		Assert.True(Shown(ShogiWndMgr.Instance.gameMenuObj));
	}

	[Fact]
	public void MainMenuBAsksBeforeGoingBackToTheTitle()
	{
		string output = Play(NewData(saved: true), "key RIGHT", "key A", "key B", "show msgText", "key A");
		Assert.Contains("タイトル画面へ戻ります。", output);
		Assert.True(Shown(ShogiWndMgr.Instance.mainMenuObj));
		runner.Run("key B");
		runner.Run("key LEFT");
		runner.Run("key A");
		Assert.True(Shown(ShogiWndMgr.Instance.startObj));
		Assert.False(ShogiWndMgr.Instance.mainMenuObj.activeSelf);
	}

	[Fact]
	public void CreditsShowAndBReturnsToTheMainMenu()
	{
		Play(NewData(saved: true), "key RIGHT", "key A", "click MenuBtn_6");
		Assert.True(Shown(ShogiWndMgr.Instance.creditObj));
		runner.Run("key B");
		Assert.False(ShogiWndMgr.Instance.creditObj.activeSelf);
		Assert.True(Shown(ShogiWndMgr.Instance.mainMenuObj));
	}

	[Fact]
	public void QuitAsksAndOnlyYesEnds()
	{
		string output = Play(NewData(), "quit", "show msgText", "key A");
		Assert.Contains(GameEngine.IDS_MSG_APPLICATION_QUIT.Replace("\n", "\\n"), output);
		Assert.False(runner.Ended);
		runner.Run("quit");
		runner.Run("key LEFT");
		runner.Run("key A");
		Assert.True(runner.Ended);
	}

	[Fact]
	public void UnknownCommandsAreAnswered()
	{
		string output = Play(NewData(), "jump", "key Z", "wait x", "click Nowhere");
		Assert.Contains("unknown command: jump", output);
		Assert.Contains("unknown key: Z", output);
		Assert.Contains("wait needs a number of seconds", output);
		Assert.Contains("no active object to click: Nowhere", output);
	}
}

// The check the title's continue rests on: a damaged save fails the MD5 of SwitchIO.
public class SwitchIOTests
{
	[Fact]
	public void ADamagedSaveFailsItsMD5Check()
	{
		PlayerLoop.DataPath = Path.Combine(Path.GetTempPath(), "host-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(PlayerLoop.DataPath);
		var slot = new SwitchIO(8);
		slot.Write(new GameEngine.SYSTEM_DATA().GetBytes());
		Assert.NotNull(slot.ReadBytes());
		string file = Path.Combine(PlayerLoop.DataPath, "UserSave.dat");
		byte[] bytes = File.ReadAllBytes(file);
		bytes[10] ^= 1;
		File.WriteAllBytes(file, bytes);
		Assert.Null(slot.ReadBytes());
		Assert.False(slot.isOperateSuccess);
	}
}
