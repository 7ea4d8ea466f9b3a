using System.Collections;
using UnityEngine;
using Game;

/// <summary>
/// What tsume (TR_Root) and tesuji (TS_Root) on the board share: the problem's position, the player's
/// moves, the replies, the result message and the bar buttons select / next / back.
/// </summary>
public abstract class ProblemRoot : KeyEventHandler
{
	public bool isEnableKey;
	/// <summary>
	/// Set once the problem is solved; board input stays blocked until the next problem.
	/// </summary>
	public bool m_bCorrectFlag;
	/// <summary>
	/// The last position at which the player may still move (answer plies - 1).
	/// </summary>
	public int m_nMaxKifu;

	protected GameEngine.MOVE_DATA[] m_answer;
	protected GameEngine.MOVE m_reply;
	private GameEngine.MOVE m_naruMove;

	protected abstract int ProblemNo { get; set; }
	protected abstract int ProblemCount { get; }
	protected abstract string Title { get; }
	protected abstract int MenuWnd { get; }
	protected abstract void LoadProblem();
	protected abstract void SetSolvedFlag();
	/// <summary>
	/// After the player's move: marks it wrong or solved, or asks for the reply.
	/// </summary>
	protected abstract void Judge();
	/// <summary>
	/// Sets m_reply and posts the message that plays it.
	/// </summary>
	public abstract void OnChangeTurn();

	public void OnInitWindow()
	{
		m_bCorrectFlag = false;
		m_naruMove = null;
		GameEngine.m_bNaruDlgEnabled = false;
		LoadProblem();
		GameEngine.SS_SetStatus(4, -1, 1);
		GameEngine.UpdateBoard(GameEngine.DRAW_TYPE.ALL_BOARD);
		SetMessage(Title);
	}

	public void OnShowWindow(bool bInit)
	{
		SoundManager.m_pYomiSound.PlayBGM(GameEngine.WSD_BGM_TSUME);
		StartCoroutine(ChangeLockState());
	}

	IEnumerator ChangeLockState()
	{
		yield return new WaitForSeconds(0.5f);
		GameRes.g_GameRes.EnableKey(true);
		ControlButton_Root.Instance.ActivateButtons();
		isEnableKey = true;
	}

	protected void SetMessage(string szText)
	{
		transform.Find("Mswin/text").GetComponent<UILabel>().text = szText;
	}

	public void OnCommand(string cmd)
	{
		if (!isEnableKey)
			return;
		switch (cmd)
		{
			case "ID_BTN_TUME_SELECT":
				SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_CANCEL);
				isEnableKey = false;
				GameEngine.SS_SetStatus(1, -1, 1);
				ControlButton_Root.Instance.HideAllButtons();
				GameRes.g_GameRes.StartCoroutine(ControlButton_Root.Instance.HideGameBoard(0.5f));
				ShogiWndMgr.Instance.SwitchWindow(1, MenuWnd);
				break;
			case "ID_BTN_TUME_NEXT":
				SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_SET);
				ProblemNo = (ProblemNo + 1) % ProblemCount;
				OnInitWindow();
				break;
			case "ID_BTN_TUME_BACK":
				SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_CANCEL);
				OnInitWindow();
				break;
		}
	}

	/// <summary>
	/// The player's move: pMove, or with null the move picked on the board; null again after the
	/// promotion prompt (GameRes.OnClick_MessageControl 1001) takes the held move with the answer.
	/// </summary>
	public void ProcHumanMove(GameEngine.MOVE pMove)
	{
		if (pMove == null && m_naruMove != null)
		{
			pMove = m_naruMove;
			m_naruMove = null;
			GameEngine.m_bNaruDlgEnabled = false;
			GameEngine.blockTouch = false;
			pMove.nNaru = (GameRes.g_GameRes.messageAnswer == 0) ? 8 : 0;
		}
		else
		{
			if (pMove == null)
			{
				if (GameEngine.m_ptDest == null)
					return;
				pMove = GameEngine.GetHumanMove();
			}
			int[] nBoard, nUpDai, nDownDai;
			GameExtern.ShogiDXLib.DoSS_GetBoard(out nBoard, out nUpDai, out nDownDai, 0);
			int nRet = GameExtern.ShogiDXLib.DoSS_CheckMoveable(nBoard, nUpDai, nDownDai, pMove.nSrcPos, pMove.nDstPos, pMove.nSrcKind);
			if (nRet < 0 || nRet > 2)
			{
				GameEngine.ReleaseKoma();
				return;
			}
			if (nRet == 1 && pMove.nNaru == 0)
			{
				m_naruMove = pMove;
				GameEngine.m_bNaruDlgEnabled = true;
				GameRes.g_GameRes.ShowNaruConfirmWnd();
				return;
			}
			if (nRet == 2)
				pMove.nNaru = 8;
		}
		GameEngine.m_bPick = 0;
		PlayMove(pMove);
		Judge();
	}

	protected void PlayMove(GameEngine.MOVE pMove)
	{
		GameExtern.ShogiDXLib.DoSS_PlayMove(pMove, 1, 1);
		GameEngine.PlayKomaSound(pMove);
		GameEngine.DrawMainBoard();
	}

	public void OnRecvMove(int nRet)
	{
		if (m_reply == null)
			return;
		PlayMove(m_reply);
		m_reply = null;
		SetMessage(Title);
		UpdateButtonStates(-1);
	}

	protected void SetResult(bool bCorrect, string szText)
	{
		SoundManager.m_pYomiSound.PlaySE(bCorrect ? GameEngine.WSD_SE_OK : GameEngine.WSD_SE_NG);
		SetMessage(szText);
		if (bCorrect)
		{
			m_bCorrectFlag = true;
			SetSolvedFlag();
			ShogiSaveData.g_shogiSaveData.SaveSysData();
		}
		UpdateButtonStates(-1);
	}

	public void UpdateButtonStates(int nPos)
	{
		GameRes.g_GameRes.EnableKey(true);
		ControlButton_Root.Instance.ActivateButtons();
	}

	public void EnableKey(bool enable)
	{
		isEnableKey = enable;
	}

	void Update()
	{
		if (isEnableKey && !MessageControl.ME.IsActivated())
			CheckKeyEvent();
	}

	public override void OnKeyPress(KEYS key, int nController)
	{
		switch (key)
		{
			case KEYS.Y:
				OnCommand("ID_BTN_TUME_SELECT");
				break;
			case KEYS.X:
				OnCommand("ID_BTN_TUME_NEXT");
				break;
			case KEYS.L:
				OnCommand("ID_BTN_TUME_BACK");
				break;
		}
	}

	public override void OnKeyHold(KEYS key, int nController)
	{
	}
}
