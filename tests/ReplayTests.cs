/*
 * Each test plays the same short game against the CPU and resigns, then drives the replay bar with
 * clicks: single steps and their stops at both ends, automatic replay at two speeds with a pause,
 * and going on from a replayed position.
 */
using Game;
using Xunit;

// Replay after a game against the CPU from the replay bar, and going on from a replayed position.
public class ReplayTests : CpuGame
{
	void PlayAndResign()
	{
		Start();
		Play(0x73, 0x63);
		Play(0x77, 0x67);
		Resign();
	}

	[Fact]
	public void ReplayStepsThroughTheRecordAndStopsAtBothEnds()
	{
		PlayAndResign();
		Run("click btn_moveFirst");
		Assert.Equal(0, Pos);
		Run("click btn_movePrev");
		Assert.Equal(0, Pos);
		Run("click btn_moveNext");
		Assert.Equal(1, Pos);
		Run("click btn_moveLast");
		Assert.Equal(4, Pos);
		// Next on the last position stays at 4, as Prev on the first stays at 0.
		Run("click btn_moveNext");
		Assert.Equal(4, Pos);
	}

	[Fact]
	public void AutomaticReplayKeepsItsSpeedAndStops()
	{
		PlayAndResign();
		Global.g_optionSetInfo.nKifuSpeed = 2;
		Run("click btn_moveFirst", "click btn_startReplay");
		// Read just after starting at speed 2; the pause must then hold it still for five seconds.
		int slow = Pos;
		Run("click btn_pauseReplay", "wait 5");
		Assert.Equal(slow, Pos);
		Assert.InRange(slow, 1, 3);
		Global.g_optionSetInfo.nKifuSpeed = 0;
		// At speed 0 the same restart gets past where the slow run was read.
		Run("click btn_moveFirst", "click btn_startReplay");
		Assert.True(Pos > slow);
	}

	[Fact]
	public void ContinueFromHereRestartsTheGameFromTheShownPosition()
	{
		PlayAndResign();
		string first = GameEngine.m_sKifuStrings[1];
		// Shown at position 1, the surrender prompt answered No; the checks below expect a running
		// game with the first move kept.
		Run("click btn_moveFirst", "click btn_moveNext", "click btn_menu", "click MenuBtn_Surrender", "wait 1", "click Btn2_No", "wait 5");
		int playMode = 0;
		Assert.Equal(2, GameExtern.ShogiDXLib.DoSS_GetStatus(ref playMode));
		Assert.Equal(first, GameEngine.m_sKifuStrings[1]);
		Assert.Equal(2, Pos);
		Assert.True(ControlButton_Root.Instance.btn_VSCPU.activeInHierarchy);
	}
}
