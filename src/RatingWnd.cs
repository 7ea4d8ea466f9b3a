/*
 * Runs the rating-mode front window, which shows one of two views: a starting-level picker
 * (kiryogukTab) or a results view (seisekiTab) whose labels UpdateRating fills from
 * Global.g_userInfo. OnShowWindow picks the view from the stored initial level, fades in the
 * title, focus markers and buttons, then opens the key gate after a delay. ChangeWnd swaps views,
 * and OnCommand handles commands coming from key presses or button clicks. A start or back command
 * leaves through MyDestroy, FadeOutAnim and then HidePanel, which hands off to ShogiWndMgr and
 * deactivates the object. The isEnableKey flag is shared state: transitions clear it and
 * ChangeLockState or the dialog reply set it again.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Game;


public class RatingWnd : KeyEventHandler, MessageControlEvent
{
    /// <summary>
    /// The two views this window builds itself: 1 is the level picker and 2 is the results view.
    /// Every switch in the class branches only on these two members.
    /// </summary>
    public enum RATING_ANIM_LIST : int
    {
        IDA_START_WND1 = 1, // Rating Start Window 1
        IDA_START_WND2 = 2, // Rating Start Window 2
    }


    /// <summary>
    /// Gate for input, read by Update and by RatingWndButton. It is cleared at the start of every
    /// transition and set again by ChangeLockState 0.7 s later, or by the reply to the reset
    /// dialog.
    /// </summary>
    public bool isEnableKey = false;

    // 自身で生成したウィンドウは RATING_ANIM_LIST に基づく。例：IDA_START_WND**1**
    public RATING_ANIM_LIST m_wndSelect = RATING_ANIM_LIST.IDA_START_WND1;
    /// <summary>
    /// Holds the view most recently requested through ChangeWnd. Awake resets it to the level
    /// picker.
    /// </summary>
    public RATING_ANIM_LIST m_wndTemp = RATING_ANIM_LIST.IDA_START_WND1;

    // 自身に内包しているウィンドウは RATING_ANIM_LIST に基づきません。
    public GameObject kiryogukTab = null;    // 級位の設定
    public GameObject seisekiTab = null;    // 成績確認

    // 他主要オブジェクト
    public GameObject m_btnSelect = null;
    public GameObject m_btnStart = null;
    public GameObject m_btnB = null;
    public GameObject m_btnFormat = null;

    public GameObject focusInfo_Root = null;    // フォーカス表示
    /// <summary>
    /// Index 0 is highlighted for the level picker (focus 1) and index 1 for the results view
    /// (focus 2); SetFocusTexture fades one out as the other fades in.
    /// </summary>
    public GameObject[] focusInfoObj = new GameObject[2]; // フォーカス表示

    public GameObject dispTitle = null;
    public GameObject dispTitle_Root = null;    // ウィンドウ・タイトル表示
    public GameObject fadeBlack = null;


    int m_nNextWnd;

    /// <summary>
    /// m_bSelLevel is true when no initial level is stored, so the picker must be shown.
    /// m_nInitLevel is the level the picker starts on, with 1 used when the stored value is 0.
    /// </summary>
    private bool m_bSelLevel = false;
    private int m_nInitLevel = 0;

    private string IDS_ASK_INITRATING = "レーティング対局の記録を初期化します。よろしいですか？\n" +
                "（この処理は元に戻せませんのでご注意ください）";

    /// <summary>
    /// Rank labels indexed by level number; index 0 is blank, so levels 1 to 16 map straight to
    /// labels. UpdateRating indexes this array with the current, high and history levels, and a
    /// value above 16 throws IndexOutOfRangeException.
    /// </summary>
    private string[] g_szLevel = { "", "15級", "13級", "10級", "9級", "8級", "7級", "6級", "5級", "4級", "3級", "2級", "1級", "初段", "二段", "三段", "四段" };
    /// <summary>
    /// Result labels for the ones digit of a history value, with index 0 blank; UpdateRating maps
    /// any digit above 3 to 0 before indexing.
    /// </summary>
    private string[] g_szResult = { "", "敗北", "引分", "勝利" };

    /// <summary>
    /// Index last passed to SetFocusTexture. It starts at 0, so the first call with 1 or 2 always
    /// animates.
    /// </summary>
    private int curFocusIndex = 0;

    // Use this for initialization
    void Awake()
    {
        m_wndSelect = RATING_ANIM_LIST.IDA_START_WND1;

        // Every object animated later gets an AnimationSolver here, because later
        // GetComponent<AnimationSolver>() calls use the result without a null check.
        if (m_btnB.GetComponent<AnimationSolver>() == null) { m_btnB.AddComponent<AnimationSolver>(); }
        if (m_btnSelect.GetComponent<AnimationSolver>() == null) { m_btnSelect.AddComponent<AnimationSolver>(); }
        if (m_btnStart.GetComponent<AnimationSolver>() == null) { m_btnStart.AddComponent<AnimationSolver>(); }
        if (m_btnFormat.GetComponent<AnimationSolver>() == null) { m_btnFormat.AddComponent<AnimationSolver>(); }

        if (kiryogukTab.GetComponent<AnimationSolver>() == null) { kiryogukTab.AddComponent<AnimationSolver>(); }
        if (seisekiTab.GetComponent<AnimationSolver>() == null) { seisekiTab.AddComponent<AnimationSolver>(); }

        if (focusInfo_Root.GetComponent<AnimationSolver>() == null) { focusInfo_Root.AddComponent<AnimationSolver>(); }
        for (int i = 0; i < 2; i++)
        {
            if (focusInfoObj[i].GetComponent<AnimationSolver>() == null) { focusInfoObj[i].AddComponent<AnimationSolver>(); }
        }

        // Falls back to the child named "DispTitle" when the field is unassigned; if that child is
        // missing, Find returns null and .gameObject throws.
        if (dispTitle_Root == null) { dispTitle_Root = transform.Find("DispTitle").gameObject; }
        if (dispTitle_Root.GetComponent<AnimationSolver>() == null) { dispTitle_Root.AddComponent<AnimationSolver>(); }
        if (dispTitle.GetComponent<AnimationSolver>() == null) { dispTitle.AddComponent<AnimationSolver>(); }
        if (fadeBlack.GetComponent<AnimationSolver>() == null) { fadeBlack.AddComponent<AnimationSolver>(); }

        m_nNextWnd = 0;
        m_wndTemp = RATING_ANIM_LIST.IDA_START_WND1;

        // With the default -1 arguments, HidePanel only waits 0.33 s and deactivates the object
        // without switching windows, so the window starts hidden until something shows it.
        StartCoroutine(HidePanel(0.33f));
    }

    // Use this for initialization
    void Start()
    {

    }

    // 最初の起動初期設定時にのみ実行されます。
    public void OnInitWindow()
    {
        // Parks the title, focus root and buttons at the positions their fade-in animations start
        // from, then lets both tabs set up their own initial state.
        dispTitle_Root.GetComponent<AnimationSolver>().SetInit(new Vector3(100, 0, 0), 0);
        focusInfo_Root.GetComponent<AnimationSolver>().SetInit(new Vector3(-100, 0, 0), 0);

        m_btnB.GetComponent<AnimationSolver>().SetInit(new Vector3(-700, -502, 0), 0);
        m_btnSelect.GetComponent<AnimationSolver>().SetInit(new Vector3(700, -502, 0), 0);
        m_btnStart.GetComponent<AnimationSolver>().SetInit(new Vector3(700, -502, 0), 0);
        m_btnFormat.GetComponent<AnimationSolver>().SetInit(new Vector3(0, -502, 0), 0);

        kiryogukTab.GetComponent<KiryogukTab>().OnInitWindow();
        seisekiTab.GetComponent<SeisekiTab>().OnInitWindow();
    }

    public void OnShowWindow()
    {
        // 指定のBGM設定をしてから明示的に再生指示を行う
        SoundManager.m_pYomiSound.PlayBGM(GameEngine.WSD_BGM_SETTING);

        // ゲームモード設定
        Global.g_userInfo.SetGameMode(Global.GAME_MODE.GAME_MODE_RATING_NEW);

        // A stored initial level of 0 means none has been chosen yet, so the picker opens with
        // level 1 preselected. Any other value opens the results view directly.
        m_bSelLevel = false;
        m_nInitLevel = Global.g_userInfo.GetInitLevel();
        if (m_nInitLevel == 0)
        {
            m_bSelLevel = true;
            m_nInitLevel = 1;
        }

        if (m_bSelLevel)
        {
            m_wndSelect = RATING_ANIM_LIST.IDA_START_WND1;
        }
        else
        {
            m_wndSelect = RATING_ANIM_LIST.IDA_START_WND2;
            UpdateRating();
        }

        SetBtnInitStatus(m_wndSelect);

        switch (m_wndSelect)
        {
            case RATING_ANIM_LIST.IDA_START_WND1:
                kiryogukTab.GetComponent<KiryogukTab>().SetValue(m_nInitLevel);
                kiryogukTab.GetComponent<KiryogukTab>().OnShowWindow();
                break;

            case RATING_ANIM_LIST.IDA_START_WND2:
                UpdateRating();
                seisekiTab.GetComponent<SeisekiTab>().OnShowWindow();
                break;
        }

        // Restores full panel alpha before the fade-in, so a panel left transparent does not stay
        // invisible.
        transform.GetComponent<UIPanel>().alpha = 1.0f;
        FadeInAnim(m_wndSelect);

        // Keys stay locked for 0.7 s after showing, so input cannot start a command while the
        // entry animations are still playing.
        StartCoroutine(ChangeLockState());
    }

    IEnumerator ChangeLockState()
    {
        yield return new WaitForSeconds(0.7f);

        isEnableKey = true;
    }

    /// <summary>
    /// Closes the active view's tab first, then fades out. nTaskID and nNextWnd are passed through
    /// to HidePanel, which gives them to ShogiWndMgr.SwitchWindow after the fade.
    /// </summary>
    public void MyDestroy(int nTaskID, int nNextWnd)
    {
        isEnableKey = false;

        switch (m_wndSelect)
        {
            case RATING_ANIM_LIST.IDA_START_WND1:
                kiryogukTab.GetComponent<KiryogukTab>().MyDestroy();    // 級位の設定
                break;

            case RATING_ANIM_LIST.IDA_START_WND2:
                seisekiTab.GetComponent<SeisekiTab>().MyDestroy();      // 成績確認
                break;
        }

        FadeOutAnim(m_wndSelect, nTaskID, nNextWnd);
    }

    public void ChangeWnd(RATING_ANIM_LIST nNewWnd)
    {
        // Updates the buttons and focus for the requested view, then locks keys on this window and
        // on both tabs. Only this window's own flag is reopened, by ChangeLockState at the end.
        m_wndTemp = nNewWnd;
        ShowCmdButton(nNewWnd);
        ShowHideFocusTexture(nNewWnd);

        isEnableKey = false;
        kiryogukTab.GetComponent<KiryogukTab>().isEnableKey = false;
        seisekiTab.GetComponent<SeisekiTab>().isEnableKey = false;

        switch (nNewWnd)
        {
            case RATING_ANIM_LIST.IDA_START_WND1:
                SetBtnInitStatus(nNewWnd);
                // The tabs are only swapped when the view actually changes; asking for the current
                // view just replays the button and focus updates.
                if (m_wndSelect == RATING_ANIM_LIST.IDA_START_WND2)
                {
                    seisekiTab.GetComponent<SeisekiTab>().MyDestroy();
                    kiryogukTab.GetComponent<KiryogukTab>().OnShowWindow();
                    kiryogukTab.GetComponent<KiryogukTab>().Initialize();
                }
                break;

            case RATING_ANIM_LIST.IDA_START_WND2:
                // The results labels are refreshed before the results tab is initialized and
                // shown, so the tab opens with current data.
                UpdateRating();
                SetBtnInitStatus(nNewWnd);
                if (m_wndSelect == RATING_ANIM_LIST.IDA_START_WND1)
                {
                    m_wndSelect = RATING_ANIM_LIST.IDA_START_WND2;
                    kiryogukTab.GetComponent<KiryogukTab>().MyDestroy();
                    seisekiTab.GetComponent<SeisekiTab>().Initialize();
                    seisekiTab.GetComponent<SeisekiTab>().OnShowWindow();
                }
                break;

            default:
                // An unknown value returns here, before m_wndSelect is updated or keys are
                // unlocked, so the window stays locked.
                return;
        }

        m_wndSelect = nNewWnd;

        StartCoroutine(ChangeLockState());
    }

    /// <summary>
    /// For each view, the buttons it uses rise from y -502 to -482, and the others are snapped to
    /// -482 through SetInit.
    /// </summary>
    public void ShowCmdButton(RATING_ANIM_LIST nextWnd)
    {
        switch (nextWnd)
        {
            case RATING_ANIM_LIST.IDA_START_WND1:
                ShowHideCmdButton(m_btnB, new Vector3(-700, -502, 0), new Vector3(-700, -482, 0), true);
                ShowHideCmdButton(m_btnSelect, new Vector3(700, -502, 0), new Vector3(700, -482, 0), true);
                ShowHideCmdButton(m_btnStart, new Vector3(700, -482, 0), new Vector3(700, -482, 0), false);
                ShowHideCmdButton(m_btnFormat, new Vector3(0, -482, 0), new Vector3(0, -482, 0), false);
                break;

            case RATING_ANIM_LIST.IDA_START_WND2:
                ShowHideCmdButton(m_btnB, new Vector3(-700, -502, 0), new Vector3(-700, -482, 0), true);
                ShowHideCmdButton(m_btnSelect, new Vector3(700, -482, 0), new Vector3(700, -482, 0), false);
                ShowHideCmdButton(m_btnStart, new Vector3(700, -502, 0), new Vector3(700, -482, 0), true);
                ShowHideCmdButton(m_btnFormat, new Vector3(0, -502, 0), new Vector3(0, -482, 0), true);
                break;
        }
    }

    public void ShowHideFocusTexture(RATING_ANIM_LIST nextWnd) { }

    void ShowHideCmdButton(GameObject target, Vector3 startPos, Vector3 targetPos, bool shState)
    {
        // A button being shown whose UITexture is already at alpha 1 is left alone, so buttons
        // shared by both views (such as btnB) do not replay their rise animation.
        if (shState && target.GetComponent<UITexture>().alpha == 1.0f)
        {
            return;
        }

        if (!shState)
        {
            target.GetComponent<AnimationSolver>().SetInit(targetPos, 0);
        }
        else if (shState)
        {
            target.GetComponent<AnimationSolver>().FadeIn(0.5f, 0.4f, startPos, targetPos, 0, 1.0f);
        }
    }

    public void SetBtnInitStatus(RATING_ANIM_LIST wndCurrent)
    {
        switch (wndCurrent)
        {
            case RATING_ANIM_LIST.IDA_START_WND1:
                // The focus index follows the view number: view 1 uses focus 1 and view 2 uses
                // focus 2.
                SetFocusTexture(1);
                break;

            case RATING_ANIM_LIST.IDA_START_WND2:
                SetFocusTexture(2);
                break;
        }
    }

    // nextFocusIndex: 1=レーティング、2＝最近の戦歴
    public void SetFocusTexture(int nextFocusIndex)
    {
        // Calling again with the current index does nothing, so the markers do not flicker on
        // repeated view changes.
        if (curFocusIndex == nextFocusIndex)
        {
            return;
        }

        if (nextFocusIndex == 1)
        {
            // The outgoing marker moves from x 0 to 16 with alpha going from 1 to 0. The incoming
            // marker moves from x -16 to 0 with alpha going from 0 to 1, and its first timing
            // argument (1/12) equals the outgoing marker's second.
            focusInfoObj[1].GetComponent<AnimationSolver>().FadeIn(0, (1.0f / 12.0f), new Vector3(0, -390, 0), new Vector3(16, -390, 0), 1.0f, 0);
            focusInfoObj[0].GetComponent<AnimationSolver>().FadeIn((1.0f / 12.0f), (1.0f / 12.0f), new Vector3(-16, -390, 0), new Vector3(0, -390, 0), 0, 1.0f);
        }
        else
        {
            focusInfoObj[0].GetComponent<AnimationSolver>().FadeIn(0, (1.0f / 12.0f), new Vector3(0, -390, 0), new Vector3(16, -390, 0), 1.0f, 0);
            focusInfoObj[1].GetComponent<AnimationSolver>().FadeIn((1.0f / 12.0f), (1.0f / 12.0f), new Vector3(-16, -390, 0), new Vector3(0, -390, 0), 0, 1.0f);
        }

        curFocusIndex = nextFocusIndex;
    }

    public void FadeInAnim(RATING_ANIM_LIST curWndList)
    {
        // The title slides in from x 100 and the focus root from x -100. The buttons rise by 20
        // units: back and select for the picker, or back, format and start for the results view.
        dispTitle_Root.GetComponent<AnimationSolver>().FadeIn(0f, 0.33f, new Vector3(100, 0, 0), new Vector3(0, 0, 0), 0, 1.0f);
        focusInfo_Root.GetComponent<AnimationSolver>().FadeIn(0f, 0.33f, new Vector3(-100, 0, 0), new Vector3(0, 0, 0), 0, 1.0f);
        switch (curWndList)
        {
            case RATING_ANIM_LIST.IDA_START_WND1:
                m_btnB.GetComponent<AnimationSolver>().FadeIn(0.1f, 0.4f, new Vector3(-700, -502, 0), new Vector3(-700, -482, 0), 0, 1.0f);
                m_btnSelect.GetComponent<AnimationSolver>().FadeIn(0.1f, 0.4f, new Vector3(700, -502, 0), new Vector3(700, -482, 0), 0, 1.0f);
                break;

            case RATING_ANIM_LIST.IDA_START_WND2:
                m_btnB.GetComponent<AnimationSolver>().FadeIn(0.1f, 0.4f, new Vector3(-700, -502, 0), new Vector3(-700, -482, 0), 0, 1.0f);
                m_btnFormat.GetComponent<AnimationSolver>().FadeIn(0.1f, 0.4f, new Vector3(0, -502, 0), new Vector3(0, -482, 0), 0, 1.0f);
                m_btnStart.GetComponent<AnimationSolver>().FadeIn(0.1f, 0.4f, new Vector3(700, -502, 0), new Vector3(700, -482, 0), 0, 1.0f);
                break;
        }
    }

    public void FadeOutAnim(RATING_ANIM_LIST curWndList, int nTaskID, int nWnd)
    {
        // The title drifts up 20 units while it fades. The other elements use the overload without
        // positions and fade where they are.
        dispTitle_Root.GetComponent<AnimationSolver>().FadeIn(0.0f, 0.33f, new Vector3(0, 0, 0), new Vector3(0, 20, 0), 1.0f, 0);
        focusInfo_Root.GetComponent<AnimationSolver>().FadeIn(0.0f, 0.33f, 1.0f, 0);
        switch (curWndList)
        {
            case RATING_ANIM_LIST.IDA_START_WND1:
                m_btnB.GetComponent<AnimationSolver>().FadeIn(0.0f, 0.33f, 1.0f, 0);
                m_btnSelect.GetComponent<AnimationSolver>().FadeIn(0.0f, 0.33f, 1.0f, 0);
                break;

            case RATING_ANIM_LIST.IDA_START_WND2:
                m_btnB.GetComponent<AnimationSolver>().FadeIn(0.0f, 0.33f, 1.0f, 0);
                m_btnFormat.GetComponent<AnimationSolver>().FadeIn(0.0f, 0.33f, 1.0f, 0);
                m_btnStart.GetComponent<AnimationSolver>().FadeIn(0.0f, 0.33f, 1.0f, 0);
                break;
        }

        StartCoroutine(HidePanel(0.33f, nTaskID, nWnd));
        // m_wndSelect is reset to the picker as soon as the fade starts, so any command reaching
        // OnCommand during the fade sees view 1.
        m_wndSelect = RATING_ANIM_LIST.IDA_START_WND1;
    }

    IEnumerator HidePanel(float delay, int nTaskID = -1, int nWnd = -1)
    {
        yield return new WaitForSeconds(delay);

        // Negative arguments (the Awake call) skip the window switch. Otherwise the switch happens
        // first, and the object is deactivated 0.2 s later.
        if (nTaskID >= 0 && nWnd >= 0)
        {
            ShogiWndMgr.Instance.SwitchWindow(nTaskID, nWnd);
            yield return new WaitForSeconds(0.2f);
        }

        // Alpha is set back to 1 before deactivating, so the panel is visible the next time it is
        // activated.
        gameObject.GetComponent<UIPanel>().alpha = 1.0f;
        gameObject.SetActive(false);
    }

    // ウィンドウ必須メソッド
    public void OnCommand(string objName)
    {
        switch (objName)
        {
            case "btnB":
                SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_CANCEL);
                // Task ID 1 with the main-menu window is passed through MyDestroy and FadeOutAnim
                // to HidePanel.
                MyDestroy(1, (int)ShogiWndMgr.APP_WND_ID.APP_WND_MAINMENU);
                break;

            case "btnStart":
                // Start is valid only in the results view; from the picker, the A key reaches
                // btnSelect instead.
                if (m_wndSelect != RATING_ANIM_LIST.IDA_START_WND2)
                {
                    return;
                }
                SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_SET);
                isEnableKey = false;

                // A rating game clears both players' time settings and the handicap field before
                // the CPU level is chosen.
                Global.g_playRule.n1PBoyomi = 0;
                Global.g_playRule.n1PHaveTime = 0;
                Global.g_playRule.n1PTimeCount = 0;
                Global.g_playRule.n2PBoyomi = 0;
                Global.g_playRule.n2PHaveTime = 0;
                Global.g_playRule.n2PTimeCount = 0;
                Global.g_playRule.nTeaihatsu = 0;

                // Random.Range(0, 100) returns 0 to 99. Values 0 to 29 (30%) make the CPU one
                // level lower, 30 to 69 (40%) the same level, and 70 to 99 (30%) one level higher.
                // The CPU level is not lowered below 1 and not raised when the user is at 14 or
                // above. For example, userLevel 5 with nRand 75 gives CPU level 6.
                int nRand = UnityEngine.Random.Range(0, 100);
                int userLevel = Global.g_userInfo.GetCurLevel();

                if (nRand < 30)
                {
                    Global.g_playRule.nCpuLevel = (userLevel > 1 ? userLevel - 1 : userLevel);
                }
                else if (nRand < 70)
                {
                    Global.g_playRule.nCpuLevel = userLevel;
                }
                else
                {
                    Global.g_playRule.nCpuLevel = (userLevel < 14 ? userLevel + 1 : userLevel);
                }

                // nFirstPlayer is 0 when the CPU is stronger, 1 when it is weaker and 2 when the
                // levels are equal. In the example above, it becomes 0.
                if (Global.g_playRule.nCpuLevel > userLevel)
                {
                    Global.g_playRule.nFirstPlayer = 0;
                }
                else if (Global.g_playRule.nCpuLevel < userLevel)
                {
                    Global.g_playRule.nFirstPlayer = 1;
                }
                else // Global.g_playRule.nCpuLevel == userLevel
                {
                    Global.g_playRule.nFirstPlayer = 2;
                }

                // The new rule values are pushed into the option UI and the player info before the
                // game window is opened.
                OptionTab.ME.UpdateUIToSettingValue(true);
                PlayerInfoRootControl.ME.UpdateValueToSetting();

                MyDestroy(0, (int)ShogiWndMgr.APP_WND_ID.APP_WND_GAME);
                break;

            case "btnFormat":
                if (m_wndSelect != RATING_ANIM_LIST.IDA_START_WND2)
                {
                    return;
                }
                SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_SET);

                // Keys stay locked on this window and the results tab while the yes/no dialog is
                // open. Panel ID 1001 routes the answer to OnClick_MessageControl.
                isEnableKey = false;
                seisekiTab.GetComponent<SeisekiTab>().isEnableKey = false;

                m_btnFormat.GetComponent<AnimationSolver>().ClickCmdButton();
                MessageControl.OnShowWindow(IDS_ASK_INITRATING, (int)MessageControl.PRESET_INDEX.YESNO, 1001, this, -1, false);
                break;

            case "btnSelect":
                if (m_wndSelect != RATING_ANIM_LIST.IDA_START_WND1)
                {
                    return;
                }
                SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_SET);
                kiryogukTab.GetComponent<KiryogukTab>().isEnableKey = false;
                // The picker's selected index (setparm1Idx) is stored as the initial level, and
                // both the system and rating data are saved before the switch to the results view.
                Global.g_userInfo.SetInitLevel(kiryogukTab.GetComponent<KiryogukTab>().setparm1Idx);
                UpdateRating();

                m_bSelLevel = false;
                ShogiSaveData.g_shogiSaveData.SaveSysData();
                ShogiSaveData.g_shogiSaveData.SaveRatingInfo();
                ChangeWnd(RATING_ANIM_LIST.IDA_START_WND2);
                m_wndSelect = RATING_ANIM_LIST.IDA_START_WND2;
                break;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Input is ignored while the message dialog panel is fully opaque and while the gate is
        // closed; only then does CheckKeyEvent from the base class run.
        if (MessageControl.ME.gameObject.GetComponent<UIPanel>().alpha == 1.0f)
        {
            return;
        }

        if (!isEnableKey)
        {
            return;
        }

        CheckKeyEvent();
    }

    // 切り替えウィンドウのキー制御
    public void EnableKey(bool enable)
    {
        // Applies the flag to this window and only to the tab of the current view; the other tab's
        // flag is left unchanged.
        isEnableKey = enable;

        switch (m_wndSelect)
        {
            case RATING_ANIM_LIST.IDA_START_WND1:  // 級位の設定
                kiryogukTab.GetComponent<KiryogukTab>().isEnableKey = enable;
                break;

            case RATING_ANIM_LIST.IDA_START_WND2:  // 成績確認
                seisekiTab.GetComponent<SeisekiTab>().isEnableKey = enable;
                break;
        }
    }

    public override void OnKeyHold(KEYS key, int nController)
    {

    }

    public override void OnKeyPress(KEYS key, int nController)
    {
        switch (key)
        {
            case KEYS.B:
            case KEYS.ALT_B:
                // Each key press first plays the matching button's click animation and then sends
                // the same command name a mouse click sends, so both input paths share OnCommand.
                m_btnB.GetComponent<AnimationSolver>().ClickCmdButton();
                OnCommand("btnB");
                break;

            case KEYS.A:
            case KEYS.ALT_A:
                if (m_wndSelect == RATING_ANIM_LIST.IDA_START_WND2)
                {
                    m_btnStart.GetComponent<AnimationSolver>().ClickCmdButton();
                    OnCommand("btnStart");
                }
                else if (m_wndSelect == RATING_ANIM_LIST.IDA_START_WND1)
                {
                    m_btnSelect.GetComponent<AnimationSolver>().ClickCmdButton();
                    OnCommand("btnSelect");
                }
                break;

            case KEYS.Y:
                if (m_wndSelect == RATING_ANIM_LIST.IDA_START_WND2)
                {
                    m_btnFormat.GetComponent<AnimationSolver>().ClickCmdButton();
                    OnCommand("btnFormat");
                }
                break;
        }
    }

    /// <summary>
    /// Writes the results view's labels by finding children of seisekiTab by path; if a path is
    /// missing, Find returns null and .gameObject throws.
    /// </summary>
    void UpdateRating()
    {
        string szText;
        string szDate;
        string szHour;
        string szMinute;

        int v;
        int nLevel = Global.g_userInfo.GetCurLevel();

        GameObject wnd;
        wnd = seisekiTab.transform.Find("WindowRoot1/Text_1_1_2").gameObject;
        wnd.GetComponent<UILabel>().text = g_szLevel[nLevel];

        // "{0:D4}" pads with zeros to at least four digits, so a rating of 57 shows as "0057".
        szText = string.Format("{0:D4}", Global.g_userInfo.GetCurRating());
        wnd = seisekiTab.transform.Find("WindowRoot1/Text_1_2_2").gameObject;
        wnd.GetComponent<UILabel>().text = szText;

        int nHighLevel = Global.g_userInfo.GetHighLevel();
        wnd = seisekiTab.transform.Find("WindowRoot2/Text_2_1_2").gameObject;
        wnd.GetComponent<UILabel>().text = g_szLevel[nHighLevel];

        szText = string.Format("{0:D4}", Global.g_userInfo.GetHighRating());
        wnd = seisekiTab.transform.Find("WindowRoot2/Text_2_2_2").gameObject;
        wnd.GetComponent<UILabel>().text = szText;
        szText = string.Format("{0:D4}", Global.g_userInfo.GetScoreWin(17)); //勝ち
        wnd = seisekiTab.transform.Find("WindowRoot3/Text_3_1_1").gameObject;
        wnd.GetComponent<UILabel>().text = szText;
        szText = string.Format("{0:D4}", Global.g_userInfo.GetScoreLose(17));   // 負け
        wnd = seisekiTab.transform.Find("WindowRoot3/Text_3_2_1").gameObject;
        wnd.GetComponent<UILabel>().text = szText;
        szText = string.Format("{0:D4}", Global.g_userInfo.GetScoreDraw(17));   // 引き分け
        wnd = seisekiTab.transform.Find("WindowRoot3/Text_3_3_1").gameObject;
        wnd.GetComponent<UILabel>().text = szText;

        int nDate, nVal, nYYYY, nMM, nDD, nLV, nRes;
        // Fills nine history rows, Container1 to Container9. A stored date of 0 marks an empty
        // row, which is shown with dashes.
        for (v = 0; v < 9; v++)
        {
            nDate = Global.g_userInfo.GetHistoryDate(v);
            nVal = Global.g_userInfo.GetHistoryVal(v);

            if (nDate != 0)
            {
                // The date value packs its digits: nDate / 10000 gives the leading digits, the
                // middle two come from (nDate % 10000) / 100, and the last two from nDate % 100.
                // szHour receives the middle pair and szMinute the last pair.
                nYYYY = (nDate / 10000);
                nMM = (nDate % 10000) / 100;
                nDD = (nDate % 100);
                // The tens of the history value give the level and the ones digit gives the
                // result. For example, 73 gives level 7 and result 3; a ones digit of 5 becomes 0,
                // a blank label.
                nLV = (nVal / 10);
                nRes = (nVal % 10);
                if (nRes > 3) { nRes = 0; }

                szDate = nYYYY.ToString("0000");
                szHour = nMM.ToString("00");
                szMinute = nDD.ToString("00");

                wnd = seisekiTab.transform.Find("WindowRoot4/Container" + (v + 1).ToString() + "/Text_4_1_1").gameObject;
                wnd.GetComponent<UILabel>().text = szDate;

                wnd = seisekiTab.transform.Find("WindowRoot4/Container" + (v + 1).ToString() + "/Text_4_1_3").gameObject;
                wnd.GetComponent<UILabel>().text = szHour;

                wnd = seisekiTab.transform.Find("WindowRoot4/Container" + (v + 1).ToString() + "/Text_4_1_5").gameObject;
                wnd.GetComponent<UILabel>().text = szMinute;

                wnd = seisekiTab.transform.Find("WindowRoot4/Container" + (v + 1).ToString() + "/Text_4_1_6").gameObject;
                wnd.GetComponent<UILabel>().text = g_szLevel[nLV];

                wnd = seisekiTab.transform.Find("WindowRoot4/Container" + (v + 1).ToString() + "/Text_4_1_7").gameObject;
                wnd.GetComponent<UILabel>().text = g_szResult[nRes];
            }
            else
            {
                wnd = seisekiTab.transform.Find("WindowRoot4/Container" + (v + 1).ToString() + "/Text_4_1_1").gameObject;
                wnd.GetComponent<UILabel>().text = "----";

                wnd = seisekiTab.transform.Find("WindowRoot4/Container" + (v + 1).ToString() + "/Text_4_1_3").gameObject;
                wnd.GetComponent<UILabel>().text = "--";

                wnd = seisekiTab.transform.Find("WindowRoot4/Container" + (v + 1).ToString() + "/Text_4_1_5").gameObject;
                wnd.GetComponent<UILabel>().text = "--";

                wnd = seisekiTab.transform.Find("WindowRoot4/Container" + (v + 1).ToString() + "/Text_4_1_6").gameObject;
                wnd.GetComponent<UILabel>().text = "--";

                wnd = seisekiTab.transform.Find("WindowRoot4/Container" + (v + 1).ToString() + "/Text_4_1_7").gameObject;
                wnd.GetComponent<UILabel>().text = "--";
            }
        }
    }

    // MessageControlEvent のイベントメソッド
    public void OnClick_MessageControl(int panelID, int btnIndex)
    {
        // Only dialog 1001, the reset confirmation, is handled. Button 0 confirms the reset and
        // button 1 cancels it.
        if (panelID == 1001)
        {
            switch (btnIndex)
            {
                case 0:
                    // Confirming resets the rating data, saves it and returns to the picker;
                    // ChangeWnd closes the results tab and reinitializes the picker. UpdateRating
                    // then refreshes the hidden results labels with the cleared data.
                    m_bSelLevel = true;
                    Global.g_userInfo.InitRating();

                    ShogiSaveData.g_shogiSaveData.SaveSysData();
                    ShogiSaveData.g_shogiSaveData.SaveRatingInfo();
                    ChangeWnd(RATING_ANIM_LIST.IDA_START_WND1);
                    m_wndSelect = RATING_ANIM_LIST.IDA_START_WND1;
                    UpdateRating();
                    break;

                case 1:
                    // Cancelling reopens keys on this window and the results tab, which the
                    // btnFormat command had locked.
                    isEnableKey = true;
                    seisekiTab.GetComponent<SeisekiTab>().isEnableKey = true;
                    break;
            }
        }
    }

}
