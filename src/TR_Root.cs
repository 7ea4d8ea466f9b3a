using System;
using UnityEngine;
using Game;

/// <summary>
/// Tsume problem play on the board (task 8): the player gives check, the engine answers each check,
/// and a mate within the problem's length solves it.
/// </summary>
public class TR_Root : ProblemRoot
{
	public static TR_Root Instance;

	void Awake()
	{
		Instance = this;
		gameObject.SetActive(false);
	}

	protected override int ProblemNo { get { return TumeWnd.Instance.g_nTume; } set { TumeWnd.Instance.g_nTume = value; } }
	protected override int ProblemCount { get { return TumeWnd.MAX_PROBLEM; } }
	protected override int MenuWnd { get { return (int)ShogiWndMgr.APP_WND_ID.APP_WND_TMAIN; } }
	protected override string Title { get { return "詰将棋 第" + (ProblemNo + 1) + "問（" + (m_nMaxKifu + 1) + "手詰）"; } }

	protected override void LoadProblem()
	{
		m_answer = GameEngine.SetTumiKifu(GameEngine.GetProblemPath("tume", ProblemNo));
		m_nMaxKifu = m_answer.Length - 1;
		ControlButton_Root.Instance.ShowSelctedButtonRoot(ControlButton_Root.BUTTON_ROOT.TUME);
	}

	protected override void SetSolvedFlag()
	{
		Global.g_userInfo.SetTumeFlag(ProblemNo);
	}

	/// <summary>
	/// A move that is not check, a pawn-drop mate, or no mate within the length is wrong.
	/// </summary>
	protected override void Judge()
	{
		int nResult = -1;
		if (GameExtern.ShogiDXLib.DoSS_CheckOute() == 0)
		{
			SetResult(false, "王手ではありません。不正解です");
			return;
		}
		GameExtern.ShogiDXLib.DoSS_CheckBeforeThink(0, 0, ref nResult);
		if (nResult == 0)
			SetResult(true, "詰みました。正解です！");
		else if (nResult == 1)
			SetResult(false, "打ち歩詰めです。不正解です");
		else if (GameExtern.ShogiDXLib.DoSS_GetCurrentPos(0) > m_nMaxKifu)
			SetResult(false, "詰みません。不正解です");
		else
			GameEngine.PostMessage(GameEngine.EngineUserMessage.WM_CHANGE_TUME_TURN, 0, 0);
	}

	/// <summary>
	/// The engine chooses the defence at once (no thread) and the move is played from the message.
	/// </summary>
	public override void OnChangeTurn()
	{
		int[] nMove = new int[11];
		int nThinkRet = 0, nAttr = 0;
		GameExtern.ShogiDXLib.DoSS_StartThink(0, 0, 0, 0, 0);
		if (GameExtern.ShogiDXLib.DoSS_GetMove(nMove, new int[11], ref nThinkRet, ref nAttr) == 0)
		{
			m_reply = new GameEngine.MOVE();
			m_reply.nSrcPos = nMove[0];
			m_reply.nDstPos = nMove[1];
			m_reply.nNaru = nMove[2];
			m_reply.nSrcKind = nMove[3];
		}
		GameEngine.PostMessage(GameEngine.EngineUserMessage.WM_RECV_MOVE_TUMI, nThinkRet, 0);
	}

	public void GameEnd(int nResult, int bFlag, int nReason)
	{
		SetResult(false, GameEngine.IDS_SENICHITE + "です。不正解です");
	}

	public void GameEnd_SenititeOte(int nResult)
	{
		m_reply = null;
		SetResult(false, "連続王手の" + GameEngine.IDS_SENICHITE + "です。不正解です");
	}
}
