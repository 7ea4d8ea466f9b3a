/*
 * Runs the tsume problem menu: a page of 15 slots shows problems from g_nTumeMenu on, and keys and
 * button commands move the selection g_nTume through Select. Picking a problem sets the tume game
 * mode and leaves for the game window. OnInitWindow places and fills the slots before OnShowWindow
 * fades them in; keys turn on one second after showing and off at once in MyDestroy. TR_Root reads
 * and writes g_nTume through Instance as its current problem.
 */
using System;
using System.Collections;
using UnityEngine;
using Game;

/// <summary>
/// Tsume problem menu (window 12); TumeButtons on the same object forwards its buttons.
/// </summary>
public class TumeWnd : KeyEventHandler
{
	public bool isEnableKey;

	/// <summary>
	/// Problems 0 .. MAX_PROBLEM - 1; their files are tume/tumeNNN.dat (GameEngine.GetProblemPath).
	/// </summary>
	public static int MAX_PROBLEM = 20;
	public static TumeWnd Instance;
	public int g_nTume;
	/// <summary>
	/// Problem in the first of the 15 slots; pages move by one row of 5.
	/// </summary>
	public int g_nTumeMenu;

	private const int BUTTON_COUNT = 15;

	private GameObject m_btnPageUp;
	private GameObject m_btnPageDown;
	private GameObject[] m_btnTRs = new GameObject[BUTTON_COUNT];
	private GameObject m_btnB;
	private GameObject tumeRoot;

	void Awake()
	{
		Instance = this;
		tumeRoot = transform.Find("TumeItemRoot").gameObject;
		m_btnPageUp = transform.Find("TumeItemRoot/PageArrowU").gameObject;
		m_btnPageDown = transform.Find("TumeItemRoot/PageArrowD").gameObject;
		m_btnB = transform.Find("btnB").gameObject;
		for (int i = 0; i < BUTTON_COUNT; ++i)
		{
			m_btnTRs[i] = transform.Find("TumeItemRoot/TR_btn" + (i + 1).ToString()).gameObject;
			if (m_btnTRs[i].GetComponent<AnimationSolver>() == null)
				m_btnTRs[i].AddComponent<AnimationSolver>();
		}
		if (tumeRoot.GetComponent<AnimationSolver>() == null)
			tumeRoot.AddComponent<AnimationSolver>();
		if (m_btnB.GetComponent<AnimationSolver>() == null)
			m_btnB.AddComponent<AnimationSolver>();
		// With no task given, HidePanel only deactivates the panel 0.33 s after Awake, without
		// switching windows.
		StartCoroutine(HidePanel(0.33f));
	}

	IEnumerator HidePanel(float delay, int nTaskID = -1, int nWnd = -1)
	{
		yield return new WaitForSeconds(delay);
		// Given both ids, the window switch comes at the delay and the panel goes inactive 0.2 s
		// after it.
		if (nTaskID >= 0 && nWnd >= 0)
		{
			ShogiWndMgr.Instance.SwitchWindow(nTaskID, nWnd);
			yield return new WaitForSeconds(0.2f);
		}
		gameObject.SetActive(false);
		transform.GetComponent<UIPanel>().alpha = 1f;
	}

	public void OnInitWindow()
	{
		tumeRoot.GetComponent<AnimationSolver>().SetInit(new Vector3(-390f, 62f), 0f, Vector3.one * 0.8f);
		m_btnB.GetComponent<AnimationSolver>().SetInit(new Vector3(-700f, -502f), 0f, Vector3.one);
		SetItemState();
		SetButtonsState();
	}

	public void OnShowWindow()
	{
		SoundManager.m_pYomiSound.PlayBGM(GameEngine.WSD_BGM_SETTING);
		transform.GetComponent<UIPanel>().alpha = 1f;
		tumeRoot.GetComponent<AnimationSolver>().FadeIn(0.33f, 0.5f, 0f, 1f, Vector3.one * 0.8f, Vector3.one);
		m_btnB.GetComponent<AnimationSolver>().FadeIn(0.5f, 0.41666666f, new Vector3(-700f, -502f), new Vector3(-700f, -482f), 0f, 1f);
		StartCoroutine(ChangeLockState());
	}

	IEnumerator ChangeLockState()
	{
		yield return new WaitForSeconds(1f);
		isEnableKey = true;
	}

	public void MyDestroy(int nTaskID, int nNextWnd)
	{
		isEnableKey = false;
		// FadeIn is given the show's alpha and scale reversed, so the root fades to 0 while
		// growing to 1.15.
		tumeRoot.GetComponent<AnimationSolver>().FadeIn(0f, 0.3f, 1f, 0f, Vector3.one, Vector3.one * 1.15f);
		m_btnB.GetComponent<AnimationSolver>().FadeIn(0f, 0.3f, 1f, 0f);
		StartCoroutine(HidePanel(0.33f, nTaskID, nNextWnd));
	}

	/// <summary>
	/// Slot textures show the solved flag; slots past the last problem are hidden.
	/// </summary>
	private void SetItemState()
	{
		for (int nCnt = 0; nCnt < BUTTON_COUNT; nCnt++)
		{
			// Slots are numbered from 1: with g_nTumeMenu 5, slot 0 shows problem 6 and reads its
			// flag at index 5.
			int nTumeNo = nCnt + g_nTumeMenu + 1;
			bool bShow = nTumeNo <= MAX_PROBLEM;
			m_btnTRs[nCnt].GetComponent<UITexture>().mainTexture = Resources.Load(bShow && Global.g_userInfo.GetTumeFlag(nTumeNo - 1) != 0 ? "UI/TR1/TR1_btn_01" : "UI/TR1/TR1_btn_00") as Texture;
			m_btnTRs[nCnt].transform.GetChild(1).GetComponent<UILabel>().text = bShow ? nTumeNo.ToString() : "";
			m_btnTRs[nCnt].SetActive(bShow);
		}
		m_btnPageUp.GetComponent<UIWidget>().alpha = (g_nTumeMenu > 0) ? 1f : 0f;
		// The page only moves in steps of 5 and stops at 5, so from a start of 0 it is at 0 or 5
		// and just one arrow shows.
		m_btnPageDown.GetComponent<UIWidget>().alpha = (g_nTumeMenu < MAX_PROBLEM - BUTTON_COUNT) ? 1f : 0f;
	}

	private void SetButtonsState()
	{
		for (int i = 0; i < BUTTON_COUNT; ++i)
		{
			// The selection's slot is g_nTume - g_nTumeMenu; if that is outside 0 to 14, no slot
			// gets focus.
			if (g_nTume - g_nTumeMenu == i)
				m_btnTRs[i].GetComponent<AnimationSolver>().SetFocus();
			else
				m_btnTRs[i].GetComponent<AnimationSolver>().LooseFocus();
		}
	}

	/// <summary>
	/// Moves the selection to nTume, scrolling the page by rows of 5 to keep it visible.
	/// </summary>
	private void Select(int nTume)
	{
		// Steps past either end are dropped with no sound, so LEFT on problem 0 does nothing.
		if (nTume < 0 || nTume >= MAX_PROBLEM)
			return;
		SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_CURSOR);
		g_nTume = nTume;
		while (g_nTume < g_nTumeMenu)
			g_nTumeMenu -= 5;
		// With g_nTumeMenu 0, moving from 14 to 15 runs this loop once, giving page 5 with problem
		// 15 in slot 10.
		while (g_nTume >= g_nTumeMenu + BUTTON_COUNT)
			g_nTumeMenu += 5;
		SetItemState();
		SetButtonsState();
	}

	private void StartProblem()
	{
		SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_SET);
		Global.g_userInfo.SetGameMode(Global.GAME_MODE.GAME_MODE_TUME);
		// Task 8 is the one TR_Root plays; the switch happens after the 0.33 s fade in HidePanel.
		MyDestroy(8, (int)ShogiWndMgr.APP_WND_ID.APP_WND_GAME);
	}

	public void OnCommand(string cmd)
	{
		if (!isEnableKey)
			return;

		switch (cmd)
		{
			case "PageArrowU":
				if (g_nTumeMenu > 0)
				{
					// Page and selection move back by the same row, so the focused slot stays the
					// same.
					g_nTumeMenu -= 5;
					Select(g_nTume - 5);
				}
				break;
			case "PageArrowD":
				if (g_nTumeMenu < MAX_PROBLEM - BUTTON_COUNT)
				{
					g_nTumeMenu += 5;
					// Math.Min keeps the target at the last problem or before, so Select does not
					// drop it.
					Select(Math.Min(g_nTume + 5, MAX_PROBLEM - 1));
				}
				break;
			case "btnB":
				SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_CANCEL);
				MyDestroy(1, (int)ShogiWndMgr.APP_WND_ID.APP_WND_CLASSROOM);
				break;
			case "btnX":
				StartProblem();
				break;
			default:
				// "TR_btn12" is slot 12 of the page.
				if (cmd.StartsWith("TR_btn") && g_nTumeMenu + int.Parse(cmd.Substring(6)) - 1 < MAX_PROBLEM)
				{
					// With g_nTumeMenu 5, TR_btn1 gives g_nTume 5, the problem labelled 6.
					g_nTume = g_nTumeMenu + int.Parse(cmd.Substring(6)) - 1;
					SetButtonsState();
					StartProblem();
				}
				break;
		}
	}

	public void EnableKey(bool enable)
	{
		isEnableKey = enable;
	}

	void Update()
	{
		if (isEnableKey && gameObject.GetComponent<UIPanel>().alpha != 0)
			CheckKeyEvent();
	}

	public override void OnKeyPress(KEYS key, int nController)
	{
		switch (key)
		{
			// Left and right step one problem, up and down one row of 5; Select scrolls the page
			// as needed.
			case KEYS.LEFT:
			case KEYS.ALT_LEFT:
				Select(g_nTume - 1);
				break;
			case KEYS.RIGHT:
			case KEYS.ALT_RIGHT:
				Select(g_nTume + 1);
				break;
			case KEYS.UP:
			case KEYS.ALT_UP:
				Select(g_nTume - 5);
				break;
			case KEYS.DOWN:
			case KEYS.ALT_DOWN:
				Select(g_nTume + 5);
				break;
			case KEYS.A:
			case KEYS.ALT_A:
			case KEYS.X:
				OnCommand("btnX");
				break;
			case KEYS.B:
			case KEYS.ALT_B:
				OnCommand("btnB");
				break;
			case KEYS.L:
				OnCommand("PageArrowU");
				break;
			case KEYS.R:
				OnCommand("PageArrowD");
				break;
		}
	}

	public override void OnKeyHold(KEYS key, int nController)
	{
	}
}
