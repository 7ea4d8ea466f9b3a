using System.Collections;
using UnityEngine;

/// <summary>
/// Game settings window (window 4). Its tabs, children found by name: the game menu tab
/// (GameMenuTab: 0 a new game, 1 and 2 load a kifu through window 22), the opponent tab
/// (SelOppTab: 0 the CPU, 1 two players, 2 kifu input) and the rule tab of that opponent
/// (RuleSetTabPVC, RuleSetTabPVP, RuleSetTab). The window keeps the cursor of the first two tabs;
/// the rule tabs read their own keys and call OnCommand.
/// </summary>
public class GameSettingWnd : KeyEventHandler
{
	public enum WND_LIST
	{
		WND_GAMEMENU,
		WND_SELOPP,
		WND_RULE
	}

	public static GameSettingWnd Instance;

	/// <summary>
	/// The tab shown next. The game sets WND_SELOPP before it opens this window to change its
	/// settings; MyDestroy sets it back to the game menu.
	/// </summary>
	public WND_LIST m_wndSelect;
	public GameObject m_btnStart;
	public GameObject fadeBlack;
	private GameObject m_btnSelect;
	private GameObject m_btnB;
	private GameObject dispTitle;
	private GameObject focusInfoRoot;
	private GameObject focusInfoObj;

	private bool isEnableKey;

	private const int MENU_NUM = 3;

	void Awake()
	{
		Instance = this;
		m_btnB = transform.Find("btnB").gameObject;
		m_btnSelect = transform.Find("btnSelect").gameObject;
		dispTitle = transform.Find("DispTitle").gameObject;
		focusInfoRoot = transform.Find("FocusInfo").gameObject;
		focusInfoObj = transform.Find("FocusInfo/FocusInfoText").gameObject;
		foreach (GameObject obj in new GameObject[] { m_btnB, m_btnSelect, m_btnStart, dispTitle, focusInfoRoot, focusInfoObj })
		{
			if (obj.GetComponent<AnimationSolver>() == null)
				obj.AddComponent<AnimationSolver>();
		}
		// Hidden after 0.33 s, once the tabs below have woken.
		StartCoroutine(HidePanel(0.33f));
	}

	/// <summary>
	/// After every Awake, so that the tabs' button roots are known.
	/// </summary>
	void Start()
	{
		foreach (GameObject root in new GameObject[] { GameMenuTab.ME.menuBtnRoot, SelOppTab.Instance.selBtnRoot })
		{
			if (root.GetComponent<AnimationSolver>() == null)
				root.AddComponent<AnimationSolver>();
			for (int i = 0; i < MENU_NUM; i++)
			{
				if (root.transform.GetChild(i).GetComponent<AnimationSolver>() == null)
					root.transform.GetChild(i).gameObject.AddComponent<AnimationSolver>();
			}
		}
	}

	public void OnShowWindow()
	{
		isEnableKey = false;
		SoundManager.m_pYomiSound.PlayBGM(Game.GameEngine.WSD_BGM_SETTING);
		// Loading a kifu from here leaves the window blacked out; every part fades in again below.
		fadeBlack.GetComponent<UITexture>().alpha = 0f;
		m_btnSelect.GetComponent<UITexture>().alpha = 0f;
		m_btnStart.GetComponent<UITexture>().alpha = 0f;
		GameMenuTab.ME.menuBtnRoot.GetComponent<UIWidget>().alpha = 0f;
		SelOppTab.Instance.selBtnRoot.GetComponent<UIWidget>().alpha = 0f;
		// PVC first: it points Global.g_ruleSetInfo at the saved rule sets the others read.
		RuleSetTabPVC.Instance.OnInitWindow();
		RuleSetTabPVP.Instance.OnInitWindow();
		transform.Find("RuleSetTab").GetComponent<RuleSetTab>().OnInitWindow();
		if (m_wndSelect == WND_LIST.WND_SELOPP)
		{
			// Opened from a game: the opponent tab starts on the kind of that game.
			SelOppTab.Instance.g_nSelOppSelect = Global.Is2PGame() ? 1 : (Global.IsKifuInput() ? 2 : 0);
		}
		ShowTab(m_wndSelect);
		ShowCmdButton();
		transform.GetComponent<UIPanel>().alpha = 1f;
		FadeInAnim();
		StartCoroutine(ChangeLockState());
	}

	private IEnumerator ChangeLockState()
	{
		yield return new WaitForSeconds(1f);
		isEnableKey = true;
	}

	private void FadeInAnim()
	{
		dispTitle.GetComponent<AnimationSolver>().FadeIn(0.33f, 0.33f, new Vector3(100f, 0f, 0f), Vector3.zero, 0f, 1f);
		focusInfoRoot.GetComponent<AnimationSolver>().FadeIn(0.33f, 0.33f, new Vector3(-100f, 0f, 0f), Vector3.zero, 0f, 1f);
		m_btnB.GetComponent<AnimationSolver>().FadeIn(0.5f, 0.4f, new Vector3(-700f, -502f, 0f), new Vector3(-700f, -482f, 0f), 0f, 1f);
	}

	private void FadeOutAnim()
	{
		dispTitle.GetComponent<AnimationSolver>().FadeIn(0f, 0.3f, Vector3.zero, new Vector3(0f, 20f, 0f), 1f, 0f);
		focusInfoRoot.GetComponent<AnimationSolver>().FadeIn(0f, 0.3f, 1f, 0f);
		m_btnB.GetComponent<AnimationSolver>().FadeIn(0f, 0.3f, 1f, 0f);
		ShowHideCmdButton(m_btnSelect, false);
		ShowHideCmdButton(m_btnStart, false);
	}

	/// <summary>
	/// With both ids set, the next window is switched in before this one is deactivated.
	/// </summary>
	private IEnumerator HidePanel(float delay, int nTaskID = -1, int nWnd = -1)
	{
		yield return new WaitForSeconds(delay);
		if (nTaskID >= 0 && nWnd >= 0)
		{
			ShogiWndMgr.Instance.SwitchWindow(nTaskID, nWnd);
			yield return new WaitForSeconds(0.2f);
		}
		transform.GetComponent<UIPanel>().alpha = 0f;
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Without ids (a kifu loaded for replay) the caller switches windows itself, and the window may
	/// already be hidden.
	/// </summary>
	public void MyDestroy(int nTaskID = -1, int nNextWnd = -1)
	{
		isEnableKey = false;
		if (gameObject.activeInHierarchy)
		{
			HideTab(m_wndSelect);
			FadeOutAnim();
			StartCoroutine(HidePanel(0.33f, nTaskID, nNextWnd));
		}
		m_wndSelect = WND_LIST.WND_GAMEMENU;
	}

	public void ChangeWnd(WND_LIST nNewWnd)
	{
		EnableKey(false);
		HideTab(m_wndSelect);
		ShowTab(nNewWnd);
		ShowCmdButton();
		StartCoroutine(ChangeLockState());
	}

	/// <summary>
	/// Sets m_wndSelect. The rule tabs unlock their own keys one second after they show.
	/// </summary>
	private void ShowTab(WND_LIST wnd)
	{
		m_wndSelect = wnd;
		if (wnd != WND_LIST.WND_RULE)
		{
			MenuRoot().GetComponent<AnimationSolver>().FadeIn(0.3f, 0.5f, 0f, 1f, Vector3.one * 0.9f, Vector3.one);
			UpdateBtnFocus();
			return;
		}
		switch (SelOppTab.Instance.g_nSelOppSelect)
		{
		case 0:
			RuleSetTabPVC.Instance.Initialize();
			RuleSetTabPVC.Instance.OnShowWindow();
			break;
		case 1:
			RuleSetTabPVP.Instance.Initialize();
			RuleSetTabPVP.Instance.OnShowWindow();
			break;
		default:
			transform.Find("RuleSetTab").GetComponent<RuleSetTab>().Initialize();
			transform.Find("RuleSetTab").GetComponent<RuleSetTab>().OnShowWindow();
			break;
		}
	}

	private void HideTab(WND_LIST wnd)
	{
		if (wnd != WND_LIST.WND_RULE)
		{
			(wnd == WND_LIST.WND_GAMEMENU ? GameMenuTab.ME.menuBtnRoot : SelOppTab.Instance.selBtnRoot)
				.GetComponent<AnimationSolver>().FadeIn(0f, 0.33f, 1f, 0f, Vector3.one, Vector3.one * 0.9f);
			return;
		}
		switch (SelOppTab.Instance.g_nSelOppSelect)
		{
		case 0:
			RuleSetTabPVC.Instance.MyDestroy();
			break;
		case 1:
			RuleSetTabPVP.Instance.MyDestroy();
			break;
		default:
			transform.Find("RuleSetTab").GetComponent<RuleSetTab>().MyDestroy();
			break;
		}
	}

	private GameObject MenuRoot()
	{
		return m_wndSelect == WND_LIST.WND_GAMEMENU ? GameMenuTab.ME.menuBtnRoot : SelOppTab.Instance.selBtnRoot;
	}

	private int MenuSelect()
	{
		return m_wndSelect == WND_LIST.WND_GAMEMENU ? GameMenuTab.ME.g_nMainMenuSelect : SelOppTab.Instance.g_nSelOppSelect;
	}

	private void UpdateBtnFocus()
	{
		for (int i = 0; i < MENU_NUM; i++)
		{
			if (i == MenuSelect())
				MenuRoot().transform.GetChild(i).GetComponent<AnimationSolver>().SetFocus();
			else
				MenuRoot().transform.GetChild(i).GetComponent<AnimationSolver>().LooseFocus();
		}
		SetFocusTexture((m_wndSelect == WND_LIST.WND_GAMEMENU ? "D2" : "D3") + "_FocusElementText_0" + (MenuSelect() + 1));
	}

	/// <summary>
	/// The cursor stops at the ends of the three buttons.
	/// </summary>
	private void MoveCursor(int step)
	{
		SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_CURSOR);
		int select = MenuSelect() + step;
		if (select < 0 || select >= MENU_NUM)
			return;
		if (m_wndSelect == WND_LIST.WND_GAMEMENU)
			GameMenuTab.ME.g_nMainMenuSelect = select;
		else
			SelOppTab.Instance.g_nSelOppSelect = select;
		UpdateBtnFocus();
	}

	/// <summary>
	/// Select on the menu tabs, start on the rule tab.
	/// </summary>
	private void ShowCmdButton()
	{
		ShowHideCmdButton(m_btnSelect, m_wndSelect != WND_LIST.WND_RULE);
		ShowHideCmdButton(m_btnStart, m_wndSelect == WND_LIST.WND_RULE);
	}

	private void ShowHideCmdButton(GameObject target, bool shState)
	{
		if (shState && target.GetComponent<UITexture>().alpha != 1f)
			target.GetComponent<AnimationSolver>().FadeIn(0.5f, 0.4f, new Vector3(700f, -502f, 0f), new Vector3(700f, -482f, 0f), 0f, 1f);
		else if (!shState && target.GetComponent<UITexture>().alpha != 0f)
			target.GetComponent<AnimationSolver>().FadeIn(0f, 0.33f, 1f, 0f);
	}

	/// <summary>
	/// The old text slides out right and the new one in from the left.
	/// </summary>
	public void SetFocusTexture(string focusText)
	{
		Texture focusTex = Resources.Load("UI/D1/" + focusText) as Texture;
		focusInfoObj.GetComponent<AnimationSolver>().FadeIn(0f, 0.25f / 3, new Vector3(0f, -390f, 0f), new Vector3(16f, -390f, 0f), 1f, 0f);
		StartCoroutine(ChangeFocusTexture(focusTex, 0.1f));
		focusInfoObj.GetComponent<AnimationSolver>().FadeIn(0.1f, 0.25f / 3, new Vector3(-16f, -390f, 0f), new Vector3(0f, -390f, 0f), 0f, 1f);
	}

	private IEnumerator ChangeFocusTexture(Texture tex, float t)
	{
		yield return new WaitForSeconds(t);
		focusInfoObj.GetComponent<UITexture>().mainTexture = tex;
	}

	public void OnCommand(string cmd)
	{
		if (!isEnableKey)
			return;
		switch (cmd)
		{
		case "btnB":
			SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_CANCEL);
			if (m_wndSelect == WND_LIST.WND_RULE)
			{
				ChangeWnd(WND_LIST.WND_SELOPP);
			}
			else if (SelOppTab.Instance.g_nSelOppTabButtonSelect == 1)
			{
				// Opened from a game to change its settings: back to that game as it was.
				SelOppTab.Instance.g_nSelOppTabButtonSelect = -1;
				MyDestroy(0, (int)ShogiWndMgr.APP_WND_ID.APP_WND_GAME);
			}
			else if (m_wndSelect == WND_LIST.WND_SELOPP)
			{
				ChangeWnd(WND_LIST.WND_GAMEMENU);
			}
			else
			{
				MyDestroy(1, (int)ShogiWndMgr.APP_WND_ID.APP_WND_MAINMENU);
			}
			break;
		case "btnSelect":
			// RuleSetTab's A sends btnSelect: on the rule tab it starts the game.
			if (m_wndSelect == WND_LIST.WND_RULE)
			{
				StartGame();
				break;
			}
			SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_SET);
			MenuRoot().transform.GetChild(MenuSelect()).GetComponent<AnimationSolver>().On_Click();
			if (m_wndSelect == WND_LIST.WND_SELOPP)
			{
				ChangeWnd(WND_LIST.WND_RULE);
			}
			else if (GameMenuTab.ME.g_nMainMenuSelect == 0)
			{
				// A new game: the rule tabs read the saved rule sets, not the rules last in play.
				Global.g_userInfo.SetGameMode(Global.GAME_MODE.GAME_MODE_NEW);
				ChangeWnd(WND_LIST.WND_SELOPP);
			}
			else
			{
				// Window 22 loads to replay (1) or to play on (2); its B comes back here.
				OpenPanelManager.Instance.codeNumber = GameMenuTab.ME.g_nMainMenuSelect;
				MyDestroy(0, (int)ShogiWndMgr.APP_WND_ID.APP_WND_LOAD);
			}
			break;
		case "btnStart":
			if (m_wndSelect == WND_LIST.WND_RULE)
				StartGame();
			break;
		}
	}

	/// <summary>
	/// The chosen rules are saved in their rule set and become the rules in play. A game that opened
	/// this window to change its settings (g_nSelOppTabButtonSelect 1) is restarted by the board
	/// window, and keeps whether it is a new or a continued one.
	/// </summary>
	private void StartGame()
	{
		SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_SET);
		Global.GAME_MODE newOrCont = (SelOppTab.Instance.g_nSelOppTabButtonSelect == 1 && Global.IsContinueGame())
			? Global.GAME_MODE.GAME_MODE_CONT : Global.GAME_MODE.GAME_MODE_NEW;
		switch (SelOppTab.Instance.g_nSelOppSelect)
		{
		case 0:
			RuleSetTabPVC.Instance.SetparamsToRuleSetInfo();
			Global.g_playRule = RuleSetTabPVC.rule_cpu;
			Global.g_userInfo.SetGameMode(Global.GAME_MODE.GAME_MODE_CPU | newOrCont);
			break;
		case 1:
			RuleSetTabPVP.Instance.SetparamsToRuleSetInfo();
			Global.g_playRule = RuleSetTabPVP.rule_2p;
			Global.g_userInfo.SetGameMode(Global.GAME_MODE.GAME_MODE_2P | newOrCont);
			break;
		default:
			transform.Find("RuleSetTab").GetComponent<RuleSetTab>().SetparamsToRuleSetInfo();
			Global.g_playRule = RuleSetTab.rule_kifuInput;
			Global.g_userInfo.SetGameMode(Global.GAME_MODE.MODE_KIFU_INPUT);
			break;
		}
		ShogiSaveData.g_shogiSaveData.SaveSysData();
		OptionTab.ME.UpdateUIToSettingValue(true);
		PlayerInfoRootControl.ME.UpdateValueToSetting();
		MyDestroy(0, (int)ShogiWndMgr.APP_WND_ID.APP_WND_GAME);
	}

	/// <summary>
	/// The open rule tab's keys follow the window's.
	/// </summary>
	public void EnableKey(bool enable)
	{
		isEnableKey = enable;
		if (m_wndSelect != WND_LIST.WND_RULE)
			return;
		switch (SelOppTab.Instance.g_nSelOppSelect)
		{
		case 0:
			RuleSetTabPVC.Instance.EnableKey(enable);
			break;
		case 1:
			RuleSetTabPVP.Instance.EnableKey(enable);
			break;
		default:
			transform.Find("RuleSetTab").GetComponent<RuleSetTab>().EnableKey(enable);
			break;
		}
	}

	public bool IsEnableKey()
	{
		return isEnableKey;
	}

	void Update()
	{
		if (MessageControl.ME.gameObject.GetComponent<UIPanel>().alpha == 1f)
			return;
		if (!isEnableKey)
			return;
		CheckKeyEvent();
	}

	public override void OnKeyPress(KEYS key, int nController)
	{
		switch (key)
		{
		case KEYS.B:
		case KEYS.ALT_B:
			m_btnB.GetComponent<AnimationSolver>().ClickCmdButton();
			OnCommand("btnB");
			return;
		}
		// The rule tabs read the other keys themselves.
		if (m_wndSelect == WND_LIST.WND_RULE)
			return;
		switch (key)
		{
		case KEYS.UP:
		case KEYS.ALT_UP:
			MoveCursor(-1);
			break;
		case KEYS.DOWN:
		case KEYS.ALT_DOWN:
			MoveCursor(1);
			break;
		case KEYS.A:
		case KEYS.ALT_A:
			m_btnSelect.GetComponent<AnimationSolver>().ClickCmdButton();
			OnCommand("btnSelect");
			break;
		}
	}

	public override void OnKeyHold(KEYS key, int nController)
	{
	}
}
