/*
 * Drives the shogi board screen: it caches scene objects and textures, relays engine messages to
 * the game logic, filters player keys and raises confirmation windows. Awake runs first, sets the
 * static g_GameRes, finds named child objects and loads the piece textures, so later callers can
 * use these references directly. On each fixed step, FixedUpdate reads the message the engine left
 * in GameEngine.m_eEngineUserMsg, clears it, and calls GameEngine, TR_Root or TS_Root using wParam
 * and lParam. Key events pass through Update and a chain of overlay checks before reaching
 * GameEngine.OnKeyPress1. Each window opened through MessageControl carries a numeric id, and
 * OnClick_MessageControl uses that id to decide what to do next.
 */
using UnityEngine;
using System.Collections;
using Game;

public class GameRes : KeyEventHandler, MessageControlEvent
{
	/// <summary>
	/// Static handle to this component, set in Awake; FixedUpdate and OnClick_MessageControl also
	/// reach members through it, so it is null until Awake has run.
	/// </summary>
	public static  GameRes g_GameRes;

	/// <summary>
	/// Selects which menu root EnableMenuKey writes to; Update also checks it and skips key polling
	/// entirely while the event window is current.
	/// </summary>
	public enum GAME_WND_ID
	{
		GAME_WND_NONE,
		GAME_WND_MENU,
		GAME_WND_DMENU,
		GAME_WND_PMENU,
		GAME_WND_PMENUWIN,
		GAME_WND_EVENT,
		GAME_WND_TR,
		GAME_WND_TS,
	}

	public GameObject loadingObj;
	public GameObject boardBGMusic;
	public GameObject boardBG;
	public GameObject playerInfo_Root;
	public GameObject gameStatus;
	public GameObject cpuStatus_Root;
	public GameObject gameMes_Root;
	public GameObject board_Root;
	public GameObject boardObj;
	public GameObject analysis_Root;
	public GameObject ninteijo_Root;
	public GameObject controlButton_Root;
	public GameObject menu_Root;
	public GameObject dMenu_Root;
	public GameObject pMenu_Root;
	public GameObject pMenuWin_Root;
	public GameObject cr_Root;
	public GameObject tr_Root;
	public GameObject ts_Root;
	public GameObject dojo_Root;
	public GameObject pair_Root;
	public GameObject event_Root;
	public GameObject arrow_root;

	public GameObject arrowPrefab;
	public GameObject modeTitle;
	
	public GameObject[] playerInfoRoots;
	public GameObject[] kifuRoot;
	public GameObject gameMesRoot;
	public GameObject gameRoot;
	public GameObject[] boardNum;

	public GameObject menuRoot;
	public GameObject[] menuButtons;
	
	public GameObject analysisRoot;
	
	public GameObject controlButtonRoot;
	public GameObject[] controlButtons;
	
	public GameObject dojoT_chrText;
	public GameObject dojoT_chrAvatar;
	public GameObject pairT_chrText;
	public GameObject pairT_chrAvatar;	

	public GameObject modeTitleBG;
	public GameObject pGameMesStart;
	public GameObject pGameMesWin;
	public GameObject pGameMesLose;
	public GameObject pGameMesDrow;
	public GameObject pFuriKomaRoot;
	public GameObject pGameMesOute;
	public GameObject pGameMesOuteP;
	public GameObject pKakoiSenpoAnim;

	public GameObject[,] komaObj;
	public GameObject[,] board_pos;
	public GameObject[] upDai_pos;
	public GameObject[] downDai_pos;
	public GameObject cpuThinkStatus;
	public GameObject[] upDaiNum;
	public GameObject[] downDaiNum;
	public GameObject cursor1;
	public GameObject cursor2;
	public GameObject goodMoveEffect;
	
	/// <summary>
	/// Piece textures indexed [set 0..6, side 0..1, piece code 0..16] and filled by LoadImg_Koma;
	/// codes 0 and 13 stay null for both sides of every set.
	/// </summary>
	public Texture[,,] imgpKoma;
	
	/// <summary>
	/// Captured-piece count textures indexed [side, count]; counts 0 and 1 stay null, so a count
	/// can be used as the index directly.
	/// </summary>
	public Texture[,] imgpKomaNum;
	/// <summary>
	/// Holds -1 until the promotion window is answered, then the clicked button index from
	/// OnClick_MessageControl case 1001.
	/// </summary>
	public int messageAnswer = -1;
	public Vector3[] jongjokStartPos = new Vector3[3];
	public Vector3[] jongjokEndPos = new Vector3[3];
	public Texture[] imgpMoveMark;
	public Texture[] imgpKikiMark;
	public Texture imgTrans;
	public Coroutine cTimeProc = null;
	public Coroutine cReplay = null;
	public int nCountSec = 0;
	public int nCountSecTickCount = 0;
	public int jongjokCount = 0;
	public Color32[] jongjokColors = new Color32[3];

	private GameObject[] kifuIcon = new GameObject[2];
	private GameObject[] kifuText_1 = new GameObject[2];
	private GameObject[] kifuText_2 = new GameObject[2];
	private GameObject[] startKifuText = new GameObject[2];
	private GameObject[] fadeInPlayInfo = new GameObject[2];

	public GameEngine.MOVE movePlayForHumanMove = new GameEngine.MOVE();
		
	/// <summary>
	/// Indexed by curGameMode in SetModeTitle, so only modes 0 to 7 have a title texture.
	/// </summary>
	private string[] modeTitleTexture = {
	"I1_modeTitleTex_01",
	"I1_modeTitleTex_02",
	"I1_modeTitleTex_03",
	"I1_modeTitleTex_04",
	"I1_modeTitleTex_05",
	"I1_modeTitleTex_06",
	"I1_modeTitleTex_07",
	"I1_modeTitleTex_08"
	};

	private string[] playerIconTexture = {
	"I1_playerInfoIcon_1_1",
	"I1_playerInfoIcon_1_2",
	"I1_playerInfoIcon_2_1",
	"I1_playerInfoIcon_2_2"
	};
	
	private string[] playerName = {
	"プレイヤー１",
	"プレイヤー２"
	};
	
	/// <summary>
	/// Index 0 is used for moves whose text contains GameEngine.senteChar and index 1 for the
	/// others; see GetKifuIconFromArray and UpdateAnalysisKifuInfo.
	/// </summary>
	private string[] kifuWindKomaIcon = {
	"I1_kifuWindKomaIcon1",
	"I1_kifuWindKomaIcon2"
	};

	public Camera uiCamera;
	public GameObject GameMenuObj;
	public GameObject ruleSetTabPVC;
	public GameObject ruleSetTabPVP;
	public GameObject selOppTabObj;
	public GameObject settingObj;
	private GameObject CPUprogressImg_1;
	public GameObject uiRootObj;
	public GameObject messageObj;
	public GameObject[] cancelKomaObj;
	public GameObject[] autoGameMode_log;

	/// <summary>
	/// Message parameters that FixedUpdate reads when it handles GameEngine.m_eEngineUserMsg, so
	/// they must be set before that message is posted.
	/// </summary>
	public int wParam;
	public int lParam;
	public int nRetCodeForComMove;
	public GameEngine.MM_TURN_1P2P curTurnForComMove;
	public float delaySec;
	
	/// <summary>
	/// Master switch for key polling in Update; EnableKey copies it into ControlButton_Root so both
	/// stay in step.
	/// </summary>
	bool isEnableKey = false;
	/// <summary>
	/// Repeat counter for held direction keys. OnKeyPress sets it to 1, and OnKeyHold fires when it
	/// reaches a multiple of 15 and then restarts from 0, so a held key repeats once every 15 hold
	/// calls.
	/// </summary>
	int	m_nFrameNumber	= 0;

	public GAME_WND_ID eGameWndId;

	private GameObject progress;

	public void SetGameWndId(GAME_WND_ID eWndId){
		eGameWndId = eWndId;
	}
	
	/// <summary>
	/// The order matters: cpuThinkStatus must be fetched before CPUprogressImg_1 is searched under
	/// it, and InitAnalysisRoot must fill containerObjs before any analysis update. Every
	/// transform.Find here is dereferenced at once, so a renamed child makes Awake throw a
	/// NullReferenceException.
	/// </summary>
	public void Awake()
	{
		g_GameRes = this;
		
		cpuThinkStatus   = cpuStatus_Root.transform.GetChild(0).gameObject;
		
		ruleSetTabPVC   = GameMenuObj.transform.Find("RuleSetTabPVC").gameObject;
		ruleSetTabPVP   = GameMenuObj.transform.Find("RuleSetTabPVP").gameObject;
		selOppTabObj   = GameMenuObj.transform.Find("SelOppTab").gameObject;

		/* 평수 표시부 */
		kifuIcon[0] = kifuRoot[0].transform.Find("kifuIcon").gameObject;
		kifuIcon[1] = kifuRoot[1].transform.Find("kifuIcon").gameObject;
		kifuText_1[0] = kifuRoot[0].transform.Find("kifuText_1").gameObject;
		kifuText_1[1] = kifuRoot[1].transform.Find("kifuText_1").gameObject;
		kifuText_2[0] = kifuRoot[0].transform.Find("kifuText_2").gameObject;
		kifuText_2[1] = kifuRoot[1].transform.Find("kifuText_2").gameObject;
		startKifuText[0] = kifuRoot[0].transform.Find("startKifuText").gameObject;
		startKifuText[1] = kifuRoot[1].transform.Find("startKifuText").gameObject;
		/* 포커스 연출 */
		fadeInPlayInfo[0] = playerInfoRoots[0].transform.Find("FadeIn").gameObject;
		fadeInPlayInfo[1] = playerInfoRoots[1].transform.Find("FadeIn").gameObject;
		
		CPUprogressImg_1	= cpuThinkStatus.transform.Find("CPUprogressImg_1").gameObject;
		
		arrow_root	= board_Root.transform.Find("Arrows").gameObject;
		
		GameObject Ver_red, Ver_blue;
		
		// Adds a WMG_Node to every board child except the last one and points its scale and colour
		// targets at the child itself. AddComponent runs unconditionally, so running this again
		// would stack a second node, and GetComponent would still return the first.
		for (int i = 0; i < boardObj.transform.childCount-1; i++) // ignore background node
		{
			boardObj.transform.GetChild(i).gameObject.AddComponent<WMG_Node>();
			boardObj.transform.GetChild(i).gameObject.GetComponent<WMG_Node>().objectToScale	= boardObj.transform.GetChild(i).gameObject;
			boardObj.transform.GetChild(i).gameObject.GetComponent<WMG_Node>().objectToColor	= boardObj.transform.GetChild(i).gameObject;
		}
		
		// The first two children of board_Root are the two variants. Only their children 2 through
		// 8, seven per variant, get nodes.
		Ver_red		= board_Root.transform.GetChild(0).gameObject;
		Ver_blue	= board_Root.transform.GetChild(1).gameObject;
		
		for (int i = 2; i < 9; i++)
		{
			Ver_red.transform.GetChild(i).gameObject.AddComponent<WMG_Node>(); 
			Ver_red.transform.GetChild(i).gameObject.GetComponent<WMG_Node>().objectToScale	= Ver_red.transform.GetChild(i).gameObject;
			Ver_red.transform.GetChild(i).gameObject.GetComponent<WMG_Node>().objectToColor	= Ver_red.transform.GetChild(i).gameObject;
			
			Ver_blue.transform.GetChild(i).gameObject.AddComponent<WMG_Node>();
			Ver_blue.transform.GetChild(i).gameObject.GetComponent<WMG_Node>().objectToScale	= Ver_blue.transform.GetChild(i).gameObject;
			Ver_blue.transform.GetChild(i).gameObject.GetComponent<WMG_Node>().objectToColor	= Ver_blue.transform.GetChild(i).gameObject;
		}
		
		LoadImg_Koma();
		imgpKomaNum		= new Texture[2,19];
		LoadImg_KomaNum();
		
		InitAnalysisRoot();

		cTimeProc = null;// reset coroutine
		cReplay = null;
	}
	
	/// <summary>
	/// autoGameMode_log needs at least six entries or this throws. Keys are enabled only here, so
	/// Update ignores input until Start has run.
	/// </summary>
	void Start()
	{
		for (int i = 0; i < 6; i++)
		{
			autoGameMode_log[i].SetActive(false);
		}
		isEnableKey	= true;
	}

	/// <summary>
	/// Garbage collection is tied to Time.frameCount. Because FixedUpdate can run zero or several
	/// times in one frame, a frame whose number is a multiple of 30 may collect zero or several
	/// times. While the board is inactive, a pending engine message is left untouched until the
	/// board returns.
	/// </summary>
	void FixedUpdate () 
	{
		if( Time.frameCount % 30 == 0 )
		{
			System.GC.Collect();
		}
		if(!board_Root.activeSelf)
			return;

		int nRetCode;
		// At most one message is handled per call. Each case clears the slot before calling its
		// handler, so a handler can post a new message and it will be handled on the next fixed
		// step.
		switch(GameEngine.m_eEngineUserMsg)
		{
		// Both timeout messages are handled the same way: time counting is switched back on, and
		// the game ends with the stored wParam and lParam and the code -5.
		case GameEngine.EngineUserMessage.WM_HINT_TIMEOUTTED:
			GameEngine.m_eEngineUserMsg = GameEngine.EngineUserMessage.WM_NONE;
			GameEngine.m_bMustCountTime = (int)GameEngine.BOOL.TRUE;
			GameEngine.GameEnd(wParam,lParam,-5);
			break;
		case GameEngine.EngineUserMessage.WM_THINK_TIMEOUTTED:
			GameEngine.m_eEngineUserMsg = GameEngine.EngineUserMessage.WM_NONE;
			GameEngine.m_bMustCountTime = (int)GameEngine.BOOL.TRUE;
			GameEngine.GameEnd(wParam,lParam,-5);
			break;
		case GameEngine.EngineUserMessage.WM_CHANGE_TURN:
			GameEngine.m_eEngineUserMsg = GameEngine.EngineUserMessage.WM_NONE;
			GameEngine.OnChangeTurn();
			break;
		case GameEngine.EngineUserMessage.WM_CHANGE_TUME_TURN:
			GameEngine.m_eEngineUserMsg = GameEngine.EngineUserMessage.WM_NONE;
			TR_Root.Instance.OnChangeTurn();
			break;
		case GameEngine.EngineUserMessage.WM_CHANGE_TESUJI_TURN:
			GameEngine.m_eEngineUserMsg = GameEngine.EngineUserMessage.WM_NONE;
			TS_Root.Instance.OnChangeTurn();
			break;
		// wParam 2 ends the game and still goes on to OnRecvMove. wParam 3 ends through
		// GameEnd_SenititeOte and returns without it. Any other value only processes the received
		// move.
		case GameEngine.EngineUserMessage.WM_RECV_MOVE:
			GameEngine.m_eEngineUserMsg = GameEngine.EngineUserMessage.WM_NONE;
			if(wParam == 2)
			{
				GameEngine.GameEnd(2,(int)GameEngine.BOOL.FALSE,4);
			}
			if(wParam == 3)
			{
				GameEngine.GameEnd_SenititeOte(2);
				return ;
			}
			GameEngine.OnRecvMove(0);
			break;
		// Same wParam 2 and 3 handling as WM_RECV_MOVE, sent to the TR_Root instance instead of
		// the engine.
		case GameEngine.EngineUserMessage.WM_RECV_MOVE_TUMI:
			GameEngine.m_eEngineUserMsg = GameEngine.EngineUserMessage.WM_NONE;
			if(wParam == 2)
			{
				TR_Root.Instance.GameEnd(2,(int)GameEngine.BOOL.FALSE,4);
			}
			if(wParam == 3)
			{
				TR_Root.Instance.GameEnd_SenititeOte(2);
				return ;
			}
			TR_Root.Instance.OnRecvMove(0);
			break;
		case GameEngine.EngineUserMessage.WM_RECV_MOVE_TESUJI:
			GameEngine.m_eEngineUserMsg = GameEngine.EngineUserMessage.WM_NONE;
			TS_Root.Instance.OnRecvMove(0);
			break;
		// Once the hint has arrived, both the control buttons and key input are given back.
		case GameEngine.EngineUserMessage.WM_RECV_HINT:
			Debug.Log("GameRes : WM_RECV_HINT");
			GameEngine.m_eEngineUserMsg = GameEngine.EngineUserMessage.WM_NONE;
			GameEngine.OnRecvHint();
			ControlButton_Root.Instance.ActivateButtons();
			g_GameRes.EnableKey(true);
			break;
		case GameEngine.EngineUserMessage.WM_SHOWJONGJOK:
			GameEngine.m_eEngineUserMsg = GameEngine.EngineUserMessage.WM_NONE;
			GameEngine.OnShowJongjokProc();
			break;
		// Buttons come back only when a human is to move: player type 0 outside pair mode, or the
		// human pair turn in pair mode. Unlike WM_SHOWCANDI_END, keys are not re-enabled here.
		case GameEngine.EngineUserMessage.WM_SHOWJONGJOK_END:
			GameEngine.m_eEngineUserMsg = GameEngine.EngineUserMessage.WM_NONE;
			GameEngine.OnShowCandiEnd(0);
			if(!Global.IsPairMode())
			{
				if(GameEngine.MM_GetTurnPlayer().m_nPlayerType == 0)
				{
					ControlButton_Root.Instance.ActivateButtons();
				}
			}
			else
			{
				if(GameEngine.MM_GetPairTurn() == GameEngine.MM_PAIR_TURN.ID_PAIR_TURN_HUMAN)
				{
					ControlButton_Root.Instance.ActivateButtons();
				}
			}
			break;
		case GameEngine.EngineUserMessage.WM_SHOWCANDI_END:
			GameEngine.m_eEngineUserMsg = GameEngine.EngineUserMessage.WM_NONE;
			GameEngine.OnShowCandiEnd(1);
			ControlButton_Root.Instance.ActivateButtons();
			g_GameRes.EnableKey(true);
			break;
		// wParam is passed to the engine unchanged as the situation code.
		case GameEngine.EngineUserMessage.WM_RECV_SITUATION:
			GameEngine.m_eEngineUserMsg = GameEngine.EngineUserMessage.WM_NONE;
			nRetCode = wParam;
			GameEngine.OnRecvSituation(nRetCode);
			break;
		default:
			break;
		}
	}
	/// <summary>
	/// Passes the mode straight to the inherited SetControllerMode.
	/// </summary>
	public void SetKeyControllerMode(int mode)
	{
		SetControllerMode(mode);
	}

	public bool IsEnableKey()
	{
		return isEnableKey;
	}
		
	/// <summary>
	/// Sets this object's flag and ControlButton_Root's flag together, so that key input and the
	/// control buttons stay consistent.
	/// </summary>
	public void EnableKey(bool enable)
	{
		isEnableKey	= enable;
		ControlButton_Root.Instance.isEnableKey = enable;
	}
	
	/// <summary>
	/// Only the root of the current window gets the flag. For GAME_WND_NONE no case matches, so
	/// nothing changes.
	/// </summary>
	public void EnableMenuKey(bool enable)
	{
		switch(eGameWndId)
		{
		case GAME_WND_ID.GAME_WND_MENU:
			menu_Root.GetComponent<Menu_Root>().isEnableKey = enable;
			break;
		case GAME_WND_ID.GAME_WND_DMENU:
			dMenu_Root.GetComponent<DMenu_Root>().isEnableKey = enable;
			break;
		case GAME_WND_ID.GAME_WND_PMENU:
			pMenu_Root.GetComponent<PMenu_Root>().isEnableKey = enable;
			break;
		case GAME_WND_ID.GAME_WND_PMENUWIN:
			pMenuWin_Root.GetComponent<PMenuWin_Root>().isEnableKey = enable;
			break;
		case GAME_WND_ID.GAME_WND_EVENT:
			event_Root.GetComponent<Event_Root>().isEnableKey = enable;
			break;
		case GAME_WND_ID.GAME_WND_TR:
			tr_Root.GetComponent<TR_Root>().isEnableKey = enable;
			break;
		case GAME_WND_ID.GAME_WND_TS:
			ts_Root.GetComponent<TS_Root>().isEnableKey = enable;
			break;
		}
	}

	/// <summary>
	/// Key checks run only when no event window is current, keys are enabled and MessageControl.ME
	/// reports it is not activated.
	/// </summary>
	void Update()
	{
		if(eGameWndId == GAME_WND_ID.GAME_WND_EVENT)
			return;
		//EventData에는 MessageAction이라는 delegate가 설정되어 있어 MessageController를 통해 실행되기 때문에
		//이를 막기 위해...
		if(!isEnableKey)
			return;		
		if(MessageControl.ME.IsActivated())
			return;
		
		CheckKeyEvent();
	}
	
	/// <summary>
	/// Any open overlay drops the key: game messages, save or open panels, a TR or TS
	/// correct-answer state, loading, menus, analysis, the certificate window or a visible settings
	/// panel. The key is also dropped unless the CPU status panel sits at local x 1200.
	/// </summary>
	public override void OnKeyPress(KEYS key, int nController)
	{
		if(!board_Root.activeSelf)
			return;
		if(gameMes_Root.transform.childCount != 0)
			return;

		if(cpuThinkStatus.transform.localPosition.x != 1200f)
			return;

		if(SavePanelManager.Instance.gameObject.activeSelf)
			return;

		if(OpenPanelManager.Instance.gameObject.activeSelf)
			return;

		if(TR_Root.Instance.gameObject.activeSelf && TR_Root.Instance.m_bCorrectFlag)
			return;

		if(TS_Root.Instance.gameObject.activeSelf && TS_Root.Instance.m_bCorrectFlag)
			return;

		if(loadingObj.activeSelf)
			return;

		if(menu_Root.activeSelf)
			return;

		if(dMenu_Root.activeSelf || pMenu_Root.activeSelf || pMenuWin_Root.activeSelf)
			return;

		if(analysis_Root.activeSelf)
			return;

		if(ninteijo_Root.activeSelf)
			return;

		if(SettingWnd.Instance.gameObject.GetComponent<UIPanel>().alpha != 0.0f)
			return;
		
		int nCurPosAvail = 0; 
		// The status comes from the return value; it replaces the 0 the variable was initialised
		// with.
		nCurPosAvail = GameExtern.ShogiDXLib.DoSS_GetStatus(ref nCurPosAvail);
		
		// In a two-player game with controllers, when the status is 2, only the controller
		// numbered turn+1 is accepted. For example, on turn 0 only controller 1 may act.
		if(Global.Is2PGame() && Global.IsVSController() && nCurPosAvail == 2 && nController != (int)GameEngine.MM_GetTurn_1P2P()+1)
		{
			return;
		}
		
				
		// Direction keys reset the hold counter to 1, so a hold does not repeat at once after the
		// press. Every key, direction or not, is then forwarded to the engine.
		switch (key)
		{
		case KEYS.LEFT:
			m_nFrameNumber			= 1;//VSController일 경우 버튼을 뗐다가 누르는 것을 방지
			break;
		case KEYS.RIGHT:
			m_nFrameNumber			= 1;//VSController일 경우 버튼을 뗐다가 누르는 것을 방지
			break;
		case KEYS.UP:
			m_nFrameNumber			= 1;//VSController일 경우 버튼을 뗐다가 누르는 것을 방지
			break;
		case KEYS.DOWN:
			m_nFrameNumber			= 1;//VSController일 경우 버튼을 뗐다가 누르는 것을 방지
			break;
		case KEYS.ALT_LEFT:
			m_nFrameNumber			= 1;
			break;
		case KEYS.ALT_RIGHT:
			m_nFrameNumber			= 1;
			break;
		case KEYS.ALT_UP:
			m_nFrameNumber			= 1;
			break;
		case KEYS.ALT_DOWN:
			m_nFrameNumber			= 1;
			break;
		}
		Game.GameEngine.OnKeyPress1(key, nController);
	}
	
	/// <summary>
	/// Uses the same overlay guards as OnKeyPress. The two-player check differs: it tests
	/// Global.applet_Mode for Two_Mode instead of the controller status.
	/// </summary>
	public override void OnKeyHold(KEYS key, int nController)
	{
		if(!board_Root.activeSelf)
			return;

		if(gameMes_Root.transform.childCount != 0)
			return;

		if(cpuThinkStatus.transform.localPosition.x != 1200f)
			return;

		if(SavePanelManager.Instance.gameObject.activeSelf)
			return;

		if(OpenPanelManager.Instance.gameObject.activeSelf)
			return;

		if(TR_Root.Instance.gameObject.activeSelf && TR_Root.Instance.m_bCorrectFlag)
			return;

		if(TS_Root.Instance.gameObject.activeSelf && TS_Root.Instance.m_bCorrectFlag)
			return;

		if(loadingObj.activeSelf)
			return;

		if(dMenu_Root.activeSelf || pMenu_Root.activeSelf || pMenuWin_Root.activeSelf)
			return;
		
		if(menu_Root.activeSelf)
			return;

		if(analysis_Root.activeSelf)
			return;

		if(ninteijo_Root.activeSelf)
			return;

		if(SettingWnd.Instance.gameObject.GetComponent<UIPanel>().alpha != 0.0f)
			return;

		if(Global.Is2PGame()  && Global.applet_Mode == Global.Applet_MODE.Two_Mode && nController != (int)GameEngine.MM_GetTurn_1P2P()+1)
		{
			return;
		}

		switch (key)
		{
			case KEYS.LEFT:
			case KEYS.RIGHT:
			case KEYS.UP:
			case KEYS.DOWN:
			case KEYS.ALT_LEFT:
			case KEYS.ALT_RIGHT:
			case KEYS.ALT_UP:
			case KEYS.ALT_DOWN:
				// Trace: after a press the counter is 1, and hold calls raise it through 14
				// without firing. The 15th call sees 15, fires, resets to 0 and increments to 1,
				// so the cycle repeats. Keys other than directions are ignored while held.
				if(m_nFrameNumber%15 == 0)
				{
					m_nFrameNumber	= 0;
					Game.GameEngine.OnKeyPress1(key, nController);
				}
				m_nFrameNumber++;
				break;
		}
	}
	
	/// <summary>
	/// Loads the texture by path on every call; a curGameMode outside 0..7 throws
	/// IndexOutOfRangeException.
	/// </summary>
	public void SetModeTitle(int curGameMode)
	{
		modeTitle.GetComponent<UITexture>().mainTexture 
				= Resources.Load("UI/I1/" + modeTitleTexture[curGameMode]) as Texture;
	}

	public void InitPlayerInfo(int playerIdx, string playerName)
	{
		int nTurnIdx = (GameEngine.MM_GetTurn_1P2P() == 0 ) ? 0 : 1;
		
		if(nTurnIdx == 0)
		{
			nTurnIdx |= playerIdx;
		}
		else
		{
			nTurnIdx &= playerIdx;
		}
		
		GameEngine.UpdatePlayerInfo_MotiJikan(null);
	}
	
	/// <summary>
	/// Resets both move rows to their start state; ShowKifuInfo also calls this when the move
	/// number is 0.
	/// </summary>
	public void InitKifuInfos()
	{
		InitKifuInfo(0);
		InitKifuInfo(1);
	}
	/// <summary>
	/// Row 1 shows the start text and row 0 is left empty, so before any move only the start line
	/// is visible.
	/// </summary>
	private void InitKifuInfo(int playerIdx)
	{
		kifuIcon[playerIdx].SetActive(false);
		kifuText_1[playerIdx].SetActive(false);
		kifuText_2[playerIdx].SetActive(false);

		if(playerIdx == 1)
		{
			startKifuText[playerIdx].SetActive(true);			
		}
		else
		{	
			startKifuText[playerIdx].SetActive(false);			
		}
	}
	
	/// <summary>
	/// Row 1 shows move kifuNum and row 0 shows the move before it. For kifuNum 3, row 0 gets 2手
	/// with entry 2's text and row 1 gets 3手 with entry 3's text. m_sKifuStrings must therefore
	/// hold at least kifuNum+1 entries.
	/// </summary>
	public void UpdateKifuInfo(int kifuNum)
	{
		if(!playerInfo_Root.activeSelf)
			return;
		
		if(kifuNum < 0)
			return ;
		
		ShowKifuInfo(kifuNum);
		
		if(kifuNum > 1)
		{
			kifuIcon[0].GetComponent<UITexture>().mainTexture 
					= Resources.Load("UI/I1/" + kifuWindKomaIcon[GetKifuIconFromArray(kifuNum-1)]) as Texture;
			kifuText_1[0].GetComponent<UILabel>().text = (kifuNum-1).ToString()+"手";
			kifuText_2[0].GetComponent<UILabel>().text = GetKifuStringFromArray(kifuNum-1);
		}
		
		// For kifuNum 0 the row has already been hidden by ShowKifuInfo, so the icon and count are
		// written to hidden objects and the move text is left unchanged.
		kifuIcon[1].GetComponent<UITexture>().mainTexture 
				= Resources.Load("UI/I1/" + kifuWindKomaIcon[GetKifuIconFromArray(kifuNum)]) as Texture;
		kifuText_1[1].GetComponent<UILabel>().text = kifuNum.ToString()+"手";
		
		if(kifuNum > 0)
		{
			kifuText_2[1].GetComponent<UILabel>().text = GetKifuStringFromArray(kifuNum);
		}
	}
	
	/// <summary>
	/// Returns 1 only when the entry lacks GameEngine.senteChar (GetPosFromCharArray gives -1). A
	/// negative index or an empty list falls back to 0.
	/// </summary>
	private int GetKifuIconFromArray(int nKifuNum)
	{
		if(nKifuNum < 0 || GameEngine.m_sKifuStrings.Count == 0)
			return 0;

		int nRetPos = GameEngine.GetPosFromCharArray(GameEngine.m_sKifuStrings[nKifuNum].ToCharArray(), GameEngine.senteChar);
		if(nRetPos == -1)
		{
			return 1;
		}
		else
		{
			return 0;
		}
	}
	
	/// <summary>
	/// Returns the text after the first sente mark, or, when there is none, after the gote mark. If
	/// the mark is at index 2, the result starts at index 3. If neither mark is found, -1 + 1 is 0
	/// and the whole string is returned.
	/// </summary>
	private string GetKifuStringFromArray(int nKifuNum)
	{
		int nRetPos = -1; 
		string strKifuSrc = GameEngine.m_sKifuStrings[nKifuNum];
		char[] charKifu = strKifuSrc.ToCharArray();

		nRetPos = GameEngine.GetPosFromCharArray(charKifu, GameEngine.senteChar);
		if(nRetPos == -1)
		{
			nRetPos = GameEngine.GetPosFromCharArray(charKifu, GameEngine.goteChar);
		}

		return strKifuSrc.Substring(nRetPos + 1);
	}
	
	/// <summary>
	/// Row 1 is always shown. Row 0 is filled only from move 2 onward; move 1 shows its start text
	/// in row 0; move 0 resets both rows.
	/// </summary>
	private void ShowKifuInfo(int kifuNum)
	{	
		startKifuText[1].SetActive(false);
		kifuIcon[1].SetActive(true);
		kifuText_1[1].SetActive(true);
		kifuText_2[1].SetActive(true);

		if(kifuNum > 1)
		{
			startKifuText[0].SetActive(false);
			kifuIcon[0].SetActive(true);
			kifuText_1[0].SetActive(true);
			kifuText_2[0].SetActive(true);
		}
		else if(kifuNum == 1)
		{
			startKifuText[0].SetActive(true);
			kifuIcon[0].SetActive(false);
			kifuText_1[0].SetActive(false);
			kifuText_2[0].SetActive(false);
		}
		else
		{
			InitKifuInfos();
		}
	}

	/// <summary>
	/// Both number overlays are hidden first, so at most one is visible, chosen by whether the
	/// library reports the board as rotated.
	/// </summary>
	public void DrawBoardNum()
	{
		boardNum[0].SetActive(false);
		boardNum[1].SetActive(false);

		if(GameEngine.m_boardOption.bShowSujiDan != 0)
		{
			if(GameExtern.ShogiDXLib.DoSS_IsRotated() == 0)
			{
				boardNum[0].SetActive(true);
			}
			else
			{
				boardNum[1].SetActive(true);
			}
		}
	}

	public void InitGameStatus(int curLevel)
	{
		gameStatus.transform.Find("gamestatTex").GetComponent<UILabel>().text = "レベル" + curLevel.ToString();
	}
	
	/// <summary>
	/// Starts the spinner before showing the thinking panel. HideCpuRootStatus hides the panel and
	/// then stops the spinner.
	/// </summary>
	public void ShowCpuRootStatus()
	{
		CPUprogressImg_1.GetComponent<RotateObj>().bRotate = true;
		cpuThinkStatus.GetComponent<ShowCpuStatus>().ShowCpuThinking();
	}
	
	public void HideCpuRootStatus()
	{
		cpuThinkStatus.GetComponent<ShowCpuStatus>().HideCpuThinking();
		CPUprogressImg_1.GetComponent<RotateObj>().bRotate = false;
	}
	
	public void UpdateCpuStatus(string msg)
	{
		cpuThinkStatus.transform.Find("CPUstatusTex").GetComponent<UILabel>().text = msg;
	}
	
	// 서로 두기 있음.
	public void UpdatePlayerFocus(int index)
	{
		// Only -1 is taken as given; any other index is replaced by the side to move, 0 for
		// SS_DOWN and 1 otherwise, and flipped when the board is rotated. For example, SS_DOWN on
		// a rotated board highlights side 1. The chosen side's fade restarts from the beginning,
		// and the other side's fade is stopped and made transparent.
		if(index == -1)
		{
			fadeInPlayInfo[0].GetComponent<TweenAlpha>().enabled = false;
			fadeInPlayInfo[0].GetComponent<UITexture>().alpha = 0.0f;
			fadeInPlayInfo[1].GetComponent<TweenAlpha>().enabled = false;
			fadeInPlayInfo[1].GetComponent<UITexture>().alpha = 0.0f;
		}
		else
		{
			if(GameExtern.ShogiDXLib.DoSS_GetTurn() == GameEngine.SS_DOWN)
			{
				index = 0;
			}
			else
			{
				index = 1;
			}
			
			if(GameExtern.ShogiDXLib.DoSS_IsRotated() != (int)GameEngine.BOOL.FALSE)
			{
				index = (index == 0) ? 1 : 0;
			}
			fadeInPlayInfo[index].GetComponent<TweenAlpha>().enabled = true;
			fadeInPlayInfo[index].GetComponent<TweenAlpha>().ResetToBeginning();
			fadeInPlayInfo[index].GetComponent<TweenAlpha>().PlayForward();
			fadeInPlayInfo[1-index].GetComponent<TweenAlpha>().enabled = false;
			fadeInPlayInfo[1-index].GetComponent<UITexture>().alpha = 0.0f;
		}
	}

	/// <summary>
	/// Stops the replay timer, blocks touch and disables keys, including the TR or TS root in their
	/// modes, before showing a yes/no window with id 1001. OnClick_MessageControl case 1001
	/// restarts the timer and gives keys back.
	/// </summary>
	public void ShowNaruConfirmWnd()
	{
		GameEngine.KillTimer(GameEngine.TimeReplay.REPLAY_GAME_MODE);
		GameEngine.blockTouch = true;
		EnableKey(false);
		if(Global.g_userInfo.GetGameMode() == Global.GAME_MODE.GAME_MODE_TUME)
		{
			TR_Root.Instance.EnableKey(false);
		}
		if(Global.g_userInfo.GetGameMode() == Global.GAME_MODE.GAME_MODE_TESUJI)
		{
			TS_Root.Instance.EnableKey(false);
		}
		
		MessageControl.OnShowWindow(GameEngine.IDS_SURENARU, (int)MessageControl.PRESET_INDEX.YESNO, 1001, this, 0, true);
	}
	
	/// <summary>
	/// Adds an AnimationSolver only where none exists, so repeated calls add no duplicates. A
	/// button's first child is checked only when the button itself had none.
	/// </summary>
	public void InitMenuRoot()
	{
		if(menuRoot.GetComponent<AnimationSolver>() == null){
			menuRoot.AddComponent<AnimationSolver>();
		}
		menuRoot.GetComponent<UIWidget>().alpha = 0.0f;
		
		if(menuRoot.transform.Find("MenuBg").GetComponent<AnimationSolver>() == null){
			menuRoot.transform.Find("MenuBg").gameObject.AddComponent<AnimationSolver>();
		}
		
		if(menuRoot.transform.Find("MenuTitle").GetComponent<AnimationSolver>() == null){
			menuRoot.transform.Find("MenuTitle").gameObject.AddComponent<AnimationSolver>();
		}
		
		for(int i = 0; i<menuButtons.Length; i++)
		{
			if(menuButtons[i].GetComponent<AnimationSolver>() == null){
				menuButtons[i].AddComponent<AnimationSolver>();
				if(menuButtons[i].transform.GetChild(0).GetComponent<AnimationSolver>() == null){
					menuButtons[i].transform.GetChild(0).gameObject.AddComponent<AnimationSolver>();
				}
			}
		}
		
		menuRoot.transform.Find("MenuBg").GetComponent<AnimationSolver>().SetInit(Vector3.zero, 220f/255f, Vector3.one);
		menuRoot.transform.Find("MenuTitle").GetComponent<AnimationSolver>().SetInit(new Vector3(-8f,400f,0f), 1f, Vector3.one);
		
		// The six buttons start 139 units apart, at y 275, 136, -3, -142, -281 and -420, each with
		// its first child reset to opaque white; menuButtons needs at least six entries.
		menuButtons[0].GetComponent<AnimationSolver>().SetInit(new Vector3(0,  275, 0), 1f, Vector3.one);
		menuButtons[0].transform.GetChild(0).GetComponent<UITexture>().color = new Color(1f, 1f, 1f, 1f);
		menuButtons[1].GetComponent<AnimationSolver>().SetInit(new Vector3(0,  136, 0), 1f, Vector3.one);
		menuButtons[1].transform.GetChild(0).GetComponent<UITexture>().color = new Color(1f, 1f, 1f, 1f);
		menuButtons[2].GetComponent<AnimationSolver>().SetInit(new Vector3(0,  -3, 0), 1f, Vector3.one);
		menuButtons[2].transform.GetChild(0).GetComponent<UITexture>().color = new Color(1f, 1f, 1f, 1f);
		menuButtons[3].GetComponent<AnimationSolver>().SetInit(new Vector3(0, -142, 0), 1f, Vector3.one);
		menuButtons[3].transform.GetChild(0).GetComponent<UITexture>().color = new Color(1f, 1f, 1f, 1f);
		menuButtons[4].GetComponent<AnimationSolver>().SetInit(new Vector3(0, -281, 0), 1f, Vector3.one);
		menuButtons[4].transform.GetChild(0).GetComponent<UITexture>().color = new Color(1f, 1f, 1f, 1f);
		menuButtons[5].GetComponent<AnimationSolver>().SetInit(new Vector3(0, -420, 0), 1f, Vector3.one);
		menuButtons[5].transform.GetChild(0).GetComponent<UITexture>().color = new Color(1f, 1f, 1f, 1f);
	}
	
	private  GameObject analysisKifu;
	public  GameObject[] containerObjs;
	
	/// <summary>
	/// Fills containerObjs slots 0..9 from children Container_1..Container_10 under AnalysisKifu;
	/// both analysis update methods depend on this.
	/// </summary>
	public void InitAnalysisRoot()
	{
		if(analysisRoot.GetComponent<AnimationSolver>() == null){
			analysisRoot.AddComponent<AnimationSolver>();
		}
		
		containerObjs = new GameObject[10];
		analysisKifu = analysisRoot.transform.Find("AnalysisKifu").gameObject;
		
		for(int i=1; i <= 10; i++)
		{
			containerObjs[i-1] = analysisKifu.transform.Find("Container_"+i.ToString()).gameObject;
		}
	}
	
	/// <summary>
	/// Shows ten rows starting at startIdx, and row i shows entry startIdx+i while that index is
	/// below m_sKifuStrings.Count. For example, startIdx 20 with 25 entries fills rows 0..4 with
	/// entries 20..24; rows 5..9 keep the empty text from InitAnalysisKifuInfo and have their icon
	/// hidden.
	/// </summary>
	public void UpdateAnalysisKifuInfo(int startIdx)
	{

		InitAnalysisKifuInfo();
		for(int i = 0; i < 10; i++)
		{
			string cNum = "" + string.Format("{0:D2}", i+1);
			GameObject goIcon = containerObjs[i].transform.GetChild(0).gameObject;
			if(i + startIdx < GameEngine.m_sKifuStrings.Count)
			{
				int curNum = i+startIdx;
				// Labels are written by child index 1 to 4, and InitAnalysisKifuInfo clears them
				// by name, so the child order must match the AnaText names.
				containerObjs[i].transform.GetChild(1).gameObject.GetComponent<UILabel>().text = GameEngine.m_MoveArray[curNum].szNo;
				containerObjs[i].transform.GetChild(2).gameObject.GetComponent<UILabel>().text = GameEngine.m_MoveArray[curNum].szMoves;
				containerObjs[i].transform.GetChild(3).gameObject.GetComponent<UILabel>().text = GameEngine.m_MoveArray[curNum].szProp;
				containerObjs[i].transform.GetChild(4).gameObject.GetComponent<UILabel>().text = GameEngine.m_MoveArray[curNum].szBranch;
				// The very first entry of the record never gets a side icon, and neither does a
				// row whose move text is empty once '\0' characters are stripped, nor the result.
				if(i == 0 && startIdx == 0){
					goIcon.GetComponent<UITexture>().enabled = false;
				}
				else{
					goIcon.gameObject.GetComponent<UITexture>().enabled = true;
					string move_String = "";
					if(GameEngine.m_MoveArray[curNum].szMoves != null)
					{
						move_String  = GameEngine.m_MoveArray[curNum].szMoves.Replace("\0", string.Empty);
					}
					if(move_String.Equals("") || GameEngine.m_MoveArray[curNum].szWho == "")
					{
						goIcon.GetComponent<UITexture>().enabled = false;
					}
					else if(GameEngine.m_MoveArray[curNum].szWho.ToCharArray()[0] == GameEngine.senteChar)
					{
						goIcon.GetComponent<UITexture>().mainTexture 
								= Resources.Load("UI/I1/" + kifuWindKomaIcon[0]) as Texture;
					}
					else
					{
						goIcon.GetComponent<UITexture>().mainTexture 
								= Resources.Load("UI/I1/" + kifuWindKomaIcon[1]) as Texture;
					}
				}
			}
			else
			{
				goIcon.GetComponent<UITexture>().enabled = false;
			}
		}
	}
	
	/// <summary>
	/// Child names use a two-digit row number; row 0 gives AnaText_01_1 to AnaText_01_4 and
	/// AnaIcon_01_1. A missing name throws NullReferenceException.
	/// </summary>
	public void InitAnalysisKifuInfo()
	{
		for(int i = 0; i < 10; i++)
		{
			string cNum = "" + string.Format("{0:D2}", i+1);
			containerObjs[i].transform.Find("AnaText_"+cNum+"_1").gameObject.GetComponent<UILabel>().text = "";
			containerObjs[i].transform.Find("AnaText_"+cNum+"_2").gameObject.GetComponent<UILabel>().text = "";
			containerObjs[i].transform.Find("AnaText_"+cNum+"_3").gameObject.GetComponent<UILabel>().text = "";
			containerObjs[i].transform.Find("AnaText_"+cNum+"_4").gameObject.GetComponent<UILabel>().text = "";
			GameObject goEffect = containerObjs[i].transform.Find("AnaIcon_"+cNum+"_1").gameObject;
			goEffect.GetComponent<UITexture>().enabled = false;
		}
	}
	
	/// <summary>
	/// The array is allocated only once, so later calls overwrite the same slots. The path joins
	/// the set, side and two-digit code; set index 2, side 1, code 5 loads UI/I1/koma3_1_05.
	/// Resources.Load returns null for a missing asset, so a missing texture leaves a null slot.
	/// </summary>
	public void LoadImg_Koma()
	{
		if(imgpKoma == null)
		{
			imgpKoma = new Texture[7,2,17];
		}
		for(int i = 0; i < 7; i++)
		{
			imgpKoma[i, 0, 0]	= null;
			imgpKoma[i, 0, 1]	= Resources.Load<Texture>("UI/I1/koma" + (i+1) + "_0_01");
			imgpKoma[i, 0, 2]	= Resources.Load<Texture>("UI/I1/koma" + (i+1) + "_0_02");
			imgpKoma[i, 0, 3]	= Resources.Load<Texture>("UI/I1/koma" + (i+1) + "_0_03");
			imgpKoma[i, 0, 4]	= Resources.Load<Texture>("UI/I1/koma" + (i+1) + "_0_04");
			imgpKoma[i, 0, 5]	= Resources.Load<Texture>("UI/I1/koma" + (i+1) + "_0_05");
			imgpKoma[i, 0, 6]	= Resources.Load<Texture>("UI/I1/koma" + (i+1) + "_0_06");
			imgpKoma[i, 0, 7]	= Resources.Load<Texture>("UI/I1/koma" + (i+1) + "_0_07");
			imgpKoma[i, 0, 8]	= Resources.Load<Texture>("UI/I1/koma" + (i+1) + "_0_08");
			imgpKoma[i, 0, 9]	= Resources.Load<Texture>("UI/I1/koma" + (i+1) + "_0_09");
			imgpKoma[i, 0, 10]	= Resources.Load<Texture>("UI/I1/koma" + (i+1) + "_0_10");
			imgpKoma[i, 0, 11]	= Resources.Load<Texture>("UI/I1/koma" + (i+1) + "_0_11");
			imgpKoma[i, 0, 12]	= Resources.Load<Texture>("UI/I1/koma" + (i+1) + "_0_12");
			imgpKoma[i, 0, 13]	= null;
			imgpKoma[i, 0, 14]	= Resources.Load<Texture>("UI/I1/koma" + (i+1) + "_0_14");
			imgpKoma[i, 0, 15]	= Resources.Load<Texture>("UI/I1/koma" + (i+1) + "_0_15");
			imgpKoma[i, 0, 16]	= Resources.Load<Texture>("UI/I1/koma" + (i+1) + "_0_16");
			imgpKoma[i, 1, 0]	= null;
			imgpKoma[i, 1, 1]	= Resources.Load<Texture>("UI/I1/koma" + (i+1) + "_1_01");
			imgpKoma[i, 1, 2]	= Resources.Load<Texture>("UI/I1/koma" + (i+1) + "_1_02");
			imgpKoma[i, 1, 3]	= Resources.Load<Texture>("UI/I1/koma" + (i+1) + "_1_03");
			imgpKoma[i, 1, 4]	= Resources.Load<Texture>("UI/I1/koma" + (i+1) + "_1_04");
			imgpKoma[i, 1, 5]	= Resources.Load<Texture>("UI/I1/koma" + (i+1) + "_1_05");
			imgpKoma[i, 1, 6]	= Resources.Load<Texture>("UI/I1/koma" + (i+1) + "_1_06");
			imgpKoma[i, 1, 7]	= Resources.Load<Texture>("UI/I1/koma" + (i+1) + "_1_07");
			imgpKoma[i, 1, 8]	= Resources.Load<Texture>("UI/I1/koma" + (i+1) + "_1_08");
			imgpKoma[i, 1, 9]	= Resources.Load<Texture>("UI/I1/koma" + (i+1) + "_1_09");
			imgpKoma[i, 1, 10]	= Resources.Load<Texture>("UI/I1/koma" + (i+1) + "_1_10");
			imgpKoma[i, 1, 11]	= Resources.Load<Texture>("UI/I1/koma" + (i+1) + "_1_11");
			imgpKoma[i, 1, 12]	= Resources.Load<Texture>("UI/I1/koma" + (i+1) + "_1_12");
			imgpKoma[i, 1, 13]	= null;
			imgpKoma[i, 1, 14]	= Resources.Load<Texture>("UI/I1/koma" + (i+1) + "_1_14");
			imgpKoma[i, 1, 15]	= Resources.Load<Texture>("UI/I1/koma" + (i+1) + "_1_15");
			imgpKoma[i, 1, 16]	= Resources.Load<Texture>("UI/I1/koma" + (i+1) + "_1_16");
		}
	}
	
	/// <summary>
	/// Side index 1, count 7 loads UI/I1/I1_komaNum_2_07. Awake allocates the array before calling
	/// this, so the null check here only matters for other callers.
	/// </summary>
	public void LoadImg_KomaNum()
	{
		if(imgpKomaNum == null)
		{
			imgpKomaNum = new Texture[2,19];
		}
		for(int i = 0; i < 2; i++)
		{
			imgpKomaNum[i,0]	= null;
			imgpKomaNum[i,1]	= null;
			imgpKomaNum[i,2]	= Resources.Load<Texture>("UI/I1/I1_komaNum_"+(i+1)+"_02");
			imgpKomaNum[i,3]	= Resources.Load<Texture>("UI/I1/I1_komaNum_"+(i+1)+"_03");
			imgpKomaNum[i,4]	= Resources.Load<Texture>("UI/I1/I1_komaNum_"+(i+1)+"_04");
			imgpKomaNum[i,5]	= Resources.Load<Texture>("UI/I1/I1_komaNum_"+(i+1)+"_05");
			imgpKomaNum[i,6]	= Resources.Load<Texture>("UI/I1/I1_komaNum_"+(i+1)+"_06");
			imgpKomaNum[i,7]	= Resources.Load<Texture>("UI/I1/I1_komaNum_"+(i+1)+"_07");
			imgpKomaNum[i,8]	= Resources.Load<Texture>("UI/I1/I1_komaNum_"+(i+1)+"_08");
			imgpKomaNum[i,9]	= Resources.Load<Texture>("UI/I1/I1_komaNum_"+(i+1)+"_09");
			imgpKomaNum[i,10]	= Resources.Load<Texture>("UI/I1/I1_komaNum_"+(i+1)+"_10");
			imgpKomaNum[i,11]	= Resources.Load<Texture>("UI/I1/I1_komaNum_"+(i+1)+"_11");
			imgpKomaNum[i,12]	= Resources.Load<Texture>("UI/I1/I1_komaNum_"+(i+1)+"_12");
			imgpKomaNum[i,13]	= Resources.Load<Texture>("UI/I1/I1_komaNum_"+(i+1)+"_13");
			imgpKomaNum[i,14]	= Resources.Load<Texture>("UI/I1/I1_komaNum_"+(i+1)+"_14");
			imgpKomaNum[i,15]	= Resources.Load<Texture>("UI/I1/I1_komaNum_"+(i+1)+"_15");
			imgpKomaNum[i,16]	= Resources.Load<Texture>("UI/I1/I1_komaNum_"+(i+1)+"_16");
			imgpKomaNum[i,17]	= Resources.Load<Texture>("UI/I1/I1_komaNum_"+(i+1)+"_17");
			imgpKomaNum[i,18]	= Resources.Load<Texture>("UI/I1/I1_komaNum_"+(i+1)+"_18");
		}
	}
	
	/// <summary>
	/// Replaces the array on every call; slot 0 holds the move mark and slot 1 the new mark.
	/// </summary>
	public void LoadImg_Board()
	{
		imgpMoveMark		= new Texture[2];
		imgpMoveMark[0]		= Resources.Load<Texture>("UI/I1/I1_moveMark_1");
		imgpMoveMark[1]		= Resources.Load<Texture>("UI/I1/I1_newMark_1");
	}

	/// <summary>
	/// NGUITools.AddChild creates a new instance of the prefab under gameMesRoot; each call adds
	/// another instance and none is removed here.
	/// </summary>
	public void ShowGameMesStart()
	{
		NGUITools.AddChild(gameMesRoot, pGameMesStart).transform.localPosition = new Vector3(1f, 1f, 1f);
	}
	public void ShowFuriKomaMesStart()
	{
		NGUITools.AddChild(gameMesRoot, pFuriKomaRoot).transform.localPosition = new Vector3(1f, 1f, 1f);
	}
	
	/// <summary>
	/// Keys are disabled before the check message appears, and index is passed to the prefab as its
	/// text number. ShowWangShouMesForCpu does the same with the CPU prefab.
	/// </summary>
	public void ShowWangShouMesForPlayer(int index)
	{
		EnableKey(false);
		GameObject goWin = NGUITools.AddChild(gameMesRoot, pGameMesOuteP);
		goWin.GetComponent<GameMesOuteP>().outTextNum = index;
		goWin.transform.localPosition = new Vector3(1f, 1f,1f);
	}
	
	public void ShowWangShouMesForCpu(int index)
	{
		EnableKey(false);
		GameObject goWin = NGUITools.AddChild(gameMesRoot, pGameMesOute);
		goWin.GetComponent<GameMesOute>().outTextNum = index;
		goWin.transform.localPosition = new Vector3(1f, 1f,1f);
	}

	/// <summary>
	/// The three flags are copied onto the new instance's GameMesWinPrefab; all default to off.
	/// </summary>
	public void ShowGameWinMes(int isPlayer = 0
				   , bool isHint = false, bool isMata = false)
	{
		GameObject goWin = NGUITools.AddChild(gameMesRoot, pGameMesWin);
		
		goWin.transform.localPosition = new Vector3(1f, 1f,1f);
		goWin.GetComponent<GameMesWinPrefab>().isPlayer = isPlayer;
		goWin.GetComponent<GameMesWinPrefab>().isHint = isHint;
		goWin.GetComponent<GameMesWinPrefab>().isMata = isMata;
	}
	public void ShowGameLoseMes()
	{
		GameObject goLose = NGUITools.AddChild(gameMesRoot, pGameMesLose);
		goLose.transform.localPosition = new Vector3(1f, 1f, 1f);
	}
	public void ShowGameDrawMes()
	{
		GameObject goDrow = NGUITools.AddChild(gameMesRoot, pGameMesDrow);
		goDrow.transform.localPosition = new Vector3(1f, 1f, 1f);
	}
	
	/// <summary>
	/// nSenpoID is 1-based (SS_GetKakoiAnimIndex / SS_GetSenpoAnimIndex, 1 to 15), so it maps to rows 0 to 14.
	/// </summary>
	public void ShowKakoiSenpoAnim(int nSenpoID)
	{
		// Keys are disabled before the animation is added to the message root.
		EnableKey(false);
		GameObject goKakoiMes = NGUITools.AddChild(gameMesRoot, pKakoiSenpoAnim);
		goKakoiMes.GetComponent<GameKakoiSenpeAnim>().m_nAnimID = nSenpoID-1;//0~14
		goKakoiMes.transform.localPosition = new Vector3(1f, 1f, 1f);
	}
	
	/// <summary>
	/// Does nothing while the promotion window is enabled. Otherwise it clears the pick,
	/// first-click and destination state, resets both cursor images to imgTrans, optionally
	/// reactivates the buttons, hides the cancel objects and redraws the last-move mark before the
	/// board.
	/// </summary>
	public void CancelKoma(bool bactivebutton = true)
	{
		if(GameEngine.m_bNaruDlgEnabled)
			return;

		GameEngine.m_bPick				= (int)GameEngine.BOOL.FALSE;
		GameEngine.m_bFirstClick		= (int)GameEngine.BOOL.FALSE;
		GameEngine.m_ptDest			 	= null;
		GameEngine.blockTouch			= false;

		cursor1.transform.GetChild(1).gameObject.GetComponent<UITexture>().mainTexture 	= imgTrans;
		cursor2.transform.GetChild(1).gameObject.GetComponent<UITexture>().mainTexture 	= imgTrans;
		if(bactivebutton)
		{
			ControlButton_Root.Instance.ActivateButtons();
		}
		SetCancelKomaObj(false);
		GameEngine.DrawLastMove_Mark(GameEngine.m_boardOption.bShowLastMoveMark);
		GameEngine.DrawMainBoard();
	}

	/// <summary>
	/// Matches CancelKoma except that it also requires keys to be enabled and always reactivates
	/// the buttons.
	/// </summary>
	public void CancelKomaFromEditor()
	{
		if(!isEnableKey)
			return;
		if(GameEngine.m_bNaruDlgEnabled)
			return;

		GameEngine.m_bPick				= (int)GameEngine.BOOL.FALSE;
		GameEngine.m_bFirstClick		= (int)GameEngine.BOOL.FALSE;
		GameEngine.m_ptDest			 	= null;
		GameEngine.blockTouch			= false;

		cursor1.transform.GetChild(1).gameObject.GetComponent<UITexture>().mainTexture 	= imgTrans;
		cursor2.transform.GetChild(1).gameObject.GetComponent<UITexture>().mainTexture 	= imgTrans;
		ControlButton_Root.Instance.ActivateButtons();
		SetCancelKomaObj(false);
		GameEngine.DrawLastMove_Mark(GameEngine.m_boardOption.bShowLastMoveMark);
		GameEngine.DrawMainBoard();
	}
	
	/// <summary>
	/// cancelKomaObj must hold at least three objects.
	/// </summary>
	public void SetCancelKomaObj(bool bActive)
	{
		cancelKomaObj[0].SetActive(bActive);
		cancelKomaObj[1].SetActive(bActive);
		cancelKomaObj[2].SetActive(bActive);
	}
	
	/// <summary>
	/// The link's nodes and both sprite colours are set before Reposition, and the object is
	/// activated only after the arrow has been placed.
	/// </summary>
	public void DrawArrow(KomaBoard start, KomaBoard end, Color32 color)
	{
		GameObject go			= NGUITools.AddChild(arrow_root, arrowPrefab);
		
		go.GetComponent<WMG_Link>().fromNode				= start.gameObject;
		go.GetComponent<WMG_Link>().toNode					= end.gameObject;
		go.transform.GetChild(0).gameObject.GetComponent<UISprite>().color	= color;
		go.transform.GetChild(1).gameObject.GetComponent<UISprite>().color	= color;
		go.GetComponent<WMG_Link>().Reposition();
		go.SetActive(true);
	}
	
	/// <summary>
	/// Child 0 of arrow_root is always kept, and children 1 to n-1 are destroyed; with 4 children,
	/// children 1, 2 and 3 go. Unity delays Destroy until the end of the frame, so childCount does
	/// not change during the loop.
	/// </summary>
	public void RemoveArrow()
	{
		if(arrow_root.transform.childCount == 1)
			return;
		
		for(int i = 0; i < arrow_root.transform.childCount-1; i++)
		{
			Destroy(arrow_root.transform.GetChild(i+1).gameObject);
		}
	}
	
	/// <summary>
	/// Advances with OnController(6, true) and waits timeInterval after each step. The loop stops
	/// when the result reaches the record size or is -1. For a size of 10 and steps returning 8, 9
	/// and 10, it waits after 8 and 9, then waits once more before reactivating the buttons.
	/// </summary>
	public IEnumerator ReplayKoma(float timeInterval)
	{
		int nAllKifuPos = GameExtern.ShogiDXLib.DoSS_GetKifuSize(GameEngine.SS_KIFU_ONLY);
		
		for (int i = GameEngine.OnController(6, true); i < nAllKifuPos && i != -1; 
				i = GameEngine.OnController(6, true) )
		{
			yield return new WaitForSeconds(timeInterval);
		}
		
		yield return new WaitForSeconds(timeInterval);
		controlButton_Root.GetComponent<ControlButton_Root>().ActivateButtons();
		
	}
	
	public void HideCursor()
	{
		cursor1.SetActive(false);
		cursor2.SetActive(false);
	}
	
	/// <summary>
	/// Each window opener below disables keys and gives the window an id that
	/// OnClick_MessageControl handles. The rating result (1005) can lead on to the save prompt
	/// (1006).
	/// </summary>
	public void ShowRatingResulttMessage(string msg)
	{
		EnableKey(false);
		MessageControl.OnShowWindow(msg, (int)MessageControl.PRESET_INDEX.OK, 1005, this, -1, false);
	}

	public void ShowSaveKifuMsgForRating()
	{
		EnableKey(false);
		MessageControl.OnShowWindow("棋譜を保存しますか？"
								, (int)MessageControl.PRESET_INDEX.YESNO, 1006, this, -1, false);
	}
		
	public void ShowReplayComfirmWnd()
	{
		EnableKey(false);
		MessageControl.OnShowWindow("対局を再開します。対局設定を変更しますか？"
								, (int)MessageControl.PRESET_INDEX.YESNOCANCEL, 1002, this, -1, false);
	}
	
	public void AfxMessageBox(string msg)
	{
		EnableKey(false);
		MessageControl.OnShowWindow(msg
								, (int)MessageControl.PRESET_INDEX.OK, 1000, this, -1, false);
	}
	
	public void AfxMessageBoxForOnGameEnd(string msg)
	{
		EnableKey(false);
		MessageControl.OnShowWindow(msg
								, (int)MessageControl.PRESET_INDEX.OK, 1007, this, -1, true);
	}
	
	public void AfxMessageBoxForAutoGameMode()
	{
		EnableKey(false);
		MessageControl.OnShowWindow("この設定モードでゲームを開始しますか?"
								, (int)MessageControl.PRESET_INDEX.YESNO, 1008, this, -1, false);
	}

	/// <summary>
	/// Uses the same id, 1008, as the auto game prompt, so both are answered the same way: keys
	/// come back.
	/// </summary>
	public void AfxMessageBoxForAutoDojoMode()
	{
		EnableKey(false);
		MessageControl.OnShowWindow("この設定モードでゲームを開始しますか?"
								, (int)MessageControl.PRESET_INDEX.YESNO, 1008, this, -1, false);
	}
	/// <summary>
	/// Handles the answer to a window by the id it was opened with. Ids with no matching case are
	/// ignored, and keys stay disabled for them.
	/// </summary>
	public void OnClick_MessageControl(int messageID, int btnIndex)
	{
		switch(messageID)
		{
		case 1000:
			EnableKey(true);
			break;
		// Restarts the timer and stores the answer before the pending human move is processed. In
		// TR and TS modes, the move goes through that root and its keys come back; in other modes
		// it goes through the engine.
		case 1001://naru confirm
			GameEngine.StartTimer_();
			messageAnswer = btnIndex;
			EnableKey(true);
			
			if(Global.g_userInfo.GetGameMode() == Global.GAME_MODE.GAME_MODE_TUME)
			{
				TR_Root.Instance.ProcHumanMove(null);
				TR_Root.Instance.EnableKey(true);
			}
			else if(Global.g_userInfo.GetGameMode() == Global.GAME_MODE.GAME_MODE_TESUJI)
			{
				TS_Root.Instance.ProcHumanMove(null);
				TS_Root.Instance.EnableKey(true);
			}
			else
			{
				GameEngine.ProcHumanMove();
			}
			break;
		case 1002://board mode or setting mode replay
			// Yes (0) leaves for opponent selection with isContinueGame set and hides the board
			// after 0.5 s. No (1) restarts the game from the current position. Cancel (2) only
			// gives keys back.
			switch(btnIndex)
			{
			case 2:
				EnableKey(true);
				break;
			case 0:
			{
				GameEngine.KillTimer(GameEngine.TimeReplay.REPLAY_GAME_MODE);
				GameMenuObj.GetComponent<GameSettingWnd>().m_wndSelect = GameSettingWnd.WND_LIST.WND_SELOPP;
				SelOppTab.Instance.g_nSelOppTabButtonSelect = 1;
				GameEngine.isContinueGame = true;
				
				ShogiWndMgr.Instance.SwitchWindow(1, (int)ShogiWndMgr.APP_WND_ID.APP_WND_GAMEMENU);
				StartCoroutine(HideGameBoard(0.5f));
				break;
			}
			case 1:
			{
				GameEngine.ResetMoveItemPtr(GameExtern.ShogiDXLib.DoSS_GetCurrentPos(0));
				controlButton_Root.SetActive(false);
				GameEngine.GameRestart(true);
				break;
			}
			}
			break;
		// Only button 0 acts. With a level-up at level 2 or above, the certificate window opens
		// with the nickname and level and keys stay disabled; otherwise the save prompt follows.
		case 1005:// rating result
			if(btnIndex == 0)
			{
				int curLevel = Global.g_userInfo.GetCurLevel();
				if(GameEngine.m_bRatingLevelUp && curLevel>=2)
				{
					GameEngine.PlayNinteijo();

					g_GameRes.EnableKey(false);
					g_GameRes.ninteijo_Root.SetActive(true);
					g_GameRes.ninteijo_Root.GetComponent<NinteijoWnd>().SetName(SwitchIO.m_strUserNickName);
					g_GameRes.ninteijo_Root.GetComponent<NinteijoWnd>().SetLevel(curLevel);
					g_GameRes.ninteijo_Root.GetComponent<NinteijoWnd>().OnShowWindow();
				}
				else
				{
					ShowSaveKifuMsgForRating();
				}
			}
			break;
		// Saving (0) leaves keys disabled while the save window opens after 0.33 s. Declining (1)
		// re-enables keys and moves to the rating window. Both stop the BGM, the replay timer and
		// the time count, deactivate the board and hide all buttons.
		case 1006://save game?
			switch(btnIndex)
			{
			case 0:
				{
					GameEngine.m_nOpenSaveKifu = 0;
					SavePanelManager.Instance.codeNumber = 3;
					StartCoroutine(SaveDialog());
					SoundManager.m_pYomiSound.StopBGM();
					GameEngine.KillTimer(GameEngine.TimeReplay.REPLAY_GAME_MODE);
					GameEngine.ResetTimeCount();
					GameEngine.DeactiveGameBoard();
					ControlButton_Root.Instance.HideAllButtons();
				}
				break;
			case 1:
				EnableKey(true);
				SoundManager.m_pYomiSound.StopBGM();
				GameEngine.KillTimer(GameEngine.TimeReplay.REPLAY_GAME_MODE);
				GameEngine.ResetTimeCount();
				GameEngine.DeactiveGameBoard();
				ShogiWndMgr.Instance.SwitchWindow(1, (int)ShogiWndMgr.APP_WND_ID.APP_WND_RAITING);
				ControlButton_Root.Instance.HideAllButtons();
				break;
			}
			break;
		// Only button 0 calls OnGameEnd1, but keys are given back for any button.
		case 1007://board mode game end
			if(btnIndex == 0)
			{	
				GameEngine.OnGameEnd1();
			}
			
			EnableKey(true);
			break;
		case 1008: //auto game mode or dojo mode
			EnableKey(true);
			break;
		}
	}
	
	/// <summary>
	/// Pads values below 10 with one leading zero: 7 gives 07 and 12 gives 12.
	/// </summary>
	public string ConvertIntToStr(int num)
	{
		if(num >= 10)
			return num.ToString();
		
		return "0"+num.ToString();
	}
	
	/// <summary>
	/// Deactivates the board only after the delay; case 1002 passes 0.5 s and switches windows
	/// first.
	/// </summary>
	public IEnumerator HideGameBoard(float sec)
	{
		yield return new WaitForSeconds(sec);
		GameEngine.DeactiveGameBoard();
	}
	
	/// <summary>
	/// Switches to the save window after 0.33 s; OpenSaveDialog and case 1006 both start this
	/// coroutine.
	/// </summary>
	public IEnumerator SaveDialog()
	{
		yield return new WaitForSeconds(0.33f);
		ShogiWndMgr.Instance.SwitchWindow(1, (int)ShogiWndMgr.APP_WND_ID.APP_WND_SAVE);
	}
	
	public void OpenSaveDialog()
	{
		StartCoroutine(SaveDialog());
	}
	
	/// <summary>
	/// After 0.33 s, activates the object at alpha 0 so it is not seen. After 0.5 s more, it
	/// restores alpha 1 and deactivates the object, which therefore ends inactive and opaque.
	/// </summary>
	public IEnumerator CloseGameObjectWithoutWatch(GameObject obj)
	{
		yield return new WaitForSeconds(0.33f);
		obj.GetComponent<UIPanel>().alpha = 0.0f;
		obj.SetActive(true);
		yield return new WaitForSeconds(0.5f);
		obj.GetComponent<UIPanel>().alpha = 1.0f;
		obj.SetActive(false);
	}	
}
