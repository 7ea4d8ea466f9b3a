/*
 * Runs one classroom lesson as a step-by-step replay. OnInitWindow loads the kifu of lesson
 * SchoolMenuWnd.g_nRoom into the engine, shows the ROOM button bar and draws the first step.
 * Buttons reach OnCommand directly, and keys reach it through OnKeyPress. Both are ignored until
 * ChangeLockState, started by OnShowWindow, sets isEnableKey half a second later. PREV and NEXT
 * move the engine's replay by one move and redraw. A NEXT past the last move, or EXIT, goes
 * through Leave, which turns input off before switching windows.
 */
using System;
using System.Collections;
using UnityEngine;
using Game;

/// <summary>
/// Classroom lessons on the board (task 7): the lesson's position and moves step by step with the
/// ROOM bar, one explanation picture per step.
/// </summary>
public class CR_Root : KeyEventHandler
{
	/// <summary>
	/// Assigned in Awake. A later Awake of another instance would replace it.
	/// </summary>
	public static CR_Root Instance;

	/// <summary>
	/// Gates both OnCommand and the key polling in Update. It stays false until ChangeLockState
	/// runs, and Leave clears it again, so no command runs while the window is switching.
	/// </summary>
	public bool isEnableKey;

	/// <summary>
	/// Where the last NEXT of lesson n leads: 10 its quiz (index n), 11 castles and strategies, 12 tsume.
	/// </summary>
	private static readonly int[] g_nNextWnd = { (int)ShogiWndMgr.APP_WND_ID.APP_WND_QUIZ, (int)ShogiWndMgr.APP_WND_ID.APP_WND_QUIZ, (int)ShogiWndMgr.APP_WND_ID.APP_WND_QUIZ, (int)ShogiWndMgr.APP_WND_ID.APP_WND_QUIZ, (int)ShogiWndMgr.APP_WND_ID.APP_WND_QUIZ, (int)ShogiWndMgr.APP_WND_ID.APP_WND_QUIZ, (int)ShogiWndMgr.APP_WND_ID.APP_WND_QUIZ, (int)ShogiWndMgr.APP_WND_ID.APP_WND_KAKOISENPO, (int)ShogiWndMgr.APP_WND_ID.APP_WND_TMAIN };

	/// <summary>
	/// Index of the lesson, taken from SchoolMenuWnd.g_nRoom. It selects the kifu file, the picture
	/// names (offset by one) and the g_nNextWnd entry, so the final NEXT needs a value from 0 to 8.
	/// </summary>
	private int m_nLesson;
	/// <summary>
	/// Move count returned by SetRoomKifu. It is the last step, and a NEXT at this step leaves the
	/// lesson instead of moving.
	/// </summary>
	private int m_nMoves;

	void Awake()
	{
		Instance = this;
		// An inactive GameObject gets no Update calls, so no keys are polled before the window is
		// opened.
		gameObject.SetActive(false);
	}

	public void OnInitWindow()
	{
		m_nLesson = SchoolMenuWnd.g_nRoom;
		// The kifu must be loaded before ShowStep, because ShowStep reads the engine's current
		// position.
		m_nMoves = GameEngine.SetRoomKifu(GameEngine.GetProblemPath("room", m_nLesson));
		GameEngine.SS_SetStatus(1, -1, 1);
		GameEngine.UpdateBoard(GameEngine.DRAW_TYPE.ALL_BOARD);
		GameRes.g_GameRes.controlButton_Root.SetActive(true);
		ControlButton_Root.Instance.ShowSelctedButtonRoot(ControlButton_Root.BUTTON_ROOT.ROOM);
		ShowStep();
	}

	public void OnShowWindow(bool bInit)
	{
		SoundManager.m_pYomiSound.PlayBGM(GameEngine.WSD_BGM_SETTING);
		StartCoroutine(ChangeLockState());
	}

	IEnumerator ChangeLockState()
	{
		// The buttons and keys only come alive after this delay. Until then OnCommand drops
		// everything.
		yield return new WaitForSeconds(0.5f);
		ControlButton_Root.Instance.ActivateButtons();
		isEnableKey = true;
	}

	/// <summary>
	/// Step n is the position after n moves; its explanation is UI/CR1/CR1_text_LL_NN.
	/// </summary>
	private void ShowStep()
	{
		// The number of moves played so far in the engine replay, which is also the step number.
		int nStep = GameExtern.ShogiDXLib.DoSS_GetCurrentPos(0);
		GameEngine.DrawMainBoard();
		// For example, lesson 0 at step 3 loads "UI/CR1/CR1_text_01_03", because D2 pads both
		// numbers to two digits. Resources.Load returns null for a missing file, so the picture is
		// then set to null.
		transform.Find("Mswin/text").GetComponent<UITexture>().mainTexture = Resources.Load("UI/CR1/CR1_text_" + (m_nLesson + 1).ToString("D2") + "_" + nStep.ToString("D2")) as Texture;
		// Shows, for example, "3 / 12".
		transform.Find("Mswin/step").GetComponent<UILabel>().text = nStep + " / " + m_nMoves;
	}

	public void OnCommand(string cmd)
	{
		if (!isEnableKey)
			return;
		int nStep = GameExtern.ShogiDXLib.DoSS_GetCurrentPos(0);
		switch (cmd)
		{
			case "ID_BTN_ROOM_PREV":
				// PREV at the first step does nothing, not even a sound.
				if (nStep == 0)
					return;
				SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_CURSOR);
				GameExtern.ShogiDXLib.DoSS_Replay_Rel(-1);
				ShowStep();
				break;
			case "ID_BTN_ROOM_NEXT":
				// Moving forward plays the sound for the piece of the move just replayed, read
				// back with DoSS_GetLastMove, and not the cursor sound.
				if (nStep < m_nMoves)
				{
					GameExtern.ShogiDXLib.DoSS_Replay_Rel(1);
					GameEngine.MOVE move = new GameEngine.MOVE();
					GameExtern.ShogiDXLib.DoSS_GetLastMove(move, 0);
					GameEngine.PlayKomaSound(move);
					ShowStep();
					break;
				}
				SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_SET);
				// The first lesson opens the others.
				if (m_nLesson == 0)
				{
					Global.g_userInfo.SetRoom1Flag();
					ShogiSaveData.g_shogiSaveData.SaveSysData();
				}
				// The quiz index is set for every lesson, including those whose next window is not
				// the quiz.
				Global.SetSchoolQuizIndex(m_nLesson);
				Leave(g_nNextWnd[m_nLesson]);
				break;
			case "ID_BTN_ROOM_EXIT":
				SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_CANCEL);
				Leave((int)ShogiWndMgr.APP_WND_ID.APP_WND_CLASSROOM);
				break;
		}
	}

	private void Leave(int nWnd)
	{
		// Cleared first, so key presses during the switch are dropped.
		isEnableKey = false;
		ControlButton_Root.Instance.HideAllButtons();
		// The coroutine runs on GameRes rather than on this component. If the switch deactivates
		// this object, the coroutine keeps running.
		GameRes.g_GameRes.StartCoroutine(ControlButton_Root.Instance.HideGameBoard(0.5f));
		ShogiWndMgr.Instance.SwitchWindow(1, nWnd);
	}

	void Update()
	{
		if (isEnableKey)
			CheckKeyEvent();
	}

	public override void OnKeyPress(KEYS key, int nController)
	{
		switch (key)
		{
			case KEYS.LEFT:
			case KEYS.ALT_LEFT:
			case KEYS.L:
				OnCommand("ID_BTN_ROOM_PREV");
				break;
			case KEYS.RIGHT:
			case KEYS.ALT_RIGHT:
			case KEYS.R:
			case KEYS.A:
			case KEYS.ALT_A:
				OnCommand("ID_BTN_ROOM_NEXT");
				break;
			case KEYS.B:
			case KEYS.ALT_B:
				OnCommand("ID_BTN_ROOM_EXIT");
				break;
		}
	}

	/// <summary>
	/// Holding a key does nothing, so steps never repeat automatically.
	/// </summary>
	public override void OnKeyHold(KEYS key, int nController)
	{
	}
}
