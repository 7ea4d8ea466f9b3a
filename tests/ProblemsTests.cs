using System;
using System.Linq;
using Game;
using UnityEngine;
using Xunit;

// Tsume, tesuji, the classroom with its quiz, and castles and strategies, from the start
// through the host with typed commands.
public class ProblemsTests : IDisposable
{
	string data;
	bool started;	// false: the next Play starts the program (again) on data

	// The first lesson (which opens the others) from the start: title, main menu, classroom; it ends in quiz 0.
	static readonly string[] FirstLesson = { "key A", "wait 1", "key A", "wait 2", "click MenuBtn_5", "wait 2", "click MenuBtn_1", "wait 3",
		"click btn_next", "click btn_next", "click btn_next", "click btn_next", "click btn_next", "wait 3" };

	// Statics outlive a runner; these start as in a fresh program.
	public ProblemsTests()
	{
		Global.SetSchoolItemNo(0);
		Global.g_userInfo.Reset();
		GameEngine.m_boardOption = new GameEngine.BOARD_OPTION();
	}

	// The rules a game here chose are not left to the tests after it.
	public void Dispose() { Global.g_ruleSetInfo.Reset(); }

	string Play(params string[] commands)
	{
		string start = started ? null : data ?? (data = StartTests.ShippedData());
		started = true;
		return DojoHost.Play(start, commands);
	}

	static string Label(MonoBehaviour root) => root.transform.Find("Mswin/text").GetComponent<UILabel>().text;

	[Fact]
	public void TsumeWrongThenSolvedWithTheEngineAnsweringAndTheFlagSaved()
	{
		Play(FirstLesson);
		// Out of the quiz; lesson 9 (page 3, slot 3) ends in the tsume menu; problem 9 is a mate in 3.
		Play("key B", "wait 2", "click PageArrowD", "click PageArrowD", "click MenuBtn_3", "wait 3", "click btn_next", "click btn_next", "click btn_next", "click btn_next", "wait 3",
			"click TR_btn9", "wait 3", "click DowndaiRoot/b_05", "click b_55", "wait 1");
		Assert.Contains("不正解", Label(TR_Root.Instance));
		// Back, then ▲6二飛打, the engine answers △7一玉, ▲8二金打 mates.
		string output = Play("click btn_mata", "wait 1", "click DowndaiRoot/b_07", "click b_24", "wait 1", "click DowndaiRoot/b_05", "click b_22", "wait 1");
		Assert.Contains("正解です", Label(TR_Root.Instance));
		Assert.Contains("SaveSysData result : True", output);
		Assert.Equal(1, Global.g_userInfo.GetTumeFlag(8));
		output = Play("click btn_select", "wait 3", "show TR_btn9");
		Assert.Contains("TR_btn9 [TR1_btn_01]", output);
		// The program again on the same data: continue reads the flag back.
		started = false;
		Global.g_userInfo.Reset();
		Play("key RIGHT", "key A", "wait 2");
		Assert.Equal(1, Global.g_userInfo.GetTumeFlag(8));
	}

	[Fact]
	public void TesujiPagesThroughAllAndJudgesTheAnswer()
	{
		Play(FirstLesson);
		// The tenth classroom entry opens the tesuji menu.
		// The last slot of the middle page (problem 20), then the next page: the selection stops at the last problem.
		string output = Play("key B", "wait 2", "click PageArrowD", "click PageArrowD", "click PageArrowD", "click MenuBtn_1", "wait 3", "key R",
			"key DOWN", "key DOWN", "key RIGHT", "key RIGHT", "key RIGHT", "key RIGHT", "key R", "show TR_btn14");
		Assert.Contains("\"24\"", output);
		Assert.Equal(23, TesujiWnd.Instance.g_nTesuji);
		Play("click TR_btn10", "wait 3", "click b_43", "click b_23", "wait 1");
		Assert.Equal("手筋 第20問（3手）", Label(TS_Root.Instance));
		Play("click DowndaiRoot/b_04", "click b_26", "wait 1");
		Assert.Equal("正解です！", Label(TS_Root.Instance));
		Assert.Equal(1, Global.g_userInfo.GetTesujiFlag(19));
	}

	[Fact]
	public void LessonsOpenAfterTheFirstAndEndInTheirQuiz()
	{
		string output = Play("key A", "wait 1", "key A", "wait 2", "click MenuBtn_5", "wait 2", "click MenuBtn_2");
		Assert.Contains("no active object to click: MenuBtn_2", output);
		// The first question shows no answer until one is chosen.
		output = Play(FirstLesson.Skip(6).Append("show QuizWnd").ToArray());
		Assert.Equal(1, Global.g_userInfo.GetRoom1Flag());
		Assert.Contains("[CR2_question_0401]", output);
		Assert.DoesNotContain("CR2_answer_0401", output);
		Assert.DoesNotContain("btnNext", output);
		output = Play("click QuizBtn_1", "wait 2", "show QuizWnd");
		Assert.Contains("WSD_SE_OK", output);
		Assert.Contains("Answer [CR2_answer_0401]", output);
		// Lesson 2 opens now; lesson 7 (page 3, slot 1) ends in the seventh quiz.
		output = Play("key B", "wait 2", "click MenuBtn_2", "wait 3", "show CR_Root", "click btn_exit", "wait 3", "click PageArrowD", "click PageArrowD", "click MenuBtn_1", "wait 3",
			"click btn_next", "click btn_next", "click btn_next", "click btn_next", "click btn_next", "click btn_next", "wait 3", "show QuizWnd");
		Assert.Contains("[CR1_text_02_00]", output);
		Assert.Contains("[CR2_question_1701]", output);
	}

	[Fact]
	public void ARookToTheFourthFileInAGameShowsItsStrategyAndMarksIt()
	{
		// A new game against the CPU with the player moving first (as the game settings tests choose it).
		Play("key A", "key A", "wait 3", "key A", "wait 2", "key A", "key A", "key RIGHT", "key DOWN", "key RIGHT", "key A", "wait 5");
		string output = Play("click b_88", "click b_84", "show GameMes_Root");
		Assert.Contains("animObj5 [Scroll_text_03_01]", output);
		Assert.Contains("[sound] shogi_dx2_SE_Makimono", output);
		// The scroll closes by itself, and the CPU answers with no key pressed.
		Assert.Contains("2手", Play("wait 5", "show kifu_2"));
		Assert.Contains("SaveSysData result : True", output);
		Assert.Equal(1, Global.g_userInfo.GetSenpoHistory(2));
		Assert.Equal(0, Global.g_userInfo.GetKakoiHistory(0));
	}
}
