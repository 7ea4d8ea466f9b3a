using Game;
using Xunit;

// The game settings window (window 4) through the host, from the main menu.
public class GameSettingTests : System.IDisposable
{
	// The stored rules chosen here are not left to the tests after it.
	public void Dispose() => StartTests.FreshData();

	[Fact]
	public void RulesChosenInTheSettingsWindowReachTheEngine()
	{
		// As in a fresh process: the rule sets as they start, whatever earlier tests chose.
		StartTests.FreshData();
		// Start anew, main menu entry 1, then B back to the main menu.
		DojoHost.Play(StartTests.ShippedData(), "key A", "key A", "wait 3", "key A", "wait 2", "key B", "wait 2");
		Assert.True(ShogiWndMgr.Instance.mainMenuObj.activeSelf);
		Assert.False(ShogiWndMgr.Instance.gameMenuObj.activeSelf);
		// Stored rules with a main time of 1 and their own byoyomi and count: opening the window keeps them.
		var stored = Global.g_ruleSetInfo.ruleSet_cpu;
		stored.n1PHaveTime = stored.n2PHaveTime = 1;
		stored.n1PBoyomi = stored.n2PBoyomi = 5;
		stored.n1PTimeCount = stored.n2PTimeCount = 4;
		// Entry 1, a new game against the CPU: level 1 to 2, first player random to the player, the page arrow
		// clicked to the next page, start.
		DojoHost.Play(null, "key A", "wait 2", "key A", "key A", "key RIGHT", "key DOWN", "key RIGHT", "click RuleSetTabPVC/PageArrowR");
		Assert.True(RuleSetTabPVC.Instance.transform.Find("Root1").gameObject.activeSelf);
		DojoHost.Play(null, "key A");
		Assert.Equal(Global.GAME_MODE.MODE_CPU_NEW, Global.g_userInfo.GetGameMode());
		Assert.Same(Global.g_ruleSetInfo.ruleSet_cpu, Global.g_playRule);
		Assert.Equal(new[] { 1, 0 }, new[] { Global.g_playRule.nCpuLevel, Global.g_playRule.nFirstPlayer });
		Assert.Equal(new[] { 5, 4, 5, 4 }, new[] { Global.g_playRule.n1PBoyomi, Global.g_playRule.n1PTimeCount, Global.g_playRule.n2PBoyomi, Global.g_playRule.n2PTimeCount });
		// The engine: the player below moves first, the CPU above at level 2 (rule level + 1).
		var setting = new GameEngine.PLAY_SETTING();
		GameExtern.ShogiDXLib.DoSS_GetPlayInfo(setting);
		Assert.Equal(new[] { 0, 1, 2 }, new[] { setting.nDownPlayer, setting.nUpPlayer, setting.nUpLevel });
		Assert.True(ShogiWndMgr.Instance.gameBoard.activeInHierarchy);
	}
}
