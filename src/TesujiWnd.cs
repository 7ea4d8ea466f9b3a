/*
 * Runs a problem-selection screen that shows up to 15 of MAX_PROBLEM (24) numbered buttons at a
 * time and scrolls in steps of five. g_nTesujiMenu holds the zero-based index of the problem on
 * the first button and g_nTesuji the selected index. After either changes, SetItemState redraws
 * labels, textures and page arrows, and SetButtonsState moves the focus. OnInitWindow sets the
 * start poses and page before OnShowWindow fades the parts in and unlocks input. Choosing a
 * problem or backing out calls MyDestroy, which locks input, fades out and asks ShogiWndMgr to
 * switch windows before this object goes inactive.
 */
using System.Collections;
using UnityEngine;
using Game;

public class TesujiWnd : KeyEventHandler
{
	/// <summary>
	/// Gates key polling in Update and every command in OnCommand; it becomes true one second after
	/// OnShowWindow and false again in MyDestroy.
	/// </summary>
	public bool isEnableKey;

	public static int MAX_PROBLEM = 24;
	public static TesujiWnd Instance;
	/// <summary>
	/// Zero-based index of the selected problem, which the key handlers keep between 0 and
	/// MAX_PROBLEM - 1.
	/// </summary>
	public int g_nTesuji;
	/// <summary>
	/// Zero-based index of the problem on the first button; every change is by 5, so starting from
	/// 0 it takes the values 0, 5 or 10.
	/// </summary>
	public int g_nTesujiMenu;

	public int[] g_tesuji_length = { 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 3, 3, 3, 5, 9 };

	/// <summary>
	/// Buttons per page; the key handlers treat them as three rows of five, which is why each
	/// scroll step is 5.
	/// </summary>
	private const int BUTTON_COUNT = 15;

	public GameObject m_btnPageUp;
	public GameObject m_btnPageDown;
	public GameObject[] m_btnTRs = new GameObject[BUTTON_COUNT];
	public GameObject m_btnB;
	public GameObject tumeRoot;
	public GameObject dispTitle;
	public GameObject character;
	public GameObject fadeBlack;
	public GameObject tr_Mswin;

	private int m_nGoal;
	public int m_nStatus;

	void Awake()
	{
		Instance = this;

		// Each reference left unassigned is looked up by child path; a missing child makes the
		// .gameObject access throw.
		if (dispTitle == null)
			dispTitle = this.transform.Find("DispTitle_1").gameObject;
		if (m_btnPageDown == null)
			m_btnPageDown = this.transform.Find("TumeItemRoot/PageArrowD").gameObject;
		if (m_btnPageUp == null)
			m_btnPageUp = this.transform.Find("TumeItemRoot/PageArrowU").gameObject;
		if (character == null)
			character = this.transform.Find("chrImg").gameObject;
		if (tumeRoot == null)
			tumeRoot = this.transform.Find("TumeItemRoot").gameObject;
		for (int i = 0; i < BUTTON_COUNT; ++i)
		{
			if (m_btnTRs[i] == null)
				m_btnTRs[i] = this.transform.Find("TumeItemRoot/TR_btn" + (i + 1).ToString()).gameObject;
		}

		if (m_btnB == null)
			m_btnB = this.transform.Find("btnB").gameObject;
		if (tr_Mswin == null)
			tr_Mswin = this.transform.Find("TR_Mswin").gameObject;
		if (fadeBlack == null)
			fadeBlack = this.transform.Find("FadeBlack").gameObject;

		// Every object animated later needs an AnimationSolver; for the page arrows it goes on the
		// first child, the image ArrowUAnim and ArrowDAnim move.
		if(dispTitle.GetComponent<AnimationSolver>() == null)
			dispTitle.AddComponent<AnimationSolver>();
		if (m_btnPageUp.transform.GetChild(0).GetComponent<AnimationSolver>() == null)
			m_btnPageUp.transform.GetChild(0).gameObject.AddComponent<AnimationSolver>();
		if (m_btnPageDown.transform.GetChild(0).GetComponent<AnimationSolver>() == null)
			m_btnPageDown.transform.GetChild(0).gameObject.AddComponent<AnimationSolver>();
		if (character.GetComponent<AnimationSolver>() == null)
			character.AddComponent<AnimationSolver>();
		if (tumeRoot.GetComponent<AnimationSolver>() == null)
			tumeRoot.AddComponent<AnimationSolver>();
		for (int i = 0; i < BUTTON_COUNT; ++i)
		{
			if (m_btnTRs[i].GetComponent<AnimationSolver>() == null)
				m_btnTRs[i].AddComponent<AnimationSolver>();
		}
		if(m_btnB.GetComponent<AnimationSolver>() == null)
			m_btnB.AddComponent<AnimationSolver>();
		if (tr_Mswin.GetComponent<AnimationSolver>() == null)
			tr_Mswin.AddComponent<AnimationSolver>();
		if (fadeBlack.GetComponent<AnimationSolver>() == null)
			fadeBlack.AddComponent<AnimationSolver>();

		// With both IDs at -1, HidePanel skips the window switch and only deactivates this object
		// after 0.33 s, so the window starts hidden.
		StartCoroutine(HidePanel(0.33f, -1, -1));
	}

	public void OnInitWindow()
	{
		// These positions match the start positions FadeInAnim uses, so the fade-in begins where
		// the parts already sit.
		dispTitle.GetComponent<AnimationSolver>().SetInit(new Vector3(100f, 0f), 0f);
		character.GetComponent<AnimationSolver>().SetInit(new Vector3(516f, -166f), 1f);
		tumeRoot.GetComponent<AnimationSolver>().SetInit(new Vector3(-390f, 62f), 0f, Vector3.one * 0.8f);
		tr_Mswin.GetComponent<AnimationSolver>().SetInit(new Vector3(0f, -349f), 0f, Vector3.one);
		m_btnB.GetComponent<AnimationSolver>().SetInit(new Vector3(-700f, -502f), 0f, Vector3.one);

		// Labels and textures are drawn for the current page before SetButtonsState picks the
		// focused slot on it.
		SetItemState();
		SetStatus(0);
		SetButtonsState();
	}

	/// <summary>
	/// 詰将棋の選択以外はずっとボタンを非表示にしておく
	/// </summary>
	/// <param name="nStatus">0:詰めステ  1:22の盤面を開いたとき</param>
	public void SetStatus(int nStatus)
	{
		// Only 0 shows the button textures; any other value hides all 15.
		m_nStatus = nStatus;
		if (nStatus == 0)
		{
			for (int i = 0; i < BUTTON_COUNT; ++i)
			{
				m_btnTRs[i].GetComponent<UITexture>().enabled = true;
			}
		}
		else
		{
			for (int i = 0; i < BUTTON_COUNT; ++i)
			{
				m_btnTRs[i].GetComponent<UITexture>().enabled = false;
			}
		}
	}

	/// <summary>
	/// 詰パネを描く
	/// </summary>
	private void SetItemState()
	{
		for (int nCnt = 0; nCnt < BUTTON_COUNT; nCnt++)
		{
			// Converts the slot to a 1-based problem number: on page 10, slot 14 gives 25, which
			// is past MAX_PROBLEM, so that button is hidden.
			int nTesujiNo = nCnt + g_nTesujiMenu + 1;
			// The flag is read with the zero-based index; a nonzero flag picks the TR1_btn_01
			// texture and zero picks TR1_btn_00.
			if (Global.g_userInfo.GetTesujiFlag(nTesujiNo - 1) != 0)
				m_btnTRs[nCnt].GetComponent<UITexture>().mainTexture = Resources.Load("UI/TR1/TR1_btn_01") as Texture;
			else
				m_btnTRs[nCnt].GetComponent<UITexture>().mainTexture = Resources.Load("UI/TR1/TR1_btn_00") as Texture;
			if (nTesujiNo <= MAX_PROBLEM)
			{
				m_btnTRs[nCnt].transform.GetChild(1).GetComponent<UILabel>().text = nTesujiNo.ToString();
				m_btnTRs[nCnt].SetActive(true);
			}
			else
			{
				m_btnTRs[nCnt].transform.GetChild(1).GetComponent<UILabel>().text = "";
				m_btnTRs[nCnt].SetActive(false);
			}

		}

		// Arrows are hidden through alpha, not deactivated; the up arrow shows on any page but the
		// first.
		if (g_nTesujiMenu > 0)
			m_btnPageUp.GetComponent<UIWidget>().alpha = 1.0f;
		else
			m_btnPageUp.GetComponent<UIWidget>().alpha = 0.0f;

		// MAX_PROBLEM - BUTTON_COUNT is 9, so the down arrow shows on pages 0 and 5 and vanishes
		// on page 10.
		if (g_nTesujiMenu < MAX_PROBLEM - BUTTON_COUNT)
			m_btnPageDown.GetComponent<UIWidget>().alpha = 1.0f;
		else
			m_btnPageDown.GetComponent<UIWidget>().alpha = 0.0f;
	}

	/// <summary>
	/// 詰将棋番号にフォーカスを合わせる
	/// </summary>
	private void SetButtonsState()
	{
		for (int i = 0; i < BUTTON_COUNT; ++i)
		{
			// The focused slot is the selection's offset into the page, e.g. page 5 with selection
			// 7 focuses slot 2; an offset outside 0 to 14 focuses nothing.
			if (g_nTesuji - g_nTesujiMenu == i)
				m_btnTRs[i].GetComponent<TumeItem>().SetFocus(true);
			else
				m_btnTRs[i].GetComponent<TumeItem>().SetFocus(false);
		}
	}

	void ShowHidePageUpButton(bool m_bVisible)
	{
		if (m_bVisible)
		{
			m_btnPageUp.GetComponent<UITexture>().enabled = true;
		}
		else
		{
			m_btnPageUp.GetComponent<UITexture>().enabled = false;
		}
	}

	void ShowHidePageDownButton(bool m_bVisible)
	{
		if (m_bVisible)
		{
			m_btnPageDown.GetComponent<UIWidget>().alpha = 1;
		}
		else
		{
			m_btnPageDown.GetComponent<UIWidget>().alpha = 0;
		}
	}

	///<summary>
	///表示完了
	///</summary>
	public void OnShowWindow()
	{
		SoundManager.m_pYomiSound.PlayBGM(GameEngine.WSD_BGM_SETTING);

		StartCoroutine(FadeInAnim(0.33f));

		// Input unlocks one second after this call, on its own timer apart from the fade.
		StartCoroutine(ChangeLockState());
	}

	IEnumerator ChangeLockState()
	{
		yield return new WaitForSeconds(1f);
		isEnableKey = true;
	}

	public void MyDestroy(int nTaskID, int nNextWnd)
	{
		// Locking input first stops further commands and key presses while the fade-out runs.
		isEnableKey = false;

		FadeoutAnim(nTaskID, nNextWnd);

	}

	IEnumerator FadeInAnim(float delay)
	{
		yield return new WaitForSeconds(delay);
		this.transform.GetComponent<UIPanel>().alpha = 1f;

		dispTitle.GetComponent<AnimationSolver>().FadeIn(0f, 0.33f, new Vector3(100f, 0f), new Vector3(0f, 0f), 0f, 1f);
		character.GetComponent<AnimationSolver>().FadeIn(0f, 0.8333333f, new Vector3(516f, -166f), new Vector3(516f, -166f), 1f, 1f);
		tumeRoot.GetComponent<AnimationSolver>().FadeIn(0f, 0.5f, 0f, 1f, Vector3.one * 0.8f, Vector3.one);
		tr_Mswin.GetComponent<AnimationSolver>().FadeIn(0.4f, 0.16f, new Vector3(0f, -349f), Vector3.up * (-349f), 0f, 1f, Vector3.one * 0.5f, Vector3.one);
		m_btnB.GetComponent<AnimationSolver>().FadeIn(0.17f, 0.41666666f, new Vector3(-700f, -502f), new Vector3(-700f, -482f), 0f, 1f);
	}

	void FadeoutAnim(int nTaskID, int nNextWnd)
	{
		dispTitle.GetComponent<AnimationSolver>().FadeIn(0f, 0.3f, new Vector3(0f, 0f), Vector3.up * 20, 1f, 0f);
		character.GetComponent<AnimationSolver>().FadeIn(0f, 0.23f, new Vector3(516f, -166f), new Vector3(516f, -166f), 1f, 0f);
		tumeRoot.GetComponent<AnimationSolver>().FadeIn(0f, 0.3f, 1f, 0f, Vector3.one, Vector3.one * 1.15f);
		tr_Mswin.GetComponent<AnimationSolver>().FadeIn(0f, 0.16f, 1f, 0f);
		m_btnB.GetComponent<AnimationSolver>().FadeIn(0f, 0.3f, 1f, 0f);

		// The 0.33 s wait outlasts every fade-out above, the longest of which takes 0.3 s.
		StartCoroutine(HidePanel(0.33f, nTaskID, nNextWnd));
	}

	IEnumerator HidePanel(float delay, int nTaskID = -1, int nWnd = -1)
	{
		yield return new WaitForSeconds(delay);

		// Negative IDs, as passed from Awake, mean hide without switching; otherwise the next
		// window is requested and given 0.2 s before this one goes inactive.
		if (nTaskID >= 0 && nWnd >= 0)
		{
			ShogiWndMgr.Instance.SwitchWindow(nTaskID, nWnd);
			yield return new WaitForSeconds(0.2f);
		}

		this.gameObject.SetActive(false);
		// Restores full alpha for the next showing, since Update skips polling while alpha is 0.
		this.transform.GetComponent<UIPanel>().alpha = 1f;
	}

	//これはボタンから呼ばれる メソッド名に注意
	public void OnCommand(string cmd)
	{
		// The R and L key handlers also route through here, so this lock applies to them as well.
		if (!isEnableKey)
			return;

		switch (cmd)
		{
			case "PageArrowU":
				ArrowUAnim();
				SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_CURSOR);
				// Page and selection both move back five so the same slot stays focused; on the
				// first page the arrow instead moves the selection to problem 0.
				if (g_nTesujiMenu > 0)
				{
					g_nTesujiMenu -= 5;
					g_nTesuji -= 5;
					SetItemState();
					SetButtonsState();
				}
				else if (g_nTesuji > 0)
				{
					g_nTesuji = 0;
					SetButtonsState();
				}
				break;
			case "PageArrowD":
				ArrowDAnim();
				SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_CURSOR);
				if (g_nTesujiMenu < MAX_PROBLEM - BUTTON_COUNT)
				{
					// Page and selection move together, so the same slot stays focused unless that
					// slot lies past the last problem.
					g_nTesujiMenu += 5;
					g_nTesuji = Mathf.Min(g_nTesuji + 5, MAX_PROBLEM - 1);
					SetItemState();
					SetButtonsState();
				}
				else if (g_nTesuji < MAX_PROBLEM - 1)
				{
					g_nTesuji = MAX_PROBLEM - 1;
					SetButtonsState();
				}
				break;
			case "btnB":
				SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_CANCEL);
				MyDestroy(1, (int)ShogiWndMgr.APP_WND_ID.APP_WND_CLASSROOM);
				break;
			case "TR_btn1":
			case "TR_btn2":
			case "TR_btn3":
			case "TR_btn4":
			case "TR_btn5":
			case "TR_btn6":	
			case "TR_btn7":	
			case "TR_btn8":	
			case "TR_btn9":	
			case "TR_btn10":	
			case "TR_btn11":	
			case "TR_btn12":	
			case "TR_btn13":	
			case "TR_btn14":	
			case "TR_btn15":
				// Strips the six-character TR_btn prefix: TR_btn12 gives 12, and on page 5 that
				// selects index 5 + 12 - 1 = 16.
				int nNum = int.Parse(cmd.Substring(6));
				g_nTesuji = g_nTesujiMenu + nNum - 1;
				// A slot past the last problem, such as slot 15 on page 10 (index 24), is ignored
				// with no sound.
				if (g_nTesuji >= MAX_PROBLEM)
					return;
				SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_SET);
				Global.g_userInfo.SetGameMode(Global.GAME_MODE.GAME_MODE_TESUJI);
				// Task 6 with the game window ID switches to the game after the fade-out;
				// SetButtonsState then refocuses the chosen slot.
				MyDestroy(6, (int)ShogiWndMgr.APP_WND_ID.APP_WND_GAME);
				SetButtonsState();
				break;
			default:
				break;
		}
	}

	void ClickedTumeItem()
	{
		// Starts the currently selected problem from the keyboard, with the same guard and steps
		// as a problem button in OnCommand.
		if (g_nTesuji >= MAX_PROBLEM)
			return;
		SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_SET);
		Global.g_userInfo.SetGameMode(Global.GAME_MODE.GAME_MODE_TESUJI);
		MyDestroy(6, (int)ShogiWndMgr.APP_WND_ID.APP_WND_GAME);
		SetButtonsState();
	}

    public void EnableKey(bool enable)
    {
        isEnableKey = enable;
    }

	void Update()
	{
		// No key polling while the panel is fully transparent or input is locked.
		if (gameObject.GetComponent<UIPanel>().alpha == 0)
			return;

		if (!isEnableKey)
			return;

		CheckKeyEvent();
	}

	public override void OnKeyHold(KEYS key, int nController)
	{
	}

	public override void OnKeyPress(KEYS key, int nController)
	{
		switch (key)
		{
			case KEYS.LEFT:
			case KEYS.ALT_LEFT:
				// Left stops at problem 0; stepping before the first visible problem scrolls up a
				// row, e.g. selection 5 on page 5 becomes 4 on page 0.
				if (g_nTesuji <= 0)
					return;
				SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_CURSOR);
				--g_nTesuji;
				if (g_nTesuji < g_nTesujiMenu)
				{
					g_nTesujiMenu -= 5;
					SetItemState();
				}
				SetButtonsState();
				break;
			case KEYS.RIGHT:
			case KEYS.ALT_RIGHT:
				if (g_nTesuji >= MAX_PROBLEM - 1)
					return;
				SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_CURSOR);
				++g_nTesuji;
				// menu + 14 is the last slot of the page: on page 0, moving right from 14 to 15
				// scrolls to page 5, where 15 sits in slot 10.
				if (g_nTesuji > g_nTesujiMenu + 14)
				{
					g_nTesujiMenu += 5;
					SetItemState();
				}
				SetButtonsState();
				break;
			case KEYS.UP:
			case KEYS.ALT_UP:
				// Up needs a full row above, so selections 0 to 4 stay put.
				if (g_nTesuji <= 4)
					return;
				SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_CURSOR);
				g_nTesuji -= 5;
				if (g_nTesuji < g_nTesujiMenu)
				{
					g_nTesujiMenu -= 5;
					SetItemState();
				}
				SetButtonsState();
				break;
			case KEYS.DOWN:
			case KEYS.ALT_DOWN:
				// Down is blocked from index 20 on; 19 jumps by 4 to 23, the last problem, because
				// 24 does not exist, and other indices move down five.
				if (g_nTesuji >= 20)
					return;
				SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_CURSOR);
				if (g_nTesuji == 19)
					g_nTesuji += 4;
				else
					g_nTesuji += 5;
				if (g_nTesuji > g_nTesujiMenu + 14)
				{
					g_nTesujiMenu += 5;
					SetItemState();
				}
				SetButtonsState();
				break;
			case KEYS.B:
			case KEYS.ALT_B:
				SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_CANCEL);
				MyDestroy(1, (int)ShogiWndMgr.APP_WND_ID.APP_WND_CLASSROOM);
				break;
			case KEYS.A:
			case KEYS.ALT_A:
				ClickedTumeItem();
				break;
			case KEYS.R:
				// Shoulder keys reuse the page-arrow commands, with their animation and sound.
				OnCommand("PageArrowD");
				break;
			case KEYS.L:
				OnCommand("PageArrowU");
				break;
			
		}
	}

		void ArrowUAnim()
	{
		// Two-step bounce: the arrow image moves from y -48 to -32 over about 1/12 s, then the
		// second call, delayed by 1/12 s, moves it back.
		m_btnPageUp.transform.GetChild(0).GetComponent<AnimationSolver>().FadeIn(0f, 0.0833333358f, new Vector3(0f, -48f), new Vector3(0f, -32f), 1f, 1f);
		m_btnPageUp.transform.GetChild(0).GetComponent<AnimationSolver>().FadeIn(1f/12f, 0.0833333358f, new Vector3(0f, -32f), new Vector3(0f, -48f), 1f, 1f);
	}

	void ArrowDAnim()
	{
		// Mirror of ArrowUAnim with positive y: from 48 to 32 and back.
		m_btnPageDown.transform.GetChild(0).GetComponent<AnimationSolver>().FadeIn(0f, 0.0833333358f, new Vector3(0f, 48f), new Vector3(0f, 32f), 1f, 1f);
		m_btnPageDown.transform.GetChild(0).GetComponent<AnimationSolver>().FadeIn(1f / 12f, 0.0833333358f, new Vector3(0f, 32f), new Vector3(0f, 48f), 1f, 1f);
	}
}
