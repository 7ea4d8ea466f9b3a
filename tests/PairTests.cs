using Game;
using GameExtern;
using UnityEngine;
using Xunit;

public class PairTests : System.IDisposable
{
	public void Dispose() => DojoHost.Done();

	// The first partner: the story goes line by line with A and X skips it; the game shares the
	// human's turns with the partner and X hands one over; a loss is recorded and opens the pair menu.
	[Fact]
	public void StoryThenSharedTurnsThenLossOpensThePairMenu()
	{
		DojoHost.Play(DojoHost.NewData(), DojoHost.Menu("MenuBtn_3"));
		Assert.Contains("msgText \"はじめまして。", DojoHost.Play(null, "key A", "show Event_Root"));
		Assert.Contains("msgText \"いらっしゃいませー。", DojoHost.Play(null, "key A", "key A", "show Event_Root"));
		DojoHost.Play(null, "key X", "wait 8");
		Assert.True(Global.IsPairMode());
		DojoHost.UntilHumanTurn();

		int nMoves = ShogiDXLib.DoSS_GetKifuSize(0);
		DojoHost.Play(null, "key X");
		Assert.Equal(GameEngine.IDS_PAIR_PASS, GameRes.g_GameRes.pairT_chrText.GetComponent<UILabel>().text);
		DojoHost.UntilMoves(nMoves + 1);
		Assert.True(ShogiDXLib.DoSS_GetKifuSize(0) > nMoves);

		DojoHost.UntilHumanTurn();
		DojoHost.Play(null, DojoHost.Resign);
		Assert.True(GameRes.g_GameRes.pMenu_Root.activeSelf);
		Assert.Equal(1, Global.g_userInfo.GetPairLose(0));
	}

	// A second press on skip while the story is going ends it no second time: one click sound.
	[Fact]
	public void SkipTwiceEndsTheStoryOnce()
	{
		DojoHost.Play(DojoHost.NewData(), DojoHost.Menu("MenuBtn_3"));
		DojoHost.Play(null, "key A");
		var said = new System.IO.StringWriter();
		var console = System.Console.Out;
		System.Console.SetOut(said);
		Event_Root.Instance.OnClickSkipBtn();
		PlayerLoop.RunSeconds(0.2f);
		Event_Root.Instance.OnClickSkipBtn();
		PlayerLoop.RunSeconds(1f);
		System.Console.SetOut(console);
		Assert.Single(System.Text.RegularExpressions.Regex.Matches(said.ToString(), "WSD_SE_SYOGI_SET"));
	}

	// A first win against the partner (the story skipped with its button) opens the next one and the story
	// goes on after it.
	[Fact]
	public void WinOpensTheNextPartnerAndTheStoryGoesOn()
	{
		DojoHost.Play(DojoHost.NewData(), DojoHost.Menu("MenuBtn_3"));
		DojoHost.Play(null, "key A", "click btnSkip", "wait 8");
		DojoHost.UntilHumanTurn();
		GameEngine.GameEnd(0, 0, -3);
		DojoHost.Play(null, "wait 3", "key A", "wait 2");
		Assert.True(GameRes.g_GameRes.pMenuWin_Root.activeSelf);
		Assert.Contains("msgText \"おめでとう！", DojoHost.Play(null, "key DOWN", "key A", "wait 2", "show Event_Root"));
		Assert.Contains("chSn03_Pair [E2_chSn03]", DojoHost.Play(null, "key X", "wait 4", "show PairCharTab"));
		Assert.Equal(2, Global.g_userInfo.GetPairLocked());
	}
}
