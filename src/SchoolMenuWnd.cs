/*
 * Runs a paged menu for choosing school rooms, driven by the static g_nRoom: its page is g_nRoom /
 * 3 and its slot is g_nRoom % 3, and each page has three buttons. OnInitWindow reads the saved
 * item number, puts the animated objects at their start positions and calls InitMenu. OnShowWindow
 * fades them in and unlocks input half a second later. Key presses and button commands move
 * g_nRoom, save it with Global.SetSchoolItemNo and redraw through InitMenu. Choosing a room fades
 * the window out, asks ShogiWndMgr to switch windows after a delay, and then deactivates this
 * object; while Room1Flag is 0, moving forward is blocked.
 */
using System.Collections;
using Game;
using UnityEngine;

public class SchoolMenuWnd : KeyEventHandler
{
	/// <summary>
	/// One button per slot on the current page; m_nSelectedItem is the index of the focused one.
	/// </summary>
	public GameObject[] m_btnMenus = new GameObject[3];

	public GameObject m_btnPageUp;

	public GameObject m_btnPageDown;

	public GameObject m_btnB;

	public GameObject menuRoot;

	public GameObject dispTitle;

	public GameObject focusText;

	public GameObject character;

	public GameObject fadeBlack;

	/// <summary>
	/// Gate for OnCommand and Update. It is set true 0.5 s after OnShowWindow and cleared as soon
	/// as a choice starts the fade-out, so further presses during the fade are ignored.
	/// </summary>
	private bool isEnableKey;

	public int m_nPageIndex;

	public int m_nSelectedItem;

	private const int ROOM_ITEM_COUNT = 3;

	/// <summary>
	/// Static, so it persists across instances. The handlers keep it in 0..9; 9 is slot 0 of page
	/// 3, the only item on that page, and it opens the tesuji menu instead of a game.
	/// </summary>
	public static int g_nRoom;

	public int m_nPageCount = 3;

	public static SchoolMenuWnd Instance;

	/// <summary>
	/// Index 0 is shown while Room1Flag is 0, and index 1 otherwise.
	/// </summary>
	private string[] sz_room_explain = new string[2] { "将棋教室は初めてですね。では、教室の仲間を紹介します！", "将棋の基本を、みんなで確認しましょう！" };

	/// <summary>
	/// Button textures are indexed by page * 3 + slot; page 3 uses only index 9.
	/// </summary>
	private string[] szTexNames_CR1_Wnd = new string[10] { "CR_btn_01", "CR_btn_02", "CR_btn_03", "CR_btn_04", "CR_btn_05", "CR_btn_06", "CR_btn_07", "CR_btn_08", "CR_btn_09", "CR_btn_10" };

	/// <summary>
	/// Makes sure every animated object has an AnimationSolver so later GetComponent calls find
	/// one. The closing HidePanel call uses the default -1 ids, so it only deactivates the window
	/// after 0.33 s without switching windows.
	/// </summary>
	private void Awake()
	{
		Instance = this;
		if (dispTitle.GetComponent<AnimationSolver>() == null)
		{
			dispTitle.AddComponent<AnimationSolver>();
		}
		if (focusText.GetComponent<AnimationSolver>() == null)
		{
			focusText.AddComponent<AnimationSolver>();
		}
		if (m_btnPageUp.GetComponent<AnimationSolver>() == null)
		{
			m_btnPageUp.AddComponent<AnimationSolver>();
		}
		if (m_btnPageDown.GetComponent<AnimationSolver>() == null)
		{
			m_btnPageDown.AddComponent<AnimationSolver>();
		}
		if (character.GetComponent<AnimationSolver>() == null)
		{
			character.AddComponent<AnimationSolver>();
		}
		if (menuRoot.GetComponent<AnimationSolver>() == null)
		{
			menuRoot.AddComponent<AnimationSolver>();
		}
		for (int i = 0; i < 3; i++)
		{
			if (m_btnMenus[i].GetComponent<AnimationSolver>() == null)
			{
				m_btnMenus[i].AddComponent<AnimationSolver>();
			}
		}
		if (m_btnB.GetComponent<AnimationSolver>() == null)
		{
			m_btnB.AddComponent<AnimationSolver>();
		}
		if (fadeBlack.GetComponent<AnimationSolver>() == null)
		{
			fadeBlack.AddComponent<AnimationSolver>();
		}
		StartCoroutine(HidePanel(0.33f));
	}

	/// <summary>
	/// Removes leftover tweens from each button, its first child and that child's first child, so
	/// the next animation starts from clean components; every button must have that child chain.
	/// Then it sets focus and enablement.
	/// </summary>
	public void SetBtnInitStatus()
	{
		for (int i = 0; i < 3; i++)
		{
			if (m_btnMenus[i].GetComponent<TweenPosition>() != null)
			{
				UnityEngine.Object.Destroy(m_btnMenus[i].GetComponent<TweenPosition>());
			}
			if (m_btnMenus[i].GetComponent<TweenScale>() != null)
			{
				UnityEngine.Object.Destroy(m_btnMenus[i].GetComponent<TweenScale>());
			}
			if (m_btnMenus[i].GetComponent<TweenAlpha>() != null)
			{
				UnityEngine.Object.Destroy(m_btnMenus[i].GetComponent<TweenAlpha>());
			}
			if (m_btnMenus[i].transform.GetChild(0).gameObject.GetComponent<TweenPosition>() != null)
			{
				UnityEngine.Object.Destroy(m_btnMenus[i].transform.GetChild(0).gameObject.GetComponent<TweenPosition>());
			}
			if (m_btnMenus[i].transform.GetChild(0).gameObject.GetComponent<TweenScale>() != null)
			{
				UnityEngine.Object.Destroy(m_btnMenus[i].transform.GetChild(0).gameObject.GetComponent<TweenScale>());
			}
			if (m_btnMenus[i].transform.GetChild(0).gameObject.GetComponent<TweenAlpha>() != null)
			{
				UnityEngine.Object.Destroy(m_btnMenus[i].transform.GetChild(0).gameObject.GetComponent<TweenAlpha>());
			}
			if (m_btnMenus[i].transform.GetChild(0).gameObject.transform.GetChild(0).gameObject.GetComponent<TweenAlpha>() != null)
			{
				UnityEngine.Object.Destroy(m_btnMenus[i].transform.GetChild(0).gameObject.transform.GetChild(0).gameObject.GetComponent<TweenAlpha>());
			}
		}
		for (int j = 0; j < 3; j++)
		{
			if (j == m_nSelectedItem)
			{
				m_btnMenus[j].GetComponent<SchoolMenuItem>().SetFocus(bFocus: true);
			}
			else
			{
				m_btnMenus[j].GetComponent<SchoolMenuItem>().SetFocus(bFocus: false);
			}
		}
		// With Room1Flag 0, only slot 0 stays enabled.
		if (Global.g_userInfo.GetRoom1Flag() == 0)
		{
			base.transform.Find("CR_Mswin_root/CR_Mswin_text").GetComponent<UILabel>().text = sz_room_explain[0];
			m_btnMenus[1].GetComponent<SchoolMenuItem>().SetEnable(false);
			m_btnMenus[2].GetComponent<SchoolMenuItem>().SetEnable(false);
		}
		else
		{
			base.transform.Find("CR_Mswin_root/CR_Mswin_text").GetComponent<UILabel>().text = sz_room_explain[1];
			m_btnMenus[1].GetComponent<SchoolMenuItem>().SetEnable(true);
			m_btnMenus[2].GetComponent<SchoolMenuItem>().SetEnable(true);
		}
	}

	public void DestroyBeforeAnimation()
	{
		if (dispTitle.GetComponent<TweenPosition>() != null)
		{
			UnityEngine.Object.Destroy(dispTitle.GetComponent<TweenPosition>());
		}
		if (dispTitle.GetComponent<TweenAlpha>() != null)
		{
			UnityEngine.Object.Destroy(dispTitle.GetComponent<TweenAlpha>());
		}
		if (dispTitle.GetComponent<TweenScale>() != null)
		{
			UnityEngine.Object.Destroy(dispTitle.GetComponent<TweenScale>());
		}
	}

	/// <summary>
	/// The fade-in starts at once, but keys unlock after 0.5 s, while the staggered fades run until
	/// about 0.91 s (0.75 + 0.16 for focusText).
	/// </summary>
	public void OnShowWindow()
	{
		StartCoroutine(FadeInAnim(0f));
		StartCoroutine(ChangeLockState());
	}

	public void OnInitWindow()
	{
		SoundManager.m_pYomiSound.PlayBGM(GameEngine.WSD_BGM_SETTING);
		// Example: a saved item of 7 gives page 2 and slot 1.
		g_nRoom = Global.GetSchoolItemNo();
		m_nPageIndex = g_nRoom / 3;
		m_nSelectedItem = g_nRoom % 3;
		dispTitle.GetComponent<AnimationSolver>().SetInit(new Vector3(100f, 0f, 0f), 0f);
		character.GetComponent<AnimationSolver>().SetInit(new Vector3(-500f, -148f, 0f), 0f);
		menuRoot.GetComponent<AnimationSolver>().SetInit(new Vector3(0f, -50f, 0f), 0f, Vector3.one);
		m_btnMenus[0].GetComponent<AnimationSolver>().SetInit(new Vector3(420f, 232f, 0f), 1f, Vector3.one);
		// On page 3, InitMenu hides buttons 1 and 2, so their start positions are not set.
		if (m_nPageIndex != 3)
		{
			m_btnMenus[1].GetComponent<AnimationSolver>().SetInit(new Vector3(420f, 88f, 0f), 1f, Vector3.one);
			m_btnMenus[2].GetComponent<AnimationSolver>().SetInit(new Vector3(420f, -56f, 0f), 1f, Vector3.one);
		}
		m_btnB.GetComponent<AnimationSolver>().SetInit(new Vector3(-700f, -488f, 0f), 0f, Vector3.one);
		focusText.GetComponent<AnimationSolver>().SetInit(new Vector3(0f, -330f, 0f), 0f, Vector3.one * 0.5f);
		SetFocusTexture();
		SetBtnInitStatus();
		// InitMenu runs last, so the page arrows, the visible slots and the textures match
		// g_nRoom.
		InitMenu(g_nRoom);
	}

	/// <summary>
	/// Recomputes page and slot from the item number. It reactivates slots 1 and 2 before the page
	/// 3 check can hide them again, so leaving page 3 brings them back. The page-up arrow is hidden
	/// on page 0 and page-down on page 3. While Room1Flag is 0, unfocused slots are disabled; the
	/// focused slot is left as it is.
	/// </summary>
	public void InitMenu(int selectedItemNum)
	{
		m_nPageIndex = selectedItemNum / 3;
		m_nSelectedItem = selectedItemNum % 3;
		m_btnMenus[1].SetActive(value: true);
		m_btnMenus[2].SetActive(value: true);
		if (m_nPageIndex == 0)
		{
			ShowHidePageUpButton(m_bVisible: false);
		}
		else
		{
			ShowHidePageUpButton(m_bVisible: true);
		}
		if (m_nPageIndex == 3)
		{
			ShowHidePageDownButton(m_bVisible: false);
			m_btnMenus[1].SetActive(value: false);
			m_btnMenus[2].SetActive(value: false);
		}
		else
		{
			ShowHidePageDownButton(m_bVisible: true);
		}
		for (int i = 0; i < 3; i++)
		{
			if (i == m_nSelectedItem)
			{
				m_btnMenus[i].GetComponent<SchoolMenuItem>().SetFocus(bFocus: true);
				continue;
			}
			m_btnMenus[i].GetComponent<SchoolMenuItem>().SetFocus(bFocus: false);
			if (Global.g_userInfo.GetRoom1Flag() == 0)
			{
				m_btnMenus[i].GetComponent<SchoolMenuItem>().SetEnable(false);
			}
		}
		SetPageButtonText(m_nPageIndex);
	}

	/// <summary>
	/// Loads "UI/CR1/" plus the name at page * 3 + slot; page 2 uses indices 6-8. Page 3 loads only
	/// slot 0 (index 9), because the array ends at index 9.
	/// </summary>
	public void SetPageButtonText(int pageIndex)
	{
		if (pageIndex == 3)
		{
			for (int i = 0; i < 1; i++)
			{
				m_btnMenus[i].GetComponent<SchoolMenuItem>().menuBtnText.GetComponent<UITexture>().mainTexture = Resources.Load("UI/CR1/" + szTexNames_CR1_Wnd[pageIndex * 3 + i]) as Texture;
			}
		}
		else
		{
			for (int j = 0; j < 3; j++)
			{
				m_btnMenus[j].GetComponent<SchoolMenuItem>().menuBtnText.GetComponent<UITexture>().mainTexture = Resources.Load("UI/CR1/" + szTexNames_CR1_Wnd[pageIndex * 3 + j]) as Texture;
			}
		}
	}

	private IEnumerator ChangeLockState()
	{
		yield return new WaitForSeconds(0.5f);
		isEnableKey = true;
	}

	public void SetFocusTexture()
	{
		if (Global.g_userInfo.GetRoom1Flag() == 0)
		{
			base.transform.Find("CR_Mswin_root/CR_Mswin_text").GetComponent<UILabel>().text = sz_room_explain[0];
		}
		else
		{
			base.transform.Find("CR_Mswin_root/CR_Mswin_text").GetComponent<UILabel>().text = sz_room_explain[1];
		}
	}

	/// <summary>
	/// Hides the arrow only by disabling its UITexture; the GameObject stays active.
	/// </summary>
	private void ShowHidePageUpButton(bool m_bVisible)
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

	private void ShowHidePageDownButton(bool m_bVisible)
	{
		if (m_bVisible)
		{
			m_btnPageDown.GetComponent<UITexture>().enabled = true;
		}
		else
		{
			m_btnPageDown.GetComponent<UITexture>().enabled = false;
		}
	}

	/// <summary>
	/// Does not destroy anything: it starts the fade-out, and HidePanel then switches to window
	/// nNextWnd under task nTaskID.
	/// </summary>
	public void MyDestroy(int nTaskID, int nNextWnd)
	{
		FadeoutAnim(nTaskID, nNextWnd);
	}

	/// <summary>
	/// Buttons 1 and 2 each get two FadeIn calls. The second call has 0.66 as its first argument
	/// and the first call's positions reversed, pairing each button's own y (88 or -56) with button
	/// 0's y of 232.
	/// </summary>
	private IEnumerator FadeInAnim(float delay)
	{
		yield return new WaitForSeconds(delay);
		base.transform.GetComponent<UIPanel>().alpha = 1f;
		dispTitle.GetComponent<AnimationSolver>().FadeIn(0.33f, 0.33f, new Vector3(100f, 0f, 0f), new Vector3(0f, 0f, 0f), 0f, 1f);
		character.GetComponent<AnimationSolver>().FadeIn(0.66f, 0.16f, new Vector3(-500f, -148f, 0f), new Vector3(-450f, -148f, 0f), 1f, 1f);
		menuRoot.GetComponent<AnimationSolver>().FadeIn(0.66f, 0.16f, 0f, 1f);
		if (m_nPageIndex != 3)
		{
			m_btnMenus[1].GetComponent<AnimationSolver>().FadeIn(0f, 0.66f, new Vector3(420f, 88f, 0f), new Vector3(420f, 232f, 0f), 1f, 1f);
			m_btnMenus[1].GetComponent<AnimationSolver>().FadeIn(0.66f, 0.16f, new Vector3(420f, 232f, 0f), new Vector3(420f, 88f, 0f), 1f, 1f);
			m_btnMenus[2].GetComponent<AnimationSolver>().FadeIn(0f, 0.66f, new Vector3(420f, -56f, 0f), new Vector3(420f, 232f, 0f), 1f, 1f);
			m_btnMenus[2].GetComponent<AnimationSolver>().FadeIn(0.66f, 0.16f, new Vector3(420f, 232f, 0f), new Vector3(420f, -56f, 0f), 1f, 1f);
		}
		m_btnB.GetComponent<AnimationSolver>().FadeIn(0.5f, 0.4f, new Vector3(-700f, -488f, 0f), new Vector3(-700f, -468f, 0f), 0f, 1f);
		focusText.GetComponent<AnimationSolver>().FadeIn(0.75f, 0.16f, new Vector3(0f, -330f, 0f), new Vector3(0f, -330f, 0f), 0f, 1f, Vector3.one * 0.5f, Vector3.one);
	}

	/// <summary>
	/// The menu buttons get no fade-out here. HidePanel fires at 0.33 s, just after the 0.3 s
	/// animations.
	/// </summary>
	private void FadeoutAnim(int nTaskID, int nNextWnd)
	{
		dispTitle.GetComponent<AnimationSolver>().FadeIn(0f, 0.3f, Vector3.zero, new Vector3(0f, 20f, 0f), 1f, 0f);
		character.GetComponent<AnimationSolver>().FadeIn(0f, 0.3f, new Vector3(-450f, -148f, 0f), new Vector3(-500f, -148f, 0f), 1f, 0f);
		menuRoot.GetComponent<AnimationSolver>().FadeIn(0f, 0.3f, 1f, 0f, Vector3.one, Vector3.one * 1.15f);
		m_btnB.GetComponent<AnimationSolver>().FadeIn(0f, 0.3f, 1f, 0f);
		focusText.GetComponent<AnimationSolver>().FadeIn(0f, 0.3f, 1f, 0f);
		StartCoroutine(HidePanel(0.33f, nTaskID, nNextWnd));
	}

	/// <summary>
	/// Negative ids skip the window switch, which is the path taken from Awake. Otherwise it
	/// switches windows and waits 0.2 s, then deactivates this object and resets the panel alpha to
	/// 1.
	/// </summary>
	private IEnumerator HidePanel(float delay, int nTaskID = -1, int nWnd = -1)
	{
		yield return new WaitForSeconds(delay);
		if (nTaskID >= 0 && nWnd >= 0)
		{
			ShogiWndMgr.Instance.SwitchWindow(nTaskID, nWnd);
			yield return new WaitForSeconds(0.2f);
		}
		base.gameObject.SetActive(value: false);
		base.transform.GetComponent<UIPanel>().alpha = 1f;
	}

	/// <summary>
	/// Receives button command strings; OnKeyPress also forwards L, R and B here. Everything is
	/// ignored while keys are locked.
	/// </summary>
	public void OnCommand(string cmd)
	{
		if (!isEnableKey)
		{
			return;
		}
		switch (cmd)
		{
		case "PageArrowU":
			SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_CURSOR);
			ArrowUAnim();
			// Below 3 means page 0, so only the arrow is hidden. Otherwise it moves one page back
			// and keeps the slot, e.g. 7 becomes 4.
			if (g_nRoom < 3)
			{
				ShowHidePageUpButton(m_bVisible: false);
				break;
			}
			g_nRoom -= 3;
			Global.SetSchoolItemNo(g_nRoom);
			InitMenu(g_nRoom);
			break;
		case "PageArrowD":
			// Blocked without a sound while Room1Flag is 0.
			if (Global.g_userInfo.GetRoom1Flag() == 0)
			{
				break;
			}
			SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_CURSOR);
			ArrowDAnim();
			// For example, 6 becomes 9, 7 becomes 10 and is clamped to 9, and 9 stays where it is.
			if (g_nRoom >= 9)
			{
				ShowHidePageDownButton(m_bVisible: false);
				break;
			}
			g_nRoom += 3;
			if (g_nRoom > 9)
			{
				g_nRoom = 9;
			}
			Global.SetSchoolItemNo(g_nRoom);
			InitMenu(g_nRoom);
			break;
		case "btnB":
			SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_CANCEL);
			MyDestroy(1, (int)ShogiWndMgr.APP_WND_ID.APP_WND_MAINMENU);
			isEnableKey = false;
			break;
		case "MenuBtn_1":
		case "MenuBtn_2":
		case "MenuBtn_3":
			SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_SET);
			// "MenuBtn_2".Substring(8) is "2", which gives slot 1; on page 2 that makes g_nRoom 7.
			m_nSelectedItem = int.Parse(cmd.Substring(8)) - 1;
			g_nRoom = m_nSelectedItem + m_nPageIndex * 3;
			Global.SetSchoolItemNo(g_nRoom);
			InitMenu(g_nRoom);
			// Rooms 0-8 start a game under task 7; room 9 opens the tesuji menu under task 1.
			if (g_nRoom < 9)
			{
				Global.g_userInfo.SetGameMode(Global.GAME_MODE.GAME_MODE_ROOM);
				MyDestroy(7, (int)ShogiWndMgr.APP_WND_ID.APP_WND_GAME);
				isEnableKey = false;
			}
			else
			{
				isEnableKey = false;
				MyDestroy(1, (int)ShogiWndMgr.APP_WND_ID.APP_WND_TESUJI_MENU);
			}
			break;
		}
	}

	public void EnableKey(bool enable)
	{
		isEnableKey = enable;
	}

	/// <summary>
	/// Keys are polled only while unlocked and while the panel is not fully transparent.
	/// </summary>
	private void Update()
	{
		if (isEnableKey && !(base.gameObject.GetComponent<UIPanel>().alpha == 0f))
		{
			CheckKeyEvent();
		}
	}

	/// <summary>
	/// Held keys do nothing; only presses act.
	/// </summary>
	public override void OnKeyHold(KEYS key, int nController)
	{
	}

	public override void OnKeyPress(KEYS key, int nController)
	{
		switch (key)
		{
		case KEYS.UP:
		case KEYS.ALT_UP:
			SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_CURSOR);
			// At 0 it stays put without a redraw. Otherwise it steps back one item across page
			// boundaries, so 3 becomes 2 and moves to page 0, slot 2.
			if (g_nRoom <= 0)
			{
				g_nRoom = 0;
				Global.SetSchoolItemNo(g_nRoom);
			}
			else
			{
				g_nRoom--;
				Global.SetSchoolItemNo(g_nRoom);
				InitMenu(g_nRoom);
			}
			break;
		case KEYS.DOWN:
		case KEYS.ALT_DOWN:
			// Blocked while Room1Flag is 0; it stops at 9.
			if (Global.g_userInfo.GetRoom1Flag() == 0)
			{
				break;
			}
			SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_CURSOR);
			if (g_nRoom >= 9)
			{
				g_nRoom = 9;
				Global.SetSchoolItemNo(g_nRoom);
			}
			else
			{
				g_nRoom++;
				Global.SetSchoolItemNo(g_nRoom);
				InitMenu(g_nRoom);
			}
			break;
		case KEYS.L:
			OnCommand("PageArrowU");
			break;
		case KEYS.R:
			OnCommand("PageArrowD");
			break;
		case KEYS.ALT_B:
		case KEYS.B:
			OnCommand("btnB");
			break;
		// Confirms the current g_nRoom the same way a menu button does, but without parsing a slot
		// from a command.
		case KEYS.A:
		case KEYS.ALT_A:
			SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_SET);
			Global.SetSchoolItemNo(g_nRoom);
			InitMenu(g_nRoom);
			if (g_nRoom < 9)
			{
				Global.g_userInfo.SetGameMode(Global.GAME_MODE.GAME_MODE_ROOM);
				MyDestroy(7, (int)ShogiWndMgr.APP_WND_ID.APP_WND_GAME);
				isEnableKey = false;
			}
			else
			{
				isEnableKey = false;
				MyDestroy(1, (int)ShogiWndMgr.APP_WND_ID.APP_WND_TESUJI_MENU);
			}
			break;
		}
	}

	/// <summary>
	/// The second call starts at 1/12 s with the first call's positions reversed, nudging the arrow
	/// between y -48 and -32.
	/// </summary>
	private void ArrowUAnim()
	{
		m_btnPageUp.GetComponent<AnimationSolver>().FadeIn(0f, 0.083333336f, new Vector3(0f, -48f, 0f), new Vector3(0f, -32f, 0f), 1f, 1f);
		m_btnPageUp.GetComponent<AnimationSolver>().FadeIn(0.083333336f, 0.083333336f, new Vector3(0f, -32f, 0f), new Vector3(0f, -48f, 0f), 1f, 1f);
	}

	private void ArrowDAnim()
	{
		m_btnPageDown.GetComponent<AnimationSolver>().FadeIn(0f, 0.083333336f, new Vector3(0f, 48f, 0f), new Vector3(0f, 32f, 0f), 1f, 1f);
		m_btnPageDown.GetComponent<AnimationSolver>().FadeIn(0.083333336f, 0.083333336f, new Vector3(0f, 32f, 0f), new Vector3(0f, 48f, 0f), 1f, 1f);
	}
}
