using System;
using System.Threading;
using Game;
using GameExtern;
using Xunit;

// A game against the CPU from the start through the host; the hint, undo, analysis and replay
// tests share it.
public abstract class CpuGame : IDisposable
{
	protected static int Pos => ShogiDXLib.DoSS_GetCurrentPos(0);

	// From the title through the game settings to a new game against the CPU; the user moves first or second.
	protected void Start(bool userFirst = true)
	{
		DojoHost.Play(StartTests.ShippedData(), "key A", "key A");
		Global.g_optionSetInfo.nUseRandom = 1;
		Run("click MenuBtn_1", "key A", "key A", "key DOWN");
		for (int i = 0; i < 3 && RuleSetTabPVC.Instance.nFirstPlayer != (userFirst ? 0 : 1); i++)
			Run("key RIGHT");
		Run("key A", "wait 3");
		UntilUsersTurn();
	}

	// Runs until the user is to move (the host lets each frame wait for the CPU's move).
	protected void UntilUsersTurn()
	{
		for (int i = 0; i < 100 && (ShogiDXLib.DoSS_GetCurrentPlayer() != 0 || GameEngine.m_bThinking != 0); i++)
			Run("wait 0.1");
		Run("wait 1");
	}

	protected static void Run(params string[] commands) => DojoHost.Play(null, commands);

	// The user's move, a click on each square (square = row * 16 + column); the CPU answers.
	protected void Play(int src, int dst)
	{
		Run("click b_" + src.ToString("x2"), "click b_" + dst.ToString("x2"));
		UntilUsersTurn();
	}

	// Resigns from the game menu and closes the end message: the replay bar follows.
	protected void Resign() => Run("key Y", "click MenuBtn_Surrender", "wait 1", "click Btn0_Yes", "wait 5", "key A", "wait 3");

	// No CPU thinking left behind, and the rule sets and the board as in a fresh process.
	public void Dispose()
	{
		GameEngine.KillTimer(GameEngine.TimeReplay.None);
		StartTests.FreshData();
		DojoHost.Unrotate();
	}
}

public class AnalysisTests : CpuGame
{
	[Fact]
	public void HintShowsALegalMoveOnTheBoard()
	{
		Start();
		int arrows = GameRes.g_GameRes.arrow_root.transform.childCount;
		Run("key X");
		GameEngine.MOVE hint = GameEngine.m_HintMoves[0];
		ShogiDXLib.DoSS_GetBoard(out int[] board, out int[] up, out int[] down, 0);
		Assert.InRange(ShogiDXLib.DoSS_CheckMoveable(board, up, down, hint.nSrcPos, hint.nDstPos, hint.nSrcKind), 0, 2);
		Assert.Equal(arrows + 1, GameRes.g_GameRes.arrow_root.transform.childCount);
		Assert.True(ControlButton_Root.Instance.isEnableKey);
		// The arrow goes once the move is played.
		Play(hint.nSrcPos, hint.nDstPos);
		Assert.Equal(arrows, GameRes.g_GameRes.arrow_root.transform.childCount);
	}

	[Fact]
	public void UndoTakesBackTheAnswerAndTheMoveSoTheUserMovesAgain()
	{
		Start();
		ShogiDXLib.DoSS_GetBoard(out int[] start, out _, out _, 0);
		Play(0x73, 0x63);
		Assert.Equal(2, Pos);
		Run("key B");
		ShogiDXLib.DoSS_GetBoard(out int[] board, out _, out _, 0);
		Assert.Equal(start, board);
		Assert.Equal(0, Pos);
		Assert.Single(GameEngine.m_sKifuStrings);
		Play(0x77, 0x67);
		Assert.Equal(2, Pos);
		Assert.Contains("３六歩", GameEngine.m_sKifuStrings[1]);
	}

	[Fact]
	public void UndoBeforeTheUsersFirstMoveIsRefused()
	{
		Start(userFirst: false);
		Assert.Equal(1, Pos);
		Run("key B");
		Assert.Equal(1, Pos);
		Assert.Equal(2, GameEngine.m_sKifuStrings.Count);
	}

	[Fact]
	public void AnalysisValuesEachMoveDrawsTheGraphAndEndsItsThread()
	{
		Start();
		Play(0x77, 0x67);
		Resign();
		Run("key L", "key R");
		for (int i = 0; i < 100 && GameEngine.IsKaisekiState(); i++)
		{
			Thread.Sleep(50);
			Run("wait 0.1");
		}
		Assert.Null(GameEngine._thread);
		Assert.NotEqual("", GameEngine.m_MoveArray[1].szValue);
		Assert.True(AnalysisGraph.Instance.graphDotsObj.transform.childCount > 2);
		Run("key L");
		Assert.False(GameRes.g_GameRes.analysis_Root.activeSelf);
	}
}
