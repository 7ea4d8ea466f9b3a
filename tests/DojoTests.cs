using System;
using System.IO;
using Game;
using Host;
using UnityEngine;
using Xunit;

// Runs the game from the start on a fresh data folder and types the commands (the dojo jobs; the play
// and problem tests type through it too).
static class DojoHost
{
	// A data folder with what ships, and the records as a fresh start has them.
	public static string NewData()
	{
		GameEngine.m_sysData.Reset();
		Global.g_optionSetInfo.Reset();
		Global.g_ruleSetInfo.Reset();
		Global.g_userInfo.Reset();
		Global.g_ratingInfo.Reset();
		string data = StartTests.ShippedData();
		return data;
	}

	static Runner runner;
	static StringWriter output;

	// The first call starts the game on data; later calls (data null) go on typing into the same
	// game. Returns what the game printed meanwhile.
	public static string Play(string data, params string[] commands)
	{
		TextWriter console = Console.Out;
		if (data != null)
			output = new StringWriter();
		int from = output.GetStringBuilder().Length;
		Console.SetOut(output);
		try
		{
			if (data != null)
			{
				runner = new Runner(data, output);
				runner.Start();
			}
			foreach (string c in commands)
				runner.Run(c);
		}
		finally
		{
			Console.SetOut(console);
		}
		return output.ToString().Substring(from);
	}

	// Title, start anew (a new save), then that main menu button.
	public static string[] Menu(string button) => new[] { "key A", "key A", "wait 2", "click " + button };

	// The in-game menu: surrender, yes; then the loss message is closed.
	public static readonly string[] Resign = { "key Y", "key DOWN", "key A", "key LEFT", "key A", "wait 3", "key A", "wait 2" };

	// The engine is one for the process: a game left behind stops thinking, and one played from
	// the gote side no longer leaves it rotated.
	public static void Done()
	{
		lock (GameEngine.m_lockThink)
			GameEngine.m_thinkType = GameEngine.THINK_TYPE.THINK_NONE;
		GameExtern.ShogiDXLib.DoSS_StopThink(1, 0);
		GameEngine._thread?.Join();
		Unrotate();
	}

	public static void Unrotate()
	{
		if (GameExtern.ShogiDXLib.DoSS_IsRotated() != 0)
			GameExtern.ShogiDXLib.DoSS_RotateBoard();
	}

	// Runs until the human's turn comes (the host lets each frame wait for the CPU's and the partner's moves).
	public static void UntilHumanTurn()
	{
		for (int i = 0; i < 100 && (GameEngine.m_bThinking != 0 || Global.IsPairMode() && GameEngine.MM_GetPairTurn() != GameEngine.MM_PAIR_TURN.ID_PAIR_TURN_HUMAN); i++)
			Play(null, "wait 0.1");
	}

	// Runs until the engine's record holds n moves.
	public static void UntilMoves(int n)
	{
		for (int i = 0; i < 100 && GameExtern.ShogiDXLib.DoSS_GetKifuSize(0) < n; i++)
			Play(null, "wait 0.1");
	}
}

public class DojoTests : System.IDisposable
{
	public void Dispose() => DojoHost.Done();

	// Character 3 of the easy hall stays locked until a pair win opens it.
	[Fact]
	public void LockedCharacterStaysLockedUntilThePairRecordOpensIt()
	{
		DojoHost.Play(DojoHost.NewData(), DojoHost.Menu("MenuBtn_4"));
		string output = DojoHost.Play(null, "key A", "key RIGHT", "key RIGHT", "key RIGHT", "key A", "show DojoSettingWnd");
		Assert.Contains("WSD_SE_SYOGI_NO", output);
		Assert.Contains("DojoCharTab", output);

		Global.g_userInfo.SetPairChara(1);
		Global.g_userInfo.AddPairWin();
		output = DojoHost.Play(null, "key A", "show DojoSettingWnd");
		Assert.Contains("DojoRuleTab", output);
		Assert.Equal(3, Global.g_userInfo.GetDojoChara());
	}

	// Easy hall, first character: a resigned game is a loss in the record, saved; the menu after
	// it changes the character, and the next game starts from there.
	[Fact]
	public void LossIsRecordedAndTheMenuLeadsToTheNextCharacter()
	{
		DojoHost.Play(DojoHost.NewData(), DojoHost.Menu("MenuBtn_4"));
		DojoHost.Play(null, "key A", "key A", "key A", "wait 6");
		DojoHost.UntilHumanTurn();
		Assert.Contains("WSD_LOSE", DojoHost.Play(null, DojoHost.Resign));
		Assert.True(GameRes.g_GameRes.dMenu_Root.activeSelf);
		Global.g_userInfo.Reset();
		Assert.True(ShogiSaveData.g_shogiSaveData.CheckAllUserData());
		ShogiSaveData.g_shogiSaveData.LoadAllUserData();
		Assert.Equal(1, Global.g_userInfo.GetDojoLose(0));

		Assert.Contains("DojoCharTab", DojoHost.Play(null, "key DOWN", "key DOWN", "key A", "wait 2", "show DojoSettingWnd"));
		string output = DojoHost.Play(null, "key RIGHT", "key A", "key A", "wait 6");
		Assert.Contains("WSD_START", output);
		Assert.Equal(3, Global.g_playRule.nCpuLevel);
	}
}
