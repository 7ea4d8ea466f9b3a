/*
 * Shows one group of on-screen control buttons at a time and turns key presses and touch presses
 * on those buttons into calls on GameEngine, GameRes, the menu and the analysis screen.
 * ShowSelctedButtonRoot picks the group: it hides every child, stores the choice in selectedRoot,
 * swaps some textures and re-enables keys. OnKeyPress and PressedButton then branch on
 * selectedRoot or on the touched object's parent name. DeactivateButtons and ActivateButtons dim
 * or restore the current group and toggle its BlockTouch collider, whose enabled state OnKeyPress
 * reads as "blocked". Automatic replay runs as a coroutine handle kept in
 * GameRes.g_GameRes.cReplay, and m_isKifuAutoReplaying keeps the other replay keys out while it
 * runs.
 */
using UnityEngine;
using Game;
using GameExtern;
using System.Collections;

/// <summary>
/// Overrides the key callbacks of KeyEventHandler and calls the inherited CheckKeyEvent from
/// Update; touch input arrives separately through the public PressedButton, so the two paths have
/// their own gate checks.
/// </summary>
public class ControlButton_Root : KeyEventHandler
{
    /// <summary>
    /// Names each button group. selectedRoot holds one of these, and the switches in OnKeyPress,
    /// ShowSelctedButtonRoot, DeactivateButtons and ActivateButtons branch on it. Values after
    /// VSCPU count up from 0 in declaration order.
    /// </summary>
    public enum BUTTON_ROOT
    {
        /// <summary>
        /// Starting value of selectedRoot. Passing NONE to ShowSelctedButtonRoot hides every group
        /// and shows none while still setting isEnableKey to true; DeactivateButtons and
        /// ActivateButtons only restyle when a group is selected, so they leave NONE alone apart
        /// from the key flags.
        /// </summary>
        NONE = -1,
        VSCPU = 0,
        VS2P,
        VSCPU_RATING,
        VSPAIR,
        REPLAY,
        INPUT,
        SELECT,
        SELECT_02,
        TUME,
        ROOM,
        DOJO,
        TESUJI
    }

    /// <summary>
    /// Set in Awake to whichever instance woke last, and read by other classes to reach this bar.
    /// </summary>
    public static ControlButton_Root Instance;

    /// <summary>
    /// Decides which branch of OnKeyPress handles a key and which button array DeactivateButtons
    /// and ActivateButtons restyle. It is written only by ShowSelctedButtonRoot.
    /// </summary>
    public BUTTON_ROOT selectedRoot = BUTTON_ROOT.NONE;

    /// <summary>
    /// Master gate for both input paths: Update and PressedButton return at once while it is false.
    /// HideAllButtons, a menu opened by key, and the start of ShowAnalysis clear it;
    /// ShowSelctedButtonRoot, ActivateButtons (when no message is up) and the end of ShowAnalysis
    /// set it; DeactivateButtons sets it to its argument.
    /// </summary>
    public bool isEnableKey = false;

    /// <summary>
    /// Group roots, one per BUTTON_ROOT value except NONE. Each must have a child named
    /// "BlockTouch" carrying a BoxCollider, because Start and the Activate/Deactivate methods look
    /// it up by that name and dereference it without a null check. PressedButton matches touched
    /// buttons by these roots' object names, such as "btn_VSCPU".
    /// </summary>
    public GameObject btn_VSCPU = null;
    public GameObject btn_VS2P = null;
    public GameObject btn_VSCPU_Rating = null;
    public GameObject btn_VSPAIR = null;
    public GameObject btn_Replay = null;
    public GameObject btn_Input = null;
    public GameObject btn_Select = null;
    public GameObject btn_Select_02 = null;
    public GameObject btn_Dojo = null;
    public GameObject btn_Tume = null;
    public GameObject btn_Tesuji = null;
    public GameObject btn_Room = null;

    /// <summary>
    /// Buttons of the VSCPU group in the order the key handler expects: [0] analysis (L), [1] menu
    /// (Y), [2] hint (X), [3] undo (B). The click animation is played on these indices, so
    /// reordering the array in the scene changes which button flashes.
    /// </summary>
    public GameObject[] vsCpuBtns = null;

    /// <summary>
    /// Order the key handler and ChangeControlBtnTextrure rely on: [0] menu (Y), [1] hint (X), [2]
    /// undo (B). Textures of all three are replaced on every ShowSelctedButtonRoot call.
    /// </summary>
    public GameObject[] vs2PBtns = null;

    /// <summary>
    /// Only [0], the menu button (Y), is touched by the key handler; the rest are just dimmed and
    /// restored.
    /// </summary>
    public GameObject[] vsCpuRatingBtns = null;

    /// <summary>
    /// Index roles: [0] analysis (L), [1] menu (Y), [2] back/pause (B), [3] start replay (A), [4]
    /// right, [5] left, [6] down, [7] up. Index 2 is treated specially by DeactivateButtons and
    /// ActivateButtons, and ChangeControlBtnTextrure retextures [1]..[3], so at least 8 entries are
    /// needed.
    /// </summary>
    public GameObject[] vsReplayBtns = null;

    /// <summary>
    /// [0] menu (Y), [1] back (B), which steps back one move through onMataBtnClicked.
    /// </summary>
    public GameObject[] vsInputBtns = null;

    /// <summary>
    /// [0] is the back button animated by the B key. ActivateButtons also reads child 0 of each
    /// entry, so every entry needs at least one child with a UITexture.
    /// </summary>
    public GameObject[] vsSelectBtns = null;

    public GameObject[] vsSelect2Btns = null;

    /// <summary>
    /// [0] menu (Y), [1] hint (X), [2] undo (B).
    /// </summary>
    public GameObject[] vsDojoBtns = null;

    /// <summary>
    /// [0] menu (Y), [1] pass (X). ActivateButtons restores these only on the human's pair turn.
    /// </summary>
    public GameObject[] vsPairBtns = null;

    public GameObject[] vsTumeBtns = null;

    public GameObject[] vsTesujiBtns = null;

    public GameObject[] vsRoomBtns = null;

    /// <summary>
    /// Runs before Start; registers the singleton and hides the bar until a caller activates it.
    /// </summary>
    void Awake()
    {
        Instance = this;
        // Update compares this alpha with exactly 1.0f, so it is set to that value here; a panel
        // left mid-fade would block all key input.
        gameObject.GetComponent<UIPanel>().alpha = 1.0f;
        // Deactivating here defers Start until the object is first shown again, so the *_Touch
        // fields below stay null until then and OnKeyPress must not run before that.
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Cached "BlockTouch" children of each group root. Their BoxCollider's enabled flag is the
    /// lock OnKeyPress checks first: DeactivateButtons turns it on, ActivateButtons turns it off.
    /// </summary>
    private GameObject btn_VSCPU_Touch = null;
    private GameObject btn_VS2P_Touch = null;
    private GameObject btn_VSCPU_Rating_Touch = null;
    private GameObject btn_VSPAIR_Touch = null;
    private GameObject btn_Replay_Touch = null;
    private GameObject btn_Input_Touch = null;
    private GameObject btn_Select_Touch = null;
    private GameObject btn_Select_02_Touch = null;
    private GameObject btn_Dojo_Touch = null;
    private GameObject btn_Tume_Touch = null;
    private GameObject btn_Tesuji_Touch = null;
    private GameObject btn_Room_Touch = null;
    // Use this for initialization
    void Start()
    {
        // Caches the BlockTouch child of every group once. A group root without such a child makes
        // Find return null and the .gameObject access throw, which stops the rest of Start.
        btn_VSCPU_Touch = btn_VSCPU.transform.Find("BlockTouch").gameObject;
        btn_VS2P_Touch = btn_VS2P.transform.Find("BlockTouch").gameObject;
        btn_VSCPU_Rating_Touch = btn_VSCPU_Rating.transform.Find("BlockTouch").gameObject;
        btn_VSPAIR_Touch = btn_VSPAIR.transform.Find("BlockTouch").gameObject;
        btn_Replay_Touch = btn_Replay.transform.Find("BlockTouch").gameObject;
        btn_Input_Touch = btn_Input.transform.Find("BlockTouch").gameObject;
        btn_Select_Touch = btn_Select.transform.Find("BlockTouch").gameObject;
        btn_Select_02_Touch = btn_Select_02.transform.Find("BlockTouch").gameObject;
        btn_Dojo_Touch = btn_Dojo.transform.Find("BlockTouch").gameObject;
        btn_Tume_Touch = btn_Tume.transform.Find("BlockTouch").gameObject;
        btn_Tesuji_Touch = btn_Tesuji.transform.Find("BlockTouch").gameObject;
        btn_Room_Touch = btn_Room.transform.Find("BlockTouch").gameObject;
        // Clears the replay flag that SetKifuReplaying sets from outside, so a fresh bar does not
        // start locked.
        m_isKifuReplaying = false;
    }

    /// <summary>
    /// Polls keys only when every overlay that owns input is closed. Each check returns early, so
    /// the order only matters for cost; any single open overlay suppresses CheckKeyEvent for this
    /// frame.
    /// </summary>
    void Update()
    {
        if (!isEnableKey) return;

        if (MessageControl.ME.IsActivated())
            return;

        // If alpha isn't enough, can't move.
        if (gameObject.GetComponent<UIPanel>().alpha != 1.0f) return;

        // While the analysis screen is up, keys never reach this class, even though ShowAnalysis
        // sets isEnableKey back to true at its end; touch presses through PressedButton are not
        // stopped by this check.
        if (GameRes.g_GameRes.analysis_Root.activeSelf) 
            return;

        if (GameRes.g_GameRes.ninteijo_Root.activeSelf)
            return;

        // Any child under the game message root counts as a visible message, whatever its state.
        if (GameRes.g_GameRes.gameMes_Root.transform.childCount != 0)
            return;

        if (SavePanelManager.Instance.gameObject.activeSelf)
            return;

        if (OpenPanelManager.Instance.gameObject.activeSelf) 
            return;

        if (GameRes.g_GameRes.loadingObj.activeSelf)
            return;

        if (GameRes.g_GameRes.menu_Root.activeSelf)
            return;

        if (GameRes.g_GameRes.dMenu_Root.activeSelf
            || GameRes.g_GameRes.pMenu_Root.activeSelf
            || GameRes.g_GameRes.pMenuWin_Root.activeSelf)
            return;

        // Inherited dispatcher; OnKeyPress and OnKeyHold below are the overrides it can reach.
        CheckKeyEvent();
    }

    /// <summary>
    /// Held keys are ignored; every action here fires once per press.
    /// </summary>
    public override void OnKeyHold(KEYS key, int nController)
    {
    }

    /// <summary>
    /// Routes one key press to the action of the currently shown group. Each branch first returns
    /// if that group's BlockTouch collider is enabled, i.e. after DeactivateButtons and before
    /// ActivateButtons. Most actions play the click animation on the matching array entry before
    /// doing their work.
    /// </summary>
    public override void OnKeyPress(KEYS key, int nController)
    {
        if (selectedRoot == BUTTON_ROOT.VSCPU)
        {
            bool touchBlock = btn_VSCPU_Touch.GetComponent<BoxCollider>().enabled;
            if (touchBlock)
                return;

            switch (key)
            {
                case KEYS.Y:
                    #region BTN_MENU
                    // Opening the menu clears isEnableKey so the bar ignores keys until something
                    // calls ActivateButtons or ShowSelctedButtonRoot.
                    PlayClickedAnim(vsCpuBtns[1]);
                    GameRes.g_GameRes.menu_Root.SetActive(true);
                    GameRes.g_GameRes.menu_Root.GetComponent<Menu_Root>().OnInitWindow();
                    isEnableKey = false;
                    #endregion
                    break;
                case KEYS.X:
                    #region BTN_HINT
                    PlayClickedAnim(vsCpuBtns[2]);
                    // The animation above plays even when hint is refused in kifu input, pair or
                    // rating mode.
                    if (Global.IsKifuInput()
                        || Global.IsPairMode()
                        || Global.IsRatingMode())
                        return;

                    // A hint is requested only when both engine checks return 0; any other value
                    // drops the press without feedback.
                    if ((GameEngine.IsKomaPickked() == 0)
                        && (Game.GameEngine.MM_IsOtherMoving() == 0))
                        GameEngine.OnHint();
                    #endregion
                    break;
                case KEYS.B:
                case KEYS.ALT_B:
                    #region BTN_MATA
                    if (btn_VSCPU_Touch.GetComponent<BoxCollider>().enabled)
                    {
                        GameRes.g_GameRes.CancelKoma(true);
                        return;
                    }
                    PlayClickedAnim(vsCpuBtns[3]);
                    GameEngine.onMataBtnClicked();
                    #endregion
                    break;
                case KEYS.L:
                    #region BTN_ANALYZE
                    {
                        // Keys go off for the duration of the ShowAnalysis coroutine, which waits
                        // 0.3 s and turns them back on at its end; the read-aloud sound is stopped
                        // first.
                        isEnableKey = false;
                        PlayClickedAnim(vsCpuBtns[0]);
                        GameEngine.PlayEM(GameEngine.WSD_SE_SYOGI_SET);
                        ShogiYomiage.Instance.YomiAgeSoundStop();
                        StartCoroutine(ShowAnalysis());
                    }
                    #endregion
                    break;
                default:
                    break;
            }
        }
        else if (selectedRoot == BUTTON_ROOT.VS2P)
        {
            // 2P group: same lock, then a per-controller filter before the actions.
            bool touchBlock = btn_VS2P_Touch.GetComponent<BoxCollider>().enabled;
            if (touchBlock)
                return;

            int nStatus = 0;
            // Only the return value is used; it must equal 2 for the controller filter below to
            // apply.
            int ret = ShogiDXLib.DoSS_GetStatus(ref nStatus);
            // In a controller-vs-controller 2P game, a press is accepted only from the side to
            // move: controller number must equal the turn value plus one. Example: turn 0 lets
            // only controller 1 through, turn 1 only controller 2. If any of the four conditions
            // fails, every controller is accepted.
            if (Global.Is2PGame()
                && Global.IsVSController()
                && ret == 2 
                && (nController != (int)GameEngine.MM_GetTurn_1P2P() + 1))
                return;
 
            Debug.Log("KeyPressed VS2P : 2P=" + Global.Is2PGame() + ", status=" + ret + ", controller=" + nController + ", turn=" + GameEngine.MM_GetTurn_1P2P());

            switch (key)
            {
                case KEYS.Y:
                    #region BTN_MENU
                    {
                        // Indices are shifted compared with vsCpuBtns because this group has no
                        // analysis button.
                        PlayClickedAnim(vs2PBtns[0]);
                        GameRes.g_GameRes.menu_Root.SetActive(true);
                        GameRes.g_GameRes.menu_Root.GetComponent<Menu_Root>().OnInitWindow();
                        isEnableKey = false;
                    }
                    #endregion
                    break;
                case KEYS.X:
                    #region BTN_HINT
                    {
                        PlayClickedAnim(vs2PBtns[1]);
                        if (Global.IsKifuInput()
                            || Global.IsPairMode()
                            || Global.IsRatingMode())
                            return;

                        if ((GameEngine.IsKomaPickked() == 0)
                            && (Game.GameEngine.MM_IsOtherMoving() == 0))
                            GameEngine.OnHint();
                    }
                    #endregion
                    break;
                case KEYS.B:
                case KEYS.ALT_B:
                    #region BTN_MATA
                    if (btn_VS2P_Touch.GetComponent<BoxCollider>().enabled)
                    {
                        GameRes.g_GameRes.CancelKoma(true);
                        return;
                    }
                    PlayClickedAnim(vs2PBtns[2]);
                    GameEngine.onMataBtnClicked();
                    #endregion
                    break;
                default:
                    break;
            }
        }
        else if(selectedRoot == ControlButton_Root.BUTTON_ROOT.INPUT)
        {
            bool touchBlock = btn_Input_Touch.GetComponent<BoxCollider>().enabled;
            if (touchBlock)
                return;

            switch (key)
            {
                case KEYS.Y:
                    #region BTN_MENU
                    PlayClickedAnim(vsInputBtns[0]);
                    GameRes.g_GameRes.menu_Root.SetActive(true);
                    // Kifu input uses its own menu layout.
                    GameRes.g_GameRes.menu_Root.GetComponent<Menu_Root>().OnInitWindowForKifuInput();
                    isEnableKey = false;
                    #endregion
                    break;
                case KEYS.B:
                case KEYS.ALT_B:
                    #region BTN_BACK
                    if (btn_Input_Touch.GetComponent<BoxCollider>().enabled)
                    {
                        GameRes.g_GameRes.CancelKoma(true);
                        return;
                    }
                    PlayClickedAnim(vsInputBtns[1]);
                    GameEngine.onMataBtnClicked();
                    #endregion
                    break;

                default:
                    break;
            }
        }
        else if(selectedRoot == ControlButton_Root.BUTTON_ROOT.REPLAY)
        {
            // DeactivateButtons never enables this group's BlockTouch collider, so during
            // automatic replay this check lets keys through and the per-key flag checks below do
            // the blocking.
            bool touchBlock = btn_Replay_Touch.GetComponent<BoxCollider>().enabled;
            if (touchBlock)
                return;

            switch (key)
            {
                // Menu, start, analysis and cursor keys all refuse while either replay flag is
                // set; B is the one key left active so playback can be stopped.
                case KEYS.Y:
                    {
                        // 自動再生中は押せないように
                        if (m_isKifuAutoReplaying || IsKifuReplaying())
                            return;

                        #region BTN_MENU
                        PlayClickedAnim(vsReplayBtns[1]);
                        GameRes.g_GameRes.menu_Root.SetActive(true);
                        // The same Replay group serves both modes, so the menu layout is chosen
                        // from the stored game mode.
                        if (Global.g_userInfo.GetGameMode() == Global.GAME_MODE.MODE_KIFU_INPUT)
                            GameRes.g_GameRes.menu_Root.GetComponent<Menu_Root>().OnInitWindowForKifuInput();
                        else
                            GameRes.g_GameRes.menu_Root.GetComponent<Menu_Root>().OnInitWindow();
                        isEnableKey = false;
                        #endregion
                    }
                    break;
                case KEYS.B:
                case KEYS.ALT_B:
                    #region BTN_BACK
                    {
                        // Stops playback immediately, unlike the touch pause which waits 0.3 s in
                        // StopReplay. The handle is nulled so a later StartReplay does not stop a
                        // finished coroutine.
                        PlayClickedAnim(vsReplayBtns[2]);
                        GameEngine.PlayEM(GameEngine.WSD_SE_SYOGI_CANCEL);
                        if (null != GameRes.g_GameRes.cReplay)
                            StopCoroutine(GameRes.g_GameRes.cReplay);
                        GameRes.g_GameRes.cReplay = null;
                        // Restores the Replay buttons and clears m_isKifuAutoReplaying.
                        ActivateButtons();
                    }
                    #endregion
                    break;
                case KEYS.A:
                case KEYS.ALT_A:
                    {
                        // 自動再生中は押せないように
                        if (m_isKifuAutoReplaying || IsKifuReplaying())
                            return;

                        PlayClickedAnim(vsReplayBtns[3]);
                        GameEngine.PlayEM(GameEngine.WSD_SE_SYOGI_SET);
                        // The start button object is passed so StartReplay can disable its
                        // collider once playback begins.
                        StartCoroutine(StartReplay(vsReplayBtns[3]));                       
                    }
                    break;
                case KEYS.L:
                    {
                        // 自動再生中は押せないように
                        if (m_isKifuAutoReplaying || IsKifuReplaying())
                            return;

                        // Keys are off until ShowAnalysis finishes.
                        isEnableKey = false;
                        GameEngine.PlayEM(GameEngine.WSD_SE_SYOGI_SET);
                        PlayClickedAnim(vsReplayBtns[0]);
                        StartCoroutine(ShowAnalysis());
                    }
                    break;
                
                // Cursor keys map to engine controller codes; the touch path uses the same codes
                // for movePrev/moveNext/moveFirst/moveLast.
                case KEYS.UP:
                case KEYS.ALT_UP:
                    {
                        // 自動再生中は押せないように
                        if (m_isKifuAutoReplaying || IsKifuReplaying())
                            return;

                        PlayClickedAnim(vsReplayBtns[7]);
                        GameEngine.OnController((int)GameEngine.CONTROLLER.CO_UP, true);
                    }
                    break;
                case KEYS.DOWN:
                case KEYS.ALT_DOWN:
                    {
                        // 自動再生中は押せないように
                        if (m_isKifuAutoReplaying || IsKifuReplaying())
                            return;

                        PlayClickedAnim(vsReplayBtns[6]);
                        GameEngine.OnController((int)GameEngine.CONTROLLER.CO_DOWN, true);
                    }
                    break;
                case KEYS.LEFT:
                case KEYS.ALT_LEFT:
                    {
                        // 自動再生中は押せないように
                        if (m_isKifuAutoReplaying || IsKifuReplaying())
                            return;

                        PlayClickedAnim(vsReplayBtns[5]);
                        GameEngine.OnController((int)GameEngine.CONTROLLER.CO_LEFT, true);
                    }
                    break;
                case KEYS.RIGHT:
                case KEYS.ALT_RIGHT:
                    {
                        // 自動再生中は押せないように
                        if (m_isKifuAutoReplaying || IsKifuReplaying())
                            return;

                        PlayClickedAnim(vsReplayBtns[4]);
                        GameEngine.OnController((int)GameEngine.CONTROLLER.CO_RIGHT, true);
                    }
                    break;
                default:
                    break;
            }
        }
        else if(selectedRoot == BUTTON_ROOT.SELECT)
        {
            // Select group (end of a game): A continues into review, B returns to the main menu.
            bool touchBlock = btn_Select_Touch.GetComponent<BoxCollider>().enabled;
            if (touchBlock)
                return;

            switch (key)
            {
                case KEYS.A:
                case KEYS.ALT_A:
                    #region BTN_SELECT
                    {
                        // Nothing happens, not even a sound, unless the game can continue.
                        if (!Global.IsContinueGame())
                            return;
                        GameEngine.PlayEM(GameEngine.WSD_SE_SYOGI_SET);
                        // A non-zero replay mode restarts through the engine; otherwise the
                        // finished game's state is saved before stopping it, and the Replay group
                        // is shown.
                        if (GameEngine.m_bKifuReplayMode != 0)
                        {
                            GameEngine.OnRestart();
                        }
                        else
                        {
                            // 前回の対局状態を保存
                            GameEngine.SetGameState();
                            GameEngine.OnGameStop(false, false);
                            // Showing the Replay group resets selectedRoot, so later keys go to
                            // the REPLAY branch.
                            ShowSelctedButtonRoot(ControlButton_Root.BUTTON_ROOT.REPLAY);
                        }
                    }
                    #endregion
                    break;
                case KEYS.B:
                case KEYS.ALT_B:
                    #region BTN_BACK
                    PlayClickedAnim(vsSelectBtns[0]);
                    // The auto-replay timer is killed first so it cannot fire after leaving the
                    // board.
                    GameEngine.KillTimer(GameEngine.TimeReplay.TV_AUTO_REPLAY);
                    // Buttons vanish after 0.2 s and the board after 0.5 s while the window switch
                    // happens now, letting the click animation and the transition overlap.
                    StartCoroutine(HideAllButtons(0.2f));
                    GameEngine.ResetTimeCount();
                    StartCoroutine(HideGameBoard(0.5f));
                    ShogiWndMgr.Instance.SwitchWindow(1, (int)ShogiWndMgr.APP_WND_ID.APP_WND_MAINMENU);
                    #endregion
                    break;
                default:
                    break;
            }
        }
        else if(selectedRoot == ControlButton_Root.BUTTON_ROOT.DOJO)
        {
            // Dojo group mirrors the VSCPU layout without analysis: [0] menu, [1] hint, [2] undo.
            bool touchBlock = btn_Dojo_Touch.GetComponent<BoxCollider>().enabled;
            if (touchBlock)
                return;

            switch (key)
            {
                case KEYS.Y:
                    #region BTN_MENU
                    PlayClickedAnim(vsDojoBtns[0]);
                    GameRes.g_GameRes.menu_Root.SetActive(true);
                    GameRes.g_GameRes.menu_Root.GetComponent<Menu_Root>().OnInitWindowForDojo();
                    isEnableKey = false;
                    #endregion
                    break;
                case KEYS.X:
                    #region BTN_HINT
                    PlayClickedAnim(vsDojoBtns[1]);
                    if (Global.IsKifuInput()
                            || Global.IsPairMode()
                            || Global.IsRatingMode())
                        return;

                    if ((GameEngine.IsKomaPickked() == 0)
                        && (Game.GameEngine.MM_IsOtherMoving() == 0))
                        GameEngine.OnHint();
                    #endregion
                    break;
                case KEYS.B:
                case KEYS.ALT_B:
                    #region BTN_MATA
                    if (btn_Dojo_Touch.GetComponent<BoxCollider>().enabled)
                    {
                        GameRes.g_GameRes.CancelKoma(true);
                        return;
                    }
                    PlayClickedAnim(vsDojoBtns[2]);
                    GameEngine.onMataBtnClicked();
                    #endregion
                    break;
                default:
                    break;
            }
        }
        else if(selectedRoot == ControlButton_Root.BUTTON_ROOT.VSCPU_RATING)
        {
            bool touchBlock = btn_VSCPU_Rating_Touch.GetComponent<BoxCollider>().enabled;
            if (touchBlock)
                return;

            switch (key)
            {
                case KEYS.Y:
                    #region VSCPU_Rating BTN_MENU
                    PlayClickedAnim(vsCpuRatingBtns[0]);
                    GameRes.g_GameRes.menu_Root.SetActive(true);
                    // Rating and pair games reuse the Dojo menu layout.
                    GameRes.g_GameRes.menu_Root.GetComponent<Menu_Root>().OnInitWindowForDojo();
                    isEnableKey = false;
                    #endregion
                    break;
                case KEYS.B:
                case KEYS.ALT_B:
                    #region VSCPU_Rating BTN_MATA(disabled)
                    // In rating play B only cancels the piece in hand; undo is not offered.
                    GameRes.g_GameRes.CancelKoma(true);
                    #endregion
                    break;
                default:
                    break;
            }
        }
        else if(selectedRoot == ControlButton_Root.BUTTON_ROOT.VSPAIR)
        {
            // Pair group: menu, and a pass that hands the move to the partner.
            bool touchBlock = btn_VSPAIR_Touch.GetComponent<BoxCollider>().enabled;
            if (touchBlock)  
                return;

            switch (key)
            {
                case KEYS.Y:
                    #region VSPair BTN_MENU
                    PlayClickedAnim(vsPairBtns[0]);
                    GameRes.g_GameRes.menu_Root.SetActive(true);
                    GameRes.g_GameRes.menu_Root.GetComponent<Menu_Root>().OnInitWindowForDojo();
                    isEnableKey = false;
                    #endregion
                    break;
                case KEYS.X:
                    #region VSPair BTN_PASS
                    // Pass is ignored outside pair mode, before any animation or sound.
                    if (!Global.IsPairMode())
                        return;
                    PlayClickedAnim(vsPairBtns[1]);
                    GameEngine.PlayEM(GameEngine.WSD_SE_SYOGI_SET);
                    // As with hint, the pass is sent only when no piece is held and nothing else
                    // is moving.
                    if ((GameEngine.IsKomaPickked() == 0)
                        && (Game.GameEngine.MM_IsOtherMoving() == 0))
                        GameEngine.OnPairFriendThink_InMyTurn();
                    #endregion
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Coroutine overload: waits the given seconds in game time, then hides everything.
    /// </summary>
    public IEnumerator HideAllButtons(float delay)
    {
        yield return new WaitForSeconds(delay);
        HideAllButtons();
    }

    /// <summary>
    /// Hides every direct child of the bar and turns keys off; selectedRoot is left unchanged.
    /// </summary>
    public void HideAllButtons()
    {
        isEnableKey = false;
        for (int i = 0; i < transform.childCount; ++i)
            transform.GetChild(i).gameObject.SetActive(false);
    }

    /// <summary>
    /// テンキーの有無によって、矢印放送ボタンの種類を変える
    /// </summary>
    /// <param name="btnRoot"></param>
    public void ChangeControlBtnTextrure(BUTTON_ROOT btnRoot)
    {
        // Picks between two texture sets depending on whether left/right keypad buttons exist; the
        // btnRoot argument does not affect the choice. Only vs2PBtns[0..2] and vsReplayBtns[1..3]
        // are retextured.
        if(IsExistLeftRightKeyPad())
        {
            // Paths ending in _2P are used when the keypad check is true.
            vs2PBtns[0].GetComponent<UITexture>().mainTexture = Resources.Load("UI/COMMON/COMN_btnC_11_2P") as Texture;
            vs2PBtns[1].GetComponent<UITexture>().mainTexture = Resources.Load("UI/COMMON/COMN_btnC_10_2P") as Texture;
            vs2PBtns[2].GetComponent<UITexture>().mainTexture = Resources.Load("UI/COMMON/COMN_btnC_09_2P") as Texture;

            vsReplayBtns[1].GetComponent<UITexture>().mainTexture = Resources.Load("UI/COMMON/COMN_btnC_11_2P") as Texture;
            vsReplayBtns[2].GetComponent<UITexture>().mainTexture = Resources.Load("UI/COMMON/COMN_btnC_18_2P") as Texture;
            vsReplayBtns[3].GetComponent<UITexture>().mainTexture = Resources.Load("UI/COMMON/COMN_btnC_17_2P") as Texture;
        }
        else
        {
            vs2PBtns[0].GetComponent<UITexture>().mainTexture = Resources.Load("UI/COMMON/COMN_btnC_11") as Texture;
            vs2PBtns[1].GetComponent<UITexture>().mainTexture = Resources.Load("UI/COMMON/COMN_btnC_10") as Texture;
            vs2PBtns[2].GetComponent<UITexture>().mainTexture = Resources.Load("UI/COMMON/COMN_btnC_09") as Texture;

            vsReplayBtns[1].GetComponent<UITexture>().mainTexture = Resources.Load("UI/COMMON/COMN_btnC_11") as Texture;
            vsReplayBtns[2].GetComponent<UITexture>().mainTexture = Resources.Load("UI/COMMON/COMN_btnC_18") as Texture;
            vsReplayBtns[3].GetComponent<UITexture>().mainTexture = Resources.Load("UI/COMMON/COMN_btnC_17") as Texture;
        }
    }
    /// <summary>
    /// Makes btnRoot the only visible group and enables keys. The visual state of its buttons is
    /// not reset here; a group dimmed by DeactivateButtons stays dimmed until ActivateButtons runs.
    /// </summary>
    public void ShowSelctedButtonRoot(BUTTON_ROOT btnRoot)
    {
        // Hiding first means at most one group is active afterwards, since the switch below turns
        // on a single root.
        HideAllButtons();
        selectedRoot = btnRoot;
        ChangeControlBtnTextrure(btnRoot);
        // Keys come on even for NONE or while a message is shown; Update and PressedButton still
        // apply their own overlay checks.
        isEnableKey = true;
        switch (btnRoot)
        {
            case BUTTON_ROOT.VSCPU: btn_VSCPU.SetActive(true); break;
            case BUTTON_ROOT.VS2P: btn_VS2P.SetActive(true); break;
            case BUTTON_ROOT.VSCPU_RATING: btn_VSCPU_Rating.SetActive(true); break;
            case BUTTON_ROOT.VSPAIR: btn_VSPAIR.SetActive(true); break;
            case BUTTON_ROOT.REPLAY: btn_Replay.SetActive(true); break;
            case BUTTON_ROOT.INPUT: btn_Input.SetActive(true); break;
            case BUTTON_ROOT.SELECT: btn_Select.SetActive(true); break;
            case BUTTON_ROOT.SELECT_02: btn_Select_02.SetActive(true); break;
            case BUTTON_ROOT.ROOM: btn_Room.SetActive(true); break;
            case BUTTON_ROOT.TUME: btn_Tume.SetActive(true); break;
            case BUTTON_ROOT.TESUJI: btn_Tesuji.SetActive(true); break;
            case BUTTON_ROOT.DOJO: btn_Dojo.SetActive(true); break;
        }
    }

    /// <summary>
    /// Dims the current group (scale 0.95, alpha 0.5) and locks it by enabling its BlockTouch
    /// collider. enableKey defaults to false; StartReplay passes true so B can still stop playback.
    /// </summary>
    public void DeactivateButtons(bool enableKey = false)
    {
        isEnableKey = enableKey;

        // Tsume and tesuji screens keep their own key flag; it is synced only while that screen is
        // active and the matching mode is on.
        if (TR_Root.Instance.gameObject.activeSelf && Global.IsTumeMode())
            TR_Root.Instance.isEnableKey = enableKey;
        if(TS_Root.Instance.gameObject.activeSelf && Global.IsTesujiMode())
            TS_Root.Instance.isEnableKey = enableKey;

        switch(selectedRoot)
        {
            case BUTTON_ROOT.VSCPU:
                {
                    for (int i = 0; i < vsCpuBtns.Length; ++i)
                    {
                        // All buttons of the group are dimmed by the same amount; ActivateButtons
                        // reverses it to scale 1 and alpha 1.
                        vsCpuBtns[i].transform.localScale = Vector3.one * 0.95f;
                        vsCpuBtns[i].GetComponent<UITexture>().alpha = 0.5f;
                    }  
                    btn_VSCPU.transform.Find("BlockTouch").GetComponent<BoxCollider>().enabled = true;
                }
                break;
            case BUTTON_ROOT.VS2P:
                {
                    for(int i = 0; i < vs2PBtns.Length; ++i)
                    {
                        vs2PBtns[i].transform.localScale = Vector3.one * 0.95f;
                        vs2PBtns[i].GetComponent<UITexture>().alpha = 0.5f;
                    }
                    btn_VS2P.transform.Find("BlockTouch").GetComponent<BoxCollider>().enabled = true;
                }
                break;
            case BUTTON_ROOT.VSCPU_RATING:
                {
                    for (int i = 0; i < vsCpuRatingBtns.Length; ++i)
                    {
                        vsCpuRatingBtns[i].transform.localScale = Vector3.one * 0.95f;
                        vsCpuRatingBtns[i].GetComponent<UITexture>().alpha = 0.5f;
                    }
                    btn_VSCPU_Rating.transform.Find("BlockTouch").GetComponent<BoxCollider>().enabled = true;
                }
                break;
            case BUTTON_ROOT.VSPAIR:
                {
                    for (int i = 0; i < vsPairBtns.Length; ++i)
                    {
                        vsPairBtns[i].transform.localScale = Vector3.one * 0.95f;
                        vsPairBtns[i].GetComponent<UITexture>().alpha = 0.5f;
                    }
                    btn_VSPAIR.transform.Find("BlockTouch").GetComponent<BoxCollider>().enabled = true;
                }
                break;
            case BUTTON_ROOT.REPLAY:
                {
                    // Replay is locked per button instead of through BlockTouch: every button
                    // except index 2 (back/pause) is dimmed and loses its collider, and index 2 is
                    // made fully usable so playback can be stopped by touch.
                    for (int i = 0; i < vsReplayBtns.Length; ++i)
                    {
                        if (i != 2)
                        {
                            vsReplayBtns[i].transform.localScale = Vector3.one * 0.95f;
                            vsReplayBtns[i].GetComponent<UITexture>().alpha = 0.5f;
                            vsReplayBtns[i].GetComponent<BoxCollider>().enabled = false;
                        }
                        else
                        {
                            vsReplayBtns[i].transform.localScale = Vector3.one;
                            vsReplayBtns[i].GetComponent<UITexture>().alpha = 1.0f;
                            vsReplayBtns[i].GetComponent<BoxCollider>().enabled = true;
                        }
                    }
                }
                break;
            case BUTTON_ROOT.INPUT:
                {
                    for (int i = 0; i < vsInputBtns.Length; ++i)
                    {
                        vsInputBtns[i].transform.localScale = Vector3.one * 0.95f;
                        vsInputBtns[i].GetComponent<UITexture>().alpha = 0.5f;
                    }
                    btn_Input.transform.Find("BlockTouch").GetComponent<BoxCollider>().enabled = true;
                }
                break;
            case BUTTON_ROOT.SELECT:
                {
                    for (int i = 0; i < vsSelectBtns.Length; ++i)
                    {
                        vsSelectBtns[i].transform.localScale = Vector3.one * 0.95f;
                        vsSelectBtns[i].GetComponent<UITexture>().alpha = 0.5f;
                    }
                    btn_Select.transform.Find("BlockTouch").GetComponent<BoxCollider>().enabled = true;
                }
                break;
            case BUTTON_ROOT.SELECT_02:
                {
                    for (int i = 0; i < vsSelect2Btns.Length; ++i)
                    {
                        vsSelect2Btns[i].transform.localScale = Vector3.one * 0.95f;
                        vsSelect2Btns[i].GetComponent<UITexture>().alpha = 0.5f;
                    }
                    btn_Select_02.transform.Find("BlockTouch").GetComponent<BoxCollider>().enabled = true;
                }
                break;
            case BUTTON_ROOT.ROOM:
                {
                    for (int i = 0; i < vsRoomBtns.Length; ++i)
                    {
                        vsRoomBtns[i].transform.localScale = Vector3.one * 0.95f;
                        vsRoomBtns[i].GetComponent<UITexture>().alpha = 0.5f;
                    }
                    btn_Room.transform.Find("BlockTouch").GetComponent<BoxCollider>().enabled = true;
                }
                break;
            case BUTTON_ROOT.TUME:
                {
                    for (int i = 0; i < vsTumeBtns.Length; ++i)
                    {
                        vsTumeBtns[i].transform.localScale = Vector3.one * 0.95f;
                        vsTumeBtns[i].GetComponent<UITexture>().alpha = 0.5f;
                    }
                    btn_Tume.transform.Find("BlockTouch").GetComponent<BoxCollider>().enabled = true;
                }
                break;
            case BUTTON_ROOT.TESUJI:
                {
                    for (int i = 0; i < vsTesujiBtns.Length; ++i)
                    {
                        vsTesujiBtns[i].transform.localScale = Vector3.one * 0.95f;
                        vsTesujiBtns[i].GetComponent<UITexture>().alpha = 0.5f;
                    }
                    btn_Tesuji.transform.Find("BlockTouch").GetComponent<BoxCollider>().enabled = true;
                }
                break;
            case BUTTON_ROOT.DOJO:
                {
                    for (int i = 0; i < vsDojoBtns.Length; ++i)
                    {
                        vsDojoBtns[i].transform.localScale = Vector3.one * 0.95f;
                        vsDojoBtns[i].GetComponent<UITexture>().alpha = 0.5f;
                    }
                    btn_Dojo.transform.Find("BlockTouch").GetComponent<BoxCollider>().enabled = true;
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Undoes DeactivateButtons for the current group. Keys come back only when no message is
    /// shown, but the visuals and BlockTouch collider are restored in any case.
    /// </summary>
    public void ActivateButtons()
    {
        if (!MessageControl.ME.IsActivated())
        {
            isEnableKey = true;

            if (TR_Root.Instance.gameObject.activeSelf && Global.IsTumeMode())
                TR_Root.Instance.isEnableKey = isEnableKey;
            if (TS_Root.Instance.gameObject.activeSelf && Global.IsTesujiMode())
                TS_Root.Instance.isEnableKey = isEnableKey;
        }

        // No default case, so NONE changes only the key flags above.
        switch(selectedRoot)
        {
            case BUTTON_ROOT.VSCPU:
                {
                    for (int i = 0; i < vsCpuBtns.Length; ++i)
                    {
                        vsCpuBtns[i].transform.localScale = Vector3.one ;
                        vsCpuBtns[i].GetComponent<UITexture>().alpha = 1.0f;
                    }
                    btn_VSCPU.transform.Find("BlockTouch").GetComponent<BoxCollider>().enabled = false;
                }
                break;
            case BUTTON_ROOT.VS2P:
                {
                    for (int i = 0; i < vs2PBtns.Length; ++i)
                    {
                        vs2PBtns[i].transform.localScale = Vector3.one;
                        vs2PBtns[i].GetComponent<UITexture>().alpha = 1.0f;
                    }
                    btn_VS2P.transform.Find("BlockTouch").GetComponent<BoxCollider>().enabled = false;
                }
                break;
            case BUTTON_ROOT.VSCPU_RATING:
                {
                    for (int i = 0; i < vsCpuRatingBtns.Length; ++i)
                    {
                        vsCpuRatingBtns[i].transform.localScale = Vector3.one;
                        vsCpuRatingBtns[i].GetComponent<UITexture>().alpha = 1.0f;
                    }
                    btn_VSCPU_Rating.transform.Find("BlockTouch").GetComponent<BoxCollider>().enabled = false;
                }
                break;
            // Outside the human's pair turn the buttons stay as they were, so a group dimmed by
            // DeactivateButtons remains locked while the partner moves.
            case BUTTON_ROOT.VSPAIR:
                {
                    // コントロールボタンのパス制御
                    if (Global.IsPairMode() 
                        && (GameEngine.MM_GetPairTurn() == GameEngine.MM_PAIR_TURN.ID_PAIR_TURN_HUMAN))
                    {
                        for (int i = 0; i < vsPairBtns.Length; ++i)
                        {
                            vsPairBtns[i].transform.localScale = Vector3.one;
                            vsPairBtns[i].GetComponent<UITexture>().alpha = 1.0f;
                        }
                        btn_VSPAIR.transform.Find("BlockTouch").GetComponent<BoxCollider>().enabled = false;
                    }
                }
                break;
            case BUTTON_ROOT.REPLAY:
                {
                    // All Replay buttons are first made usable, then index 2 (pause) is dimmed and
                    // its collider turned off, since nothing is playing.
                    for (int i = 0; i < vsReplayBtns.Length; ++i)
                    {
                        vsReplayBtns[i].transform.localScale = Vector3.one;
                        vsReplayBtns[i].GetComponent<UITexture>().alpha = 1.0f;
                        vsReplayBtns[i].GetComponent<BoxCollider>().enabled = true;
                    }

                    vsReplayBtns[2].transform.localScale = new Vector3(0.95f, 0.95f, 0.95f);
                    vsReplayBtns[2].GetComponent<BoxCollider>().enabled = false;
                    vsReplayBtns[2].GetComponent<UITexture>().alpha = 0.5f;

                    // ボタン制御下でなくなったので再生フラグを明示的にfalseにする
                    m_isKifuAutoReplaying = false;
                }
                break;
            case BUTTON_ROOT.INPUT:
                {
                    for (int i = 0; i < vsInputBtns.Length; ++i)
                    {
                        vsInputBtns[i].transform.localScale = Vector3.one;
                        vsInputBtns[i].GetComponent<UITexture>().alpha = 1.0f;
                    }
                    btn_Input.transform.Find("BlockTouch").GetComponent<BoxCollider>().enabled = false;
                }
                break;
            case BUTTON_ROOT.SELECT:
                {
                    for (int i = 0; i < vsSelectBtns.Length; ++i)
                    {
                        vsSelectBtns[i].transform.localScale = Vector3.one;
                        // Child 0 of each Select button is made invisible (alpha 0) while the
                        // button itself returns to full alpha.
                        vsSelectBtns[i].transform.GetChild(0).gameObject.GetComponent<UITexture>().alpha = 0.0f;
                        vsSelectBtns[i].GetComponent<UITexture>().alpha = 1.0f;
                    }
                    btn_Select.transform.Find("BlockTouch").GetComponent<BoxCollider>().enabled = false;
                }
                break;
            case BUTTON_ROOT.SELECT_02:
                {
                    for (int i = 0; i < vsSelect2Btns.Length; ++i)
                    {
                        vsSelect2Btns[i].transform.localScale = Vector3.one;
                        vsSelect2Btns[i].GetComponent<UITexture>().alpha = 1.0f;
                    }
                    btn_Select_02.transform.Find("BlockTouch").GetComponent<BoxCollider>().enabled = false;
                }
                break;
            case BUTTON_ROOT.ROOM:
                {
                    for (int i = 0; i < vsRoomBtns.Length; ++i)
                    {
                        vsRoomBtns[i].transform.localScale = Vector3.one;
                        vsRoomBtns[i].GetComponent<UITexture>().alpha = 1.0f;
                    }
                    btn_Room.transform.Find("BlockTouch").GetComponent<BoxCollider>().enabled = false;
                }
                break;
            case BUTTON_ROOT.TUME:
                {
                    for (int i = 0; i < vsTumeBtns.Length; ++i)
                    {
                        vsTumeBtns[i].transform.localScale = Vector3.one;
                        vsTumeBtns[i].GetComponent<UITexture>().alpha = 1.0f;
                    }
                    btn_Tume.transform.Find("BlockTouch").GetComponent<BoxCollider>().enabled = false;
                }
                break;
            case BUTTON_ROOT.TESUJI:
                {
                    for (int i = 0; i < vsTesujiBtns.Length; ++i)
                    {
                        vsTesujiBtns[i].transform.localScale = Vector3.one;
                        vsTesujiBtns[i].GetComponent<UITexture>().alpha = 1.0f;
                    }
                    btn_Tesuji.transform.Find("BlockTouch").GetComponent<BoxCollider>().enabled = false;
                }
                break;
            case BUTTON_ROOT.DOJO:
                {
                    for (int i = 0; i < vsDojoBtns.Length; ++i)
                    {
                        vsDojoBtns[i].transform.localScale = Vector3.one;
                        vsDojoBtns[i].GetComponent<UITexture>().alpha = 1.0f;
                    }
                    btn_Dojo.transform.Find("BlockTouch").GetComponent<BoxCollider>().enabled = false;
                }
                break;
        }
    }

    /// <summary>
    /// Touch entry point, given the pressed button object. It checks a shorter list of overlays
    /// than Update (no panel alpha, analysis, certificate, message-child or save/open checks). It
    /// then dispatches first on the parent group's object name and then on the button's own name.
    /// </summary>
    public void PressedButton(GameObject obj)
    {
        if (!isEnableKey)
            return;

        if (MessageControl.ME.IsActivated())
            return;

        if (GameRes.g_GameRes.loadingObj.activeSelf)
            return;

        if (GameRes.g_GameRes.menu_Root.activeSelf)
            return;

        if (GameRes.g_GameRes.dMenu_Root.activeSelf
            || GameRes.g_GameRes.pMenu_Root.activeSelf
            || GameRes.g_GameRes.pMenuWin_Root.activeSelf)
            return;

        // The click animation plays for any button that passes the gates, before its name is known
        // to match a case.
        PlayClickedAnim(obj);

        switch (obj.transform.parent.name)
        {
            case "btn_VSCPU":
                {
                    switch (obj.name)
                    {
                        case "btn_showAnalysis":
                            {
                                isEnableKey = false;
                                GameEngine.PlayEM(GameEngine.WSD_SE_SYOGI_SET);
                                ShogiYomiage.Instance.YomiAgeSoundStop();
                                StartCoroutine(ShowAnalysis());
                            }
                            break;
                        // In this path opening the menu leaves isEnableKey unchanged; in the key
                        // path it is cleared.
                        case "btn_menu":
                            {
                                GameRes.g_GameRes.menu_Root.SetActive(true);
                                GameRes.g_GameRes.menu_Root.GetComponent<Menu_Root>().OnInitWindow();
                            }
                            break;
                        case "btn_hint":
                            {
                                if (Global.IsKifuInput()
                                    || Global.IsPairMode()
                                    || Global.IsRatingMode())
                                    return;

                                if ((GameEngine.IsKomaPickked() == 0)
                                && (Game.GameEngine.MM_IsOtherMoving() == 0))
                                    GameEngine.OnHint();
                            }
                            break;
                        case "btn_mata":
                            {
                                GameEngine.onMataBtnClicked();
                            }
                            break;
                        default:
                            break;
                    }
                }
                break;
            case "btn_VS2P":
                {
                    switch (obj.name)
                    {
                        case "btn_menu":
                            {
                                GameRes.g_GameRes.menu_Root.SetActive(true);
                                GameRes.g_GameRes.menu_Root.GetComponent<Menu_Root>().OnInitWindow();
                            }
                            break;
                        case "btn_hint":
                            {
                                if (Global.IsKifuInput()
                                    || Global.IsPairMode()
                                    || Global.IsRatingMode())
                                    return;

                                if ((GameEngine.IsKomaPickked() == 0)
                                && (Game.GameEngine.MM_IsOtherMoving() == 0))
                                    GameEngine.OnHint();
                            }
                            break;
                        case "btn_mata":
                            {
                                GameEngine.onMataBtnClicked();
                            }
                            break;
                        default:
                            break;
                    }
                }
                break;
            case "btn_VSCPU_Rating":
                {
                    switch (obj.name)
                    {
                        case "btn_menu":
                            {
                                // Cleared before opening the rating menu.
                                GameEngine.m_bShowJongjok = 0;
                                GameRes.g_GameRes.menu_Root.SetActive(true);
                                GameRes.g_GameRes.menu_Root.GetComponent<Menu_Root>().OnInitWindowForDojo();
                            }
                            break;
                        default:
                            break;
                    }
                }
                break;
            case "btn_VSPAIR":
                {
                    switch(obj.name)
                    {
                        case "btn_menu":
                            {
                                GameRes.g_GameRes.menu_Root.SetActive(true);
                                GameRes.g_GameRes.menu_Root.GetComponent<Menu_Root>().OnInitWindowForDojo();
                            }
                            break;
                        case "btn_pass":
                            {
                                // Pass is silent outside pair mode; inside, the sound plays even
                                // when the engine check below refuses.
                                if (!Global.IsPairMode())
                                    return;
                                GameEngine.PlayEM(GameEngine.WSD_SE_SYOGI_SET);
                                if ((GameEngine.IsKomaPickked() == 0)
                                    && (Game.GameEngine.MM_IsOtherMoving() == 0))
                                    GameEngine.OnPairFriendThink_InMyTurn();
                            }
                            break;
                        default:
                            break;
                    }
                }
                break;
            case "btn_Replay":
                {
                    switch (obj.name)
                    {
                        case "btn_showAnalysis":
                            {
                                isEnableKey = false;
                                GameEngine.PlayEM(GameEngine.WSD_SE_SYOGI_SET);
                                StartCoroutine(ShowAnalysis());
                            }
                            break;
                        case "btn_menu":
                            {
                                GameRes.g_GameRes.menu_Root.SetActive(true);
                                if (Global.g_userInfo.GetGameMode() == Global.GAME_MODE.MODE_KIFU_INPUT)
                                    GameRes.g_GameRes.menu_Root.GetComponent<Menu_Root>().OnInitWindowForKifuInput();
                                else
                                    GameRes.g_GameRes.menu_Root.GetComponent<Menu_Root>().OnInitWindow();
                            }
                            break;
                        // Pause goes through StopReplay, which waits 0.3 s before stopping and
                        // reactivating the buttons.
                        case "btn_pauseReplay":
                            {
                                GameEngine.PlayEM(GameEngine.WSD_SE_SYOGI_CANCEL);
                                StartCoroutine(StopReplay());
                            }
                            break;
                        case "btn_startReplay":
                            {
                                GameEngine.PlayEM(GameEngine.WSD_SE_SYOGI_SET);
                                StartCoroutine(StartReplay(obj));
                            }
                            break;
                        // Same engine codes as the key handler: next = CO_RIGHT, prev = CO_LEFT,
                        // last = CO_DOWN, first = CO_UP. Unlike the key path, these do not check
                        // the replay flags.
                        case "btn_moveNext":
                            {
                                GameEngine.OnController((int)GameEngine.CONTROLLER.CO_RIGHT, true);
                            }
                            break;
                        case "btn_movePrev":
                            {
                                GameEngine.OnController((int)GameEngine.CONTROLLER.CO_LEFT, true);
                            }
                            break;
                        case "btn_moveLast":
                            {
                                GameEngine.OnController((int)GameEngine.CONTROLLER.CO_DOWN, true);
                            }
                            break;
                        case "btn_moveFirst":
                            {
                                GameEngine.OnController((int)GameEngine.CONTROLLER.CO_UP, true);
                            }
                            break;
                        default:
                            break;
                    }
                }
                break;
            case "btn_Input":
                {
                    switch (obj.name)
                    {
                        case "btn_menu":
                            {
                                GameRes.g_GameRes.menu_Root.SetActive(true);
                                GameRes.g_GameRes.menu_Root.GetComponent<Menu_Root>().OnInitWindowForKifuInput();
                            }
                            break;
                        // In kifu input, the previous-move button undoes the last input move.
                        case "btn_movePrev":
                            {
                                GameEngine.onMataBtnClicked();
                            }
                            break;
                        default:
                            break;
                    }
                }
                break;
            case "btn_Select":
                {
                    switch (obj.name)
                    {
                        case "btn_back":
                            {
                                GameEngine.KillTimer(GameEngine.TimeReplay.TV_AUTO_REPLAY);
                                StartCoroutine(HideAllButtons(0.2f));
                                GameEngine.ResetTimeCount();
                                StartCoroutine(HideGameBoard(0.5f));
                                ShogiWndMgr.Instance.SwitchWindow(1, (int)ShogiWndMgr.APP_WND_ID.APP_WND_MAINMENU);
                            }
                            break;
                        case "btn_select":
                            {
                                // Runs the same continue logic as the A key, delayed by 0.2 s.
                                StartCoroutine(onSelectBtnClicked());
                            }
                            break;
                        default:
                            break;
                    }
                }
                break;
            // The Select_02 group has no touch actions.
            case "btn_Select_02":
                break;
            case "btn_Dojo":
                {
                    switch(obj.name)
                    {
                        case "btn_menu":
                            {
                                GameRes.g_GameRes.menu_Root.SetActive(true);
                                GameRes.g_GameRes.menu_Root.GetComponent<Menu_Root>().OnInitWindowForDojo();
                            }
                            break;
                        case "btn_tip":
                            {
                                if (Global.IsKifuInput()
                                    || Global.IsPairMode()
                                    || Global.IsRatingMode())
                                    return;

                                if ((GameEngine.IsKomaPickked() == 0)
                                && (Game.GameEngine.MM_IsOtherMoving() == 0))
                                    GameEngine.OnHint();
                            }
                            break;
                        case "btn_mata":
                            {
                                GameEngine.onMataBtnClicked();
                            }
                            break;
                        default:
                            break;
                    }
                }
                break;
            case "btn_Tume":
                {
                    // Forwarding stops while the tsume screen's own key flag is off, in addition
                    // to this bar's gates.
                    if (!TR_Root.Instance.isEnableKey)
                        return;

                    switch(obj.name)
                    {
                        case "btn_select":
                            {
                                TR_Root.Instance.OnCommand("ID_BTN_TUME_SELECT");
                            }
                            break;
                        case "btn_next":
                            {
                                TR_Root.Instance.OnCommand("ID_BTN_TUME_NEXT");
                            }
                            break;
                        case "btn_mata":
                            {
                                TR_Root.Instance.OnCommand("ID_BTN_TUME_BACK");
                            }
                            break;
                        default:
                            break;
                    }
                }
                break;
            case "btn_Tesuji":
                {
                    if (!TS_Root.Instance.isEnableKey)
                        return;

                    switch (obj.name)
                    {
                        case "btn_select":
                            {
                                // The tesuji screen is sent the same command strings as the tsume
                                // screen.
                                TS_Root.Instance.OnCommand("ID_BTN_TUME_SELECT");
                            }
                            break;
                        case "btn_next":
                            {
                                TS_Root.Instance.OnCommand("ID_BTN_TUME_NEXT");
                            }
                            break;
                        case "btn_mata":
                            {
                                TS_Root.Instance.OnCommand("ID_BTN_TUME_BACK");
                            }
                            break;
                        default:
                            break;
                    }
                }
                break;
            case "btn_Room":
                {
                    switch(obj.name)
                    {
                        case "btn_exit":
                            {
                                // Room buttons forward to CR_Root without any extra key-flag
                                // check.
                                CR_Root.Instance.OnCommand("ID_BTN_ROOM_EXIT");
                            }
                            break;
                        case "btn_prev":
                            {
                                CR_Root.Instance.OnCommand("ID_BTN_ROOM_PREV");
                            }
                            break;
                        case "btn_next":
                            {
                                CR_Root.Instance.OnCommand("ID_BTN_ROOM_NEXT");
                            }
                            break;
                        default:
                            break;
                    }
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Starts automatic replay. The flag is set before the 0.3 s wait, so A, menu, analysis and
    /// cursor keys are refused during the wait and the whole playback.
    /// </summary>
    public IEnumerator StartReplay(GameObject obj)
    {
        m_isKifuAutoReplaying = true;
        yield return new WaitForSeconds(0.3f);

        // Get kifu replay speed!
        float delayTime = 1.2f;
        // Maps the option to seconds between moves: 2 -> 2.0, 1 -> 1.2, 0 -> 0.7, any other value
        // -> 1.2.
        switch(Global.g_optionSetInfo.GetKifuSpeed())
        {
            case 2: { delayTime = 2.0f; } break;
            case 1: { delayTime = 1.2f; } break;
            case 0: { delayTime = 0.7f; } break;
            default: { delayTime = 1.2f; } break;
        }
        // Passing true keeps keys enabled while the buttons are dimmed, leaving B (and the pause
        // button) as the way out.
        DeactivateButtons(true);
        // The passed button loses its collider so a second press cannot restart playback.
        obj.GetComponent<BoxCollider>().enabled = false;
        // A previous playback is stopped before the new handle replaces it, so only one ReplayKoma
        // runs at a time; the handle is started and stopped on this component.
        if (null != GameRes.g_GameRes.cReplay)
            StopCoroutine(GameRes.g_GameRes.cReplay);
        // The handle is kept in GameRes so the B key and StopReplay can stop it later.
        GameRes.g_GameRes.cReplay = StartCoroutine(GameRes.g_GameRes.ReplayKoma(delayTime));
    }

    /// <summary>
    /// Touch pause: waits 0.3 s, stops the playback coroutine if any, clears the handle and
    /// restores the buttons, which also clears m_isKifuAutoReplaying.
    /// </summary>
    public IEnumerator StopReplay()
    {
        yield return new WaitForSeconds(0.3f);
        if (null != GameRes.g_GameRes.cReplay)
            StopCoroutine(GameRes.g_GameRes.cReplay);
        GameRes.g_GameRes.cReplay = null;
        ActivateButtons();
    }

    /// <summary>
    /// Sets one button to the same enabled or dimmed look that ActivateButtons and
    /// DeactivateButtons use, including its own collider.
    /// </summary>
    public void EnableButton(float delay, GameObject obj, bool bEnable)
    {
        if(bEnable)
        {
            obj.transform.localScale = Vector3.one;
            obj.GetComponent<UITexture>().alpha = 1.0f;
            obj.GetComponent<BoxCollider>().enabled = true;
        }
        else
        {
            obj.transform.localScale = Vector3.one * 0.95f;
            obj.GetComponent<UITexture>().alpha = 0.5f;
            obj.GetComponent<BoxCollider>().enabled = false;
        }
    }


    /// <summary>
    /// Opens the analysis screen focused on the current move. The graph window starts 8 moves
    /// before the current position once that position reaches 10, so the selected row is always
    /// curPos - indexPos.
    /// </summary>
    IEnumerator ShowAnalysis()
    {
        // The 0.3 s wait lets the click animation run before the screen changes.
        yield return new WaitForSeconds(0.3f);

        int curStatus = 0;
        ShogiDXLib.DoSS_GetStatus(ref curStatus);

        // Turns off GameRes key handling while the analysis screen is being built.
        GameRes.g_GameRes.EnableKey(false);
        // The move list (m_MoveArray) holds only the start and the result during play; it is
        // rebuilt from the record unless it already matches, so values from an analysis stay.
        if (GameEngine.m_nRealCount != GameEngine.m_sKifuStrings.Count)
            GameEngine.ShowKifuToList();
        // Once this root is active, Update stops polling keys for the bar.
        GameRes.g_GameRes.analysis_Root.SetActive(true);
        AnalyticsButton.Instance.isEnableKey = true;
        AnalyticsButton.Instance.ShowButtonForPlaying();
     
        AnalysisGraph.Instance.DrawDotLine();
        int curPos = ShogiDXLib.DoSS_GetCurrentPos(0);
        // Example: curPos 6 gives indexPos 0 and row 6; curPos 10 gives indexPos 2 and row 8;
        // curPos 25 gives indexPos 17 and row 8.
        if (curPos < 10)
            AnalysisGraph.Instance.indexPos = 0;
        else
            AnalysisGraph.Instance.indexPos = curPos - 8;

        // The move info shown is refreshed from the window start, so it must run after indexPos is
        // set.
        GameRes.g_GameRes.UpdateAnalysisKifuInfo(AnalysisGraph.Instance.indexPos);

        AnalysisGraph.Instance.DrawSelectedVerticalLine(curPos);
        // Same rule as the window start, so the horizontal line lands on the current move's row:
        // curPos below 10, otherwise row 8.
        AnalysisGraph.Instance.DrawSelectedHorizontalLine(curPos < 10 ? curPos : 8);

        // 分析モードでもコマの上げ下しだけはできるように修正
        isEnableKey = true;
    }

    #region
    /// <summary>
    /// Adds AnimationSolver on first use, so any button object can be passed without setup in the
    /// scene.
    /// </summary>
    public void PlayClickedAnim(GameObject obj)
    {
        if (obj.GetComponent<AnimationSolver>() == null)
            obj.AddComponent<AnimationSolver>();

        obj.GetComponent<AnimationSolver>().ClickCmdButton();
    }

    /// <summary>
    /// Hides the board after a delay, letting HideAllButtons and the window switch start first.
    /// </summary>
    public IEnumerator HideGameBoard(float sec)
    {
        yield return new WaitForSeconds(sec);
        GameEngine.DeactiveGameBoard();
    }
    /// <summary>
    /// Turns off the object's collider after the given seconds; the object must have a BoxCollider.
    /// </summary>
    IEnumerator DisableGameObject(float sec, GameObject obj)
    {
        yield return new WaitForSeconds(sec);
        obj.GetComponent<BoxCollider>().enabled = false;
    }

    /// <summary>
    /// Touch version of the Select group's A key, run after a 0.2 s delay. The click animation has
    /// already played in PressedButton, so none is played here.
    /// </summary>
    public IEnumerator onSelectBtnClicked()
    {
        yield return new WaitForSeconds(0.2f);
        // Ends without sound or action when the game cannot continue.
        if (!Global.IsContinueGame())
            yield break;
        GameEngine.PlayEM(GameEngine.WSD_SE_SYOGI_SET);
        // A non-zero replay mode restarts; otherwise the state is saved before the game is
        // stopped, then the Replay group takes over selectedRoot.
        if (GameEngine.m_bKifuReplayMode != 0)
        {
            GameEngine.OnRestart();
        }
        else
        {
            // 前回の対局状態を保存
            GameEngine.SetGameState();
            GameEngine.OnGameStop(false, false);
            ShowSelctedButtonRoot(ControlButton_Root.BUTTON_ROOT.REPLAY);
        }
    }
    #endregion

    /// <summary>
    /// Set from outside this class; while true, the Replay group refuses everything but B, like
    /// during automatic replay.
    /// </summary>
    public void SetKifuReplaying(bool bFlag)
    {
        m_isKifuReplaying = bFlag;
    }
    public bool IsKifuReplaying() { return m_isKifuReplaying; }

    /// <summary>
    /// True from the start of StartReplay until ActivateButtons runs with the Replay group selected
    /// (via B or StopReplay).
    /// </summary>
    private bool m_isKifuAutoReplaying = false;
    /// <summary>
    /// Reset to false in Start and otherwise changed only through SetKifuReplaying.
    /// </summary>
    private bool m_isKifuReplaying = false;
}
