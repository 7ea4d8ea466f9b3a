/*
 * Checks a tesuji problem against a fixed answer record. Judge compares the move just played at
 * engine position n with record entry n - 1, then either ends the problem or posts a turn change,
 * and OnChangeTurn takes entry n as the reply. The problem number, count, menu and title come
 * through the ProblemRoot overrides.
 */
using System;
using UnityEngine;
using Game;

/// <summary>
/// Tesuji problem play on the board (task 6): each of the player's moves must be the answer's move;
/// the answer's reply is played between them.
/// </summary>
public class TS_Root : ProblemRoot
{
	public static TS_Root Instance;

	void Awake()
	{
		Instance = this;
		gameObject.SetActive(false);
	}

	protected override int ProblemNo { get { return TesujiWnd.Instance.g_nTesuji; } set { TesujiWnd.Instance.g_nTesuji = value; } }
	protected override int ProblemCount { get { return TesujiWnd.MAX_PROBLEM; } }
	protected override int MenuWnd { get { return (int)ShogiWndMgr.APP_WND_ID.APP_WND_TESUJI_MENU; } }
	protected override string Title { get { return "手筋 第" + (ProblemNo + 1) + "問（" + (m_nMaxKifu + 1) + "手）"; } }

	protected override void LoadProblem()
	{
		m_answer = GameEngine.SetTumiKifu(GameEngine.GetProblemPath("tesuji", ProblemNo));
		// The length comes from TesujiWnd's table, not the record's size: a length of 3 gives
		// m_nMaxKifu 2, so Judge passes the player's move at position 3.
		m_nMaxKifu = TesujiWnd.Instance.g_tesuji_length[ProblemNo] - 1;
		ControlButton_Root.Instance.ShowSelctedButtonRoot(ControlButton_Root.BUTTON_ROOT.TESUJI);
	}

	protected override void SetSolvedFlag()
	{
		Global.g_userInfo.SetTesujiFlag(ProblemNo);
	}

	protected override void Judge()
	{
		int nPos = GameExtern.ShogiDXLib.DoSS_GetCurrentPos(0);
		GameEngine.MOVE move = new GameEngine.MOVE();
		GameExtern.ShogiDXLib.DoSS_GetKifuMove(move, nPos, 0, 0);
		byte[] answer = m_answer[nPos - 1].data;
		// Source, destination, promotion (bit 0x10 of the third byte) and the low four bits of the
		// piece kind must all match the answer.
		if (move.nSrcPos != answer[0] || move.nDstPos != answer[1] || (move.nNaru != 0) != ((answer[2] & 0x10) != 0)
			|| (move.nSrcKind & 0xF) != (answer[2] & 0xF))
			SetResult(false, "残念、不正解です");
		else if (nPos > m_nMaxKifu)
			SetResult(true, "正解です！");
		else
			GameEngine.PostMessage(GameEngine.EngineUserMessage.WM_CHANGE_TESUJI_TURN, 0, 0);
	}

	public override void OnChangeTurn()
	{
		int nPos = GameExtern.ShogiDXLib.DoSS_GetCurrentPos(0);
		m_reply = GameEngine.MoveFromData(m_answer[nPos], GameExtern.ShogiDXLib.DoSS_GetTurn());
		GameEngine.PostMessage(GameEngine.EngineUserMessage.WM_RECV_MOVE_TESUJI, 0, 0);
	}
}
