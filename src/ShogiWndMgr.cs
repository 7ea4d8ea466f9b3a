/*
 * Central window switcher for the shogi UI, kept as a static singleton set in Awake. SwitchWindow
 * hands a task id and a target window id to the Loading component. ShowNextWindow activates the
 * matching panel GameObject, runs its init and show calls, and records it as the current window.
 * EnableKey reads that recorded id to send key enabling to whichever panel is showing. Quitting is
 * gated by a yes/no message box; its answer arrives through OnClick_MessageControl and either
 * allows the quit or restores input.
 */
using System.Runtime.InteropServices.ComTypes;
using Game;
using UnityEngine;

public class ShogiWndMgr : MonoBehaviour, MessageControlEvent
{
	/// <summary>
	/// Starts false, so the first quit request is cancelled. Only the Yes button of message 1001
	/// sets it true, which lets the next OnApplicationQuit go through.
	/// </summary>
	private bool allowQuitting;

	/// <summary>
	/// Window ids are numbered from 0 in declaration order, so APP_WND_GAME is 19, APP_WND_SAVE is
	/// 21 and APP_WND_LOAD is 22. ShowNextWindow, CanMoveNextWindow and SwitchWindow take them as
	/// plain ints.
	/// </summary>
	public enum APP_WND_ID
	{
		APP_WND_LOADER,
		APP_WND_LOGO,
		APP_WND_TITLE,
		APP_WND_MAINMENU,
		APP_WND_GAMEMENU,
		APP_WND_GAMEMENU3,
		APP_WND_DOJO,
		APP_WND_RAITING,
		APP_WND_CLASSROOM,
		APP_WND_SETTINGS,
		APP_WND_QUIZ,
		APP_WND_KAKOISENPO,
		APP_WND_TMAIN,
		APP_WND_TESUJI_MENU,
		APP_WND_PAIR,
		APP_WND_CREDIT,
		APP_WND_HELP,
		APP_WND_CLKSET,
		APP_WND_CLKMAIN,
		APP_WND_GAME,
		APP_WND_TEST,
		APP_WND_SAVE,
		APP_WND_LOAD,
		/// <summary>
		/// An alias, not a new id: it shares the value 3 with APP_WND_MAINMENU, so it hits the
		/// main-menu case in every switch.
		/// </summary>
		APP_WND_OPENING = APP_WND_MAINMENU
	}

	/// <summary>
	/// These values repeat APP_WND_ID numbers: 19 is APP_WND_GAME and 14 is APP_WND_PAIR.
	/// </summary>
	public enum ShogiWindow
	{
		GAME_WND = 19,
		PAIRSETTING_WND = 14
	}

	public static ShogiWndMgr Instance;

	private float ratio = 1f;

	/// <summary>
	/// The current window for EnableKey. It starts at the title screen and is overwritten by
	/// ShowNextWindow and SetCurrentWndId.
	/// </summary>
	private APP_WND_ID eCurrentWndId = APP_WND_ID.APP_WND_TITLE;

	public GameObject loadingObj;

	public GameObject startObj;

	public GameObject mainMenuObj;

	public GameObject gameMenuObj;

	public GameObject ratingObj;

	public GameObject dojoObj;

	public GameObject pairObj;

	public GameObject schoolObj;

	public GameObject kakoisenpoObj;

	public GameObject tumeObj;

	public GameObject tesujiObj;

	public GameObject timeObj;

	public GameObject settingObj;

	public GameObject creditObj;

	public GameObject gameBoard;

	public GameObject quizObj;

	public GameObject helpObj;

	/// <summary>
	/// Setting Instance in Awake makes it available to other scripts' Start methods.
	/// </summary>
	private void Awake()
	{
		Instance = this;
		Application.targetFrameRate = 60;
	}

	private void Start()
	{
		ratio = 540f / 960f;
	}

	/// <summary>
	/// Changes only where EnableKey sends its calls; it activates nothing.
	/// </summary>
	public void SetCurrentWndId(APP_WND_ID eWndId)
	{
		eCurrentWndId = eWndId;
	}

	/// <summary>
	/// Only shows the loading object and passes it the task id and target window; no panel is
	/// activated here.
	/// </summary>
	public void SwitchWindow(int nTaskId, int nWndId)
	{
		loadingObj.SetActive(true);
		loadingObj.GetComponent<Loading>().SetTask(nTaskId);
		loadingObj.GetComponent<Loading>().SetNextWindow(nWndId);
		loadingObj.GetComponent<Loading>().ShowLoadingWindow();
	}

	/// <summary>
	/// The id is stored before the switch, so an id with no case, or an out-of-range int, still
	/// becomes the current window for EnableKey while nothing is shown. Most panels go through
	/// activate, then OnInitWindow, then OnShowWindow, and some cases first call
	/// DestroyBeforeAnimation.
	/// </summary>
	public void ShowNextWindow(int nWndId)
	{
		eCurrentWndId = (APP_WND_ID)nWndId;
		switch (nWndId)
		{
		case (int)APP_WND_ID.APP_WND_TITLE:
			startObj.SetActive(true);
			startObj.GetComponent<StartPanelController>().OnShowWindow();
			break;
		case (int)APP_WND_ID.APP_WND_MAINMENU:
			mainMenuObj.SetActive(true);
			mainMenuObj.GetComponent<MainMenuPanelController>().OnShowWindow();
			break;
		case (int)APP_WND_ID.APP_WND_GAMEMENU:
			gameMenuObj.SetActive(true);
			gameMenuObj.GetComponent<GameSettingWnd>().OnShowWindow();
			break;
		case (int)APP_WND_ID.APP_WND_PAIR:
			// Called before the GameObject is activated, through the static Instance rather than
			// pairObj.
			PairSettingWnd.Instance.DestroyBeforeAnimation();
			pairObj.SetActive(true);
			pairObj.GetComponent<PairSettingWnd>().OnInitWindow();
			pairObj.GetComponent<PairSettingWnd>().OnShowWindow();
			break;
		case (int)APP_WND_ID.APP_WND_DOJO:
			DojoSettingWnd.Instance.DestroyBeforeAnimation();
			dojoObj.SetActive(true);
			dojoObj.GetComponent<DojoSettingWnd>().OnInitWindow();
			dojoObj.GetComponent<DojoSettingWnd>().OnShowWindow();
			break;
		case (int)APP_WND_ID.APP_WND_RAITING:
			ratingObj.SetActive(true);
			ratingObj.GetComponent<RatingWnd>().OnInitWindow();
			ratingObj.GetComponent<RatingWnd>().OnShowWindow();
			break;
		case (int)APP_WND_ID.APP_WND_CLASSROOM:
			SchoolMenuWnd.Instance.DestroyBeforeAnimation();
			schoolObj.SetActive(true);
			schoolObj.GetComponent<SchoolMenuWnd>().OnInitWindow();
			schoolObj.GetComponent<SchoolMenuWnd>().OnShowWindow();
			break;
		case (int)APP_WND_ID.APP_WND_CREDIT:
			CreditWnd.Instance.DestroyBeforeAnimation();
			creditObj.SetActive(true);
			creditObj.GetComponent<CreditWnd>().OnShowWindow();
			break;
		case (int)APP_WND_ID.APP_WND_HELP:
			HelpWnd.Instance.DestroyBeforeAnimation();
			helpObj.SetActive(true);
			helpObj.GetComponent<HelpWnd>().OnShowWindow();
			break;
		case (int)APP_WND_ID.APP_WND_QUIZ:
			quizObj.SetActive(true);
			quizObj.GetComponent<QuizWnd>().OnShowWindow();
			break;
		case (int)APP_WND_ID.APP_WND_KAKOISENPO:
			KakoiSenpoMenuWnd.Instance.DestroyBeforeAnimation();
			kakoisenpoObj.SetActive(true);
			kakoisenpoObj.GetComponent<KakoiSenpoMenuWnd>().OnInitWindow();
			kakoisenpoObj.GetComponent<KakoiSenpoMenuWnd>().OnShowWindow();
			break;
		case (int)APP_WND_ID.APP_WND_TMAIN:
			tumeObj.SetActive(true);
			tumeObj.GetComponent<TumeWnd>().OnInitWindow();
			tumeObj.GetComponent<TumeWnd>().OnShowWindow();
			break;
		case (int)APP_WND_ID.APP_WND_TESUJI_MENU:
			tesujiObj.SetActive(true);
			tesujiObj.GetComponent<TesujiWnd>().OnInitWindow();
			tesujiObj.GetComponent<TesujiWnd>().OnShowWindow();
			break;
		case (int)APP_WND_ID.APP_WND_SAVE:
			// The save and load panels are reached through their singletons, not through a
			// serialized field.
			SavePanelManager.Instance.gameObject.SetActive(true);
			SavePanelManager.Instance.OnInitWindow();
			SavePanelManager.Instance.OnShowWindow();
			break;
		case (int)APP_WND_ID.APP_WND_LOAD:
			OpenPanelManager.Instance.gameObject.SetActive(true);
			OpenPanelManager.Instance.OnInitWindow();
			OpenPanelManager.Instance.OnShowWindow();
			break;
		case (int)APP_WND_ID.APP_WND_GAME:
		{
			// Game board setup is chosen first by Loading.Instance.m_nTaskId and only then by the
			// opponent-tab selection. A task id of 7, 6, 8, 4 or 9 therefore wins even if a tab is
			// selected.
			GameRes.g_GameRes.RemoveArrow();
			// Each task branch turns on its own set of board roots, initialises and shows its root
			// controller, and forces the panel alpha to 1.
			if (Loading.Instance.m_nTaskId == 7)
			{
				GameRes.g_GameRes.boardBG.SetActive(true);
				GameRes.g_GameRes.modeTitleBG.SetActive(true);
				GameRes.g_GameRes.board_Root.SetActive(true);
				GameRes.g_GameRes.cr_Root.SetActive(true);
				CR_Root.Instance.OnInitWindow();
				CR_Root.Instance.OnShowWindow(false);
				GameRes.g_GameRes.GetComponent<UIPanel>().alpha = 1f;
			}
			else if (Loading.Instance.m_nTaskId == 6)
			{
				GameRes.g_GameRes.boardBG.SetActive(true);
				GameRes.g_GameRes.modeTitleBG.SetActive(true);
				GameRes.g_GameRes.board_Root.SetActive(true);
				GameRes.g_GameRes.gameMes_Root.SetActive(true);
				GameRes.g_GameRes.cpuStatus_Root.SetActive(true);
				GameRes.g_GameRes.ts_Root.SetActive(true);
				TS_Root.Instance.OnInitWindow();
				TS_Root.Instance.OnShowWindow(false);
				GameRes.g_GameRes.controlButton_Root.SetActive(true);
				GameRes.g_GameRes.GetComponent<UIPanel>().alpha = 1f;
			}
			else if (Loading.Instance.m_nTaskId == 8)
			{
				GameRes.g_GameRes.boardBG.SetActive(true);
				GameRes.g_GameRes.modeTitleBG.SetActive(true);
				GameRes.g_GameRes.board_Root.SetActive(true);
				GameRes.g_GameRes.gameMes_Root.SetActive(true);
				GameRes.g_GameRes.cpuStatus_Root.SetActive(true);
				GameRes.g_GameRes.tr_Root.SetActive(true);
				TR_Root.Instance.OnInitWindow();
				TR_Root.Instance.OnShowWindow(false);
				GameRes.g_GameRes.controlButton_Root.SetActive(true);
				GameRes.g_GameRes.GetComponent<UIPanel>().alpha = 1f;
			}
			else if (Loading.Instance.m_nTaskId == 4)
			{
				// Task 4 skips root activation and does a full engine init and show, with
				// m_bFirstInited reset to 0 between the two calls.
				GameEngine.OnInitWindow();
				GameEngine.m_bFirstInited = 0;
				GameEngine.OnShowWindow(true);
			}
			else if (Loading.Instance.m_nTaskId == 9)
			{
				GameRes.g_GameRes.boardBG.SetActive(true);
				GameRes.g_GameRes.modeTitleBG.SetActive(true);
				GameRes.g_GameRes.board_Root.SetActive(true);
				GameRes.g_GameRes.event_Root.SetActive(true);
				Event_Root.Instance.OnInitWindow(true, true);
				Event_Root.Instance.OnShowWindow(false);
				GameRes.g_GameRes.GetComponent<UIPanel>().alpha = 1f;
			}
			else if (SelOppTab.Instance.g_nSelOppTabButtonSelect == 0)
			{
				GameRes.g_GameRes.event_Root.SetActive(false);
				GameEngine.OnInitWindow();
				GameEngine.m_bFirstInited = 0;
				GameEngine.OnShowWindow(true);
			}
			else if (SelOppTab.Instance.g_nSelOppTabButtonSelect == 1)
			{
				GameRes.g_GameRes.boardBG.SetActive(true);
				GameRes.g_GameRes.modeTitleBG.SetActive(true);
				GameRes.g_GameRes.board_Root.SetActive(true);
				GameRes.g_GameRes.playerInfo_Root.SetActive(true);
				GameRes.g_GameRes.cpuStatus_Root.SetActive(true);
				GameRes.g_GameRes.controlButton_Root.SetActive(true);
				GameRes.g_GameRes.gameMes_Root.SetActive(true);
				GameRes.g_GameRes.GetComponent<UIPanel>().alpha = 1f;
				GameEngine.DifferentSettingToGameRestart();
				SelOppTab.Instance.g_nSelOppTabButtonSelect = 0;
			}
			else if (SelOppTab.Instance.g_nSelOppTabButtonSelect == -1)
			{
				GameRes.g_GameRes.boardBG.SetActive(true);
				GameRes.g_GameRes.modeTitleBG.SetActive(true);
				GameRes.g_GameRes.board_Root.SetActive(true);
				GameRes.g_GameRes.playerInfo_Root.SetActive(true);
				GameEngine.UpdatePlayerInfo_Name(null);
				GameRes.g_GameRes.cpuStatus_Root.SetActive(true);
				GameRes.g_GameRes.controlButton_Root.SetActive(true);
				GameRes.g_GameRes.gameMes_Root.SetActive(true);
				GameRes.g_GameRes.GetComponent<UIPanel>().alpha = 1f;
				GameRes.g_GameRes.EnableKey(true);
				GameEngine.PlayBGM_ByState(true);
			}
			break;
		}
		// These ids show nothing; only eCurrentWndId changes.
		case (int)APP_WND_ID.APP_WND_LOADER:
		case (int)APP_WND_ID.APP_WND_LOGO:
		case (int)APP_WND_ID.APP_WND_GAMEMENU3:
		case (int)APP_WND_ID.APP_WND_SETTINGS:
		case (int)APP_WND_ID.APP_WND_CLKSET:
		case (int)APP_WND_ID.APP_WND_CLKMAIN:
		case (int)APP_WND_ID.APP_WND_TEST:
			break;
		}
	}

	/// <summary>
	/// Returns false when the target panel is already active, so a caller can avoid reopening it.
	/// Ids without a case, such as the title or game window, return true.
	/// </summary>
	public bool CanMoveNextWindow(int nWndId)
	{
		switch (nWndId)
		{
		case (int)APP_WND_ID.APP_WND_MAINMENU:
			return !mainMenuObj.activeSelf;
		case (int)APP_WND_ID.APP_WND_GAMEMENU:
			return !gameMenuObj.activeSelf;
		case (int)APP_WND_ID.APP_WND_PAIR:
			return !pairObj.activeSelf;
		case (int)APP_WND_ID.APP_WND_DOJO:
			return !dojoObj.activeSelf;
		case (int)APP_WND_ID.APP_WND_RAITING:
			return !ratingObj.activeSelf;
		case (int)APP_WND_ID.APP_WND_CLASSROOM:
			return !schoolObj.activeSelf;
		case (int)APP_WND_ID.APP_WND_CREDIT:
			return !creditObj.activeSelf;
		case (int)APP_WND_ID.APP_WND_HELP:
			return !helpObj.activeSelf;
		case (int)APP_WND_ID.APP_WND_QUIZ:
			return !quizObj.activeSelf;
		case (int)APP_WND_ID.APP_WND_KAKOISENPO:
			return !kakoisenpoObj.activeSelf;
		case (int)APP_WND_ID.APP_WND_TMAIN:
			return !tumeObj.activeSelf;
		case (int)APP_WND_ID.APP_WND_TESUJI_MENU:
			return !tesujiObj.activeSelf;
		case (int)APP_WND_ID.APP_WND_LOAD:
			return !OpenPanelManager.Instance.gameObject.activeSelf;
		case (int)APP_WND_ID.APP_WND_SAVE:
			return !SavePanelManager.Instance.gameObject.activeSelf;
		default:
			return true;
		}
	}

	/// <summary>
	/// Turning children 1 and 2 off and back on in the same call makes Unity run their OnDisable
	/// and OnEnable, which refreshes them without changing their final active state.
	/// PlayerInfoRootControl.ME needs at least three children.
	/// </summary>
	private void UpdatePlayerInfoUI()
	{
		PlayerInfoRootControl.ME.gameObject.transform.GetChild(1).gameObject.SetActive(false);
		PlayerInfoRootControl.ME.gameObject.transform.GetChild(2).gameObject.SetActive(false);
		PlayerInfoRootControl.ME.gameObject.transform.GetChild(1).gameObject.SetActive(true);
		PlayerInfoRootControl.ME.gameObject.transform.GetChild(2).gameObject.SetActive(true);
	}

	/// <summary>
	/// Calls the panel recorded in eCurrentWndId, so it reaches the right one only after
	/// ShowNextWindow or SetCurrentWndId. The loader, logo, GAMEMENU3, clock and test ids have no
	/// case and are ignored.
	/// </summary>
	private void EnableKey(bool enable)
	{
		switch (eCurrentWndId)
		{
		case APP_WND_ID.APP_WND_TITLE:
			startObj.GetComponent<StartPanelController>().EnableKey(enable);
			break;
		case APP_WND_ID.APP_WND_MAINMENU:
			mainMenuObj.GetComponent<MainMenuPanelController>().EnableKey(enable);
			break;
		case APP_WND_ID.APP_WND_GAMEMENU:
			gameMenuObj.GetComponent<GameSettingWnd>().EnableKey(enable);
			break;
		case APP_WND_ID.APP_WND_TMAIN:
			tumeObj.GetComponent<TumeWnd>().EnableKey(enable);
			break;
		case APP_WND_ID.APP_WND_TESUJI_MENU:
			tesujiObj.GetComponent<TesujiWnd>().EnableKey(enable);
			break;
		case APP_WND_ID.APP_WND_DOJO:
			dojoObj.GetComponent<DojoSettingWnd>().EnableKey(enable);
			break;
		case APP_WND_ID.APP_WND_PAIR:
			pairObj.GetComponent<PairSettingWnd>().EnableKey(enable);
			break;
		case APP_WND_ID.APP_WND_RAITING:
			ratingObj.GetComponent<RatingWnd>().EnableKey(enable);
			break;
		case APP_WND_ID.APP_WND_CLASSROOM:
			schoolObj.GetComponent<SchoolMenuWnd>().EnableKey(enable);
			break;
		case APP_WND_ID.APP_WND_KAKOISENPO:
			kakoisenpoObj.GetComponent<KakoiSenpoMenuWnd>().EnableKey(enable);
			break;
		case APP_WND_ID.APP_WND_SETTINGS:
			settingObj.GetComponent<SettingWnd>().EnableKey(enable);
			break;
		case APP_WND_ID.APP_WND_QUIZ:
			quizObj.GetComponent<QuizWnd>().EnableKey(enable);
			break;
		case APP_WND_ID.APP_WND_GAME:
			gameBoard.GetComponent<GameRes>().EnableKey(enable);
			break;
		case APP_WND_ID.APP_WND_SAVE:
			SavePanelManager.Instance.EnableKey(enable);
			break;
		case APP_WND_ID.APP_WND_LOAD:
			OpenPanelManager.Instance.EnableKey(enable);
			break;
		case APP_WND_ID.APP_WND_HELP:
			helpObj.GetComponent<HelpWnd>().EnableKey(enable);
			break;
		case APP_WND_ID.APP_WND_CREDIT:
			creditObj.GetComponent<CreditWnd>().EnableKey(enable);
			break;
		}
	}

	/// <summary>
	/// Every quit request disables input and shows the confirm box. On the first request
	/// allowQuitting is false, so the quit is cancelled. After Yes, Application.Quit comes back
	/// here with the flag set, skips the cancel and clears the GameRes references.
	/// </summary>
	private void OnApplicationQuit()
	{
		EnableKey(false);
		// OnClick_MessageControl matches the answer to this box by the id 1001.
		MessageControl.OnShowWindow(GameEngine.IDS_MSG_APPLICATION_QUIT, (int)MessageControl.PRESET_INDEX.YESNO, 1001, this, -1, false);
		if (!this.allowQuitting)
		{
			Application.CancelQuit();
		}
		else
		{
			GameRes.g_GameRes.imgpKoma = null;
			GameRes.g_GameRes.imgpKomaNum = null;
			GameRes.g_GameRes.komaObj = null;
			GameRes.g_GameRes.playerInfoRoots = null;
		}
	}

	/// <summary>
	/// Only message 1001 is handled. Button 0 sets the flag before calling Quit, because Quit runs
	/// OnApplicationQuit again and that method reads the flag. Button 1 restores the input that
	/// OnApplicationQuit disabled; any other index leaves input disabled.
	/// </summary>
	public void OnClick_MessageControl(int messageID, int btnIndex)
	{
		if (messageID == 1001)
		{
			switch (btnIndex)
			{
			case 0:
				this.allowQuitting = true;
				Application.Quit();
				break;
			case 1:
				EnableKey(true);
				break;
			}
		}
	}
}
