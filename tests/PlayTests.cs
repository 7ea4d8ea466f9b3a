using System;
using System.Collections.Generic;
using System.Linq;
using Game;
using GameExtern;
using UnityEngine;
using Xunit;

// Playing a game: each job from the start through the host, on the engine stand-in.
public class PlayTests : IDisposable
{
	// From the title through the game settings window (4) to the board: opponent 0 the CPU, 1 a
	// second player, 2 kifu input. 1P moves first (the CPU tab's focus starts on the level, the 2P
	// tab's on the first player), then the rule tab's own keys.
	void StartGame(int opponent, params string[] rules)
	{
		string data = StartTests.ShippedData();
		Dispose();
		var commands = new List<string> { "key A", "key A", "click MenuBtn_1", "key A" };
		commands.AddRange(Enumerable.Repeat("key DOWN", opponent));
		commands.Add("key A");
		if (opponent == 0)
			commands.Add("key DOWN");
		if (opponent < 2)
			commands.Add("key RIGHT");
		commands.AddRange(rules);
		commands.AddRange(new[] { "key A", "wait 3" });
		DojoHost.Play(data, commands.ToArray());
	}

	// As in a fresh process: the rule sets that the settings window changes are the defaults, and
	// the engine's board is not turned.
	public void Dispose()
	{
		StartTests.FreshData();
		DojoHost.Unrotate();
	}

	static string Play(params string[] commands) => DojoHost.Play(null, commands);

	static int Pos => ShogiDXLib.DoSS_GetCurrentPos(0);
	static int Status { get { int m = 0; return ShogiDXLib.DoSS_GetStatus(ref m); } }
	static string Kifu(int n) => GameEngine.m_sKifuStrings[n];

	// A position in the engine's standard orientation: codes by square (row * 16 + column).
	static void SetPosition(int[] hand, params int[] squareCode)
	{
		int[] board = new int[256];
		for (int i = 0; i < squareCode.Length; i += 2)
			board[squareCode[i]] = squareCode[i + 1];
		ShogiDXLib.DoSS_SetIniBoard(board, new int[8], hand);
		GameEngine.AddKifuList();
		GameEngine.UpdateBoard(GameEngine.DRAW_TYPE.ALL_BOARD);
	}

	[Fact]
	public void AgainstTheCpuAnIllegalTargetIsRefusedAndTheCpuAnswersOnTheBoard()
	{
		StartGame(0);
		Assert.Equal(2, Status);
		// 2七 to 2五 is no pawn move: refused, the pawn stays.
		Play("click b_78", "click b_58");
		Assert.Equal(0, Pos);
		Play("click b_78", "click b_68");
		Assert.Equal("▲２六歩", Kifu(1));
		Play("wait 1");
		Assert.StartsWith("△", Kifu(2));
		var last = new GameEngine.MOVE();
		ShogiDXLib.DoSS_GetLastMove(last, 0);
		Assert.NotEqual(GameRes.g_GameRes.imgTrans, GameEngine.GetXYFromPos(last.nDstPos).GetComponent<UITexture>().mainTexture);
		Assert.Contains(Kifu(2).Substring(1), Play("show kifu_2"));
	}

	[Fact]
	public void ArrowKeysAndAMoveAPiece()
	{
		StartGame(0);
		Play("key LEFT", "key LEFT", "key UP", "key UP", "key A", "key UP", "key A");
		Assert.Equal("▲７六歩", Kifu(1));
	}

	[Fact]
	public void TwoPlayersAlternateTurnsAndClocksAndPromotionIsAsked()
	{
		StartGame(1);
		Play("wait 3", "click b_73", "click b_63", "wait 2", "click b_37", "click b_47");
		Assert.True(GameEngine.m_mDownPlayer.m_ElapsedTime.TotalSeconds >= 3 && GameEngine.m_mUpPlayer.m_ElapsedTime.TotalSeconds >= 2);
		string asked = Play("click b_82", "click b_28", "show msgText");
		Assert.Contains("成りますか？", asked);
		Play("key A");
		Assert.Equal("▲２二角成", Kifu(3));
		Assert.Equal(GameEngine.SS_UP, ShogiDXLib.DoSS_GetTurn());
	}

	[Fact]
	public void ADropGivesCheckMateAndTheResultIsInTheKifu()
	{
		StartGame(1);
		// Gote's king on 1一, sente's pawn on 1三, a gold in sente's hand.
		SetPosition(new[] { 0, 0, 0, 0, 0, 1, 0, 0 }, 0x19, GameEngine.MASK_GOTE + 8, 0x39, 1, 0x95, 8);
		string output = Play("click b_05", "click b_29", "wait 3");
		Assert.Contains("WSD_SE_OUTE", output);
		Assert.Equal("▲１二金打", Kifu(1));
		Assert.Equal(GameEngine.IDS_TUMI, Kifu(2));
		Assert.Equal(1, Status);
		Assert.Equal(1, GameRes.g_GameRes.gameMesRoot.transform.childCount);
	}

	[Fact]
	public void APawnOnTheLastRankPromotesWithoutAsking()
	{
		StartGame(1);
		SetPosition(new int[8], 0x51, GameEngine.MASK_GOTE + 8, 0x29, 1, 0x95, 8);
		Play("click b_29", "click b_19");
		Assert.Equal("▲１一歩成", Kifu(1));
	}

	[Fact]
	public void RunningOutOfByoyomiLosesOnTime()
	{
		StartGame(0, "key R", "key RIGHT", "key DOWN", "key LEFT", "key LEFT", "key DOWN", "key RIGHT");
		string yomi = Play("wait 4", "show playerInfo_2");
		Assert.Contains("yomiObj \"", yomi);
		Play("wait 7");
		Assert.Equal(GameEngine.IDS_TIMEOUT_MAKE, Kifu(1));
		Assert.Equal(1, Status);
		Assert.Equal(1, GameEngine.m_nEndResult);
	}

	[Fact]
	public void KifuInputRecordsBothSidesAndFinishingAsksToSave()
	{
		StartGame(2);
		Play("click b_73", "click b_63", "click b_37", "click b_47");
		Assert.Equal(new[] { "▲７六歩", "△３四歩" }, new[] { Kifu(1), Kifu(2) });
		string asked = Play("key Y", "click MenuBtn_Surrender", "show msgText", "key LEFT", "key A", "show msgText");
		Assert.Contains("棋譜入力を完了します", asked);
		Assert.Contains("棋譜を保存しますか？", asked);
		Assert.Equal(1, Status);
	}

	[Fact]
	public void TheMenuResumesRotatesAndResigns()
	{
		StartGame(0);
		Play("key Y", "click MenuBtn_Resume");
		Assert.False(GameRes.g_GameRes.menu_Root.activeSelf);
		Assert.True(GameRes.g_GameRes.IsEnableKey());
		Play("key Y", "click MenuBtn_RotateBoard");
		Assert.Equal(1, ShogiDXLib.DoSS_IsRotated());
		// Turned, 7七 is drawn where 3三 was.
		Play("click b_37", "click b_47");
		Assert.Equal("▲７六歩", Kifu(1));
		Play("wait 1");
		string asked = Play("key Y", "click MenuBtn_Surrender", "show msgText", "key LEFT", "key A");
		Assert.Contains("投了します", asked);
		Assert.Equal(GameEngine.IDS_TORYO, Kifu(3));
		Assert.Equal(1, GameEngine.m_nEndResult);
	}

	[Fact]
	public void TheMenuOpensTheSettingsAndAsksBeforeLeaving()
	{
		StartGame(0);
		Play("key Y", "click MenuBtn_Setting");
		Assert.NotEqual(0f, SettingWnd.Instance.GetComponent<UIPanel>().alpha);
		Play("wait 1", "click btnB", "wait 1", "key Y", "click MenuBtn_Exit");
		Assert.Contains("対局を終了します", Play("show msgText"));
		Play("key LEFT", "key A", "wait 2");
		Assert.True(ShogiWndMgr.Instance.mainMenuObj.activeInHierarchy);
		Assert.False(GameRes.g_GameRes.board_Root.activeInHierarchy);
	}

	[Fact]
	public void BoardEditRefusesTwoPawnsOnAFileWithItsMessage()
	{
		StartGame(1);
		GameEngine.SS_SetStatus(3, -1, 1);
		SetPosition(new int[8], 0x15, GameEngine.MASK_GOTE + 8, 0x75, 1, 0x65, 1, 0x95, 8);
		Assert.False(GameEngine.CheckBoard());
		Assert.Contains(GameEngine.IDS_NIHU, Play("wait 1", "show msgText"));
	}
}
