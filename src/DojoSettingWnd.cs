/*
 * Runs a three-page dojo setup screen (menu, character choice, rules) whose pages share one title,
 * one focus-info panel and four command buttons. m_wndSelect holds the current page; OnShowWindow
 * shows that page's tab and fades the shared parts in, and ChangeWnd moves between pages by
 * tearing down the old tab, starting the new one and cross-fading their titles. Clicks and key
 * presses both end in OnCommand, which acts only while isEnableKey is set, and every lock is
 * lifted again after one second by ChangeLockState. Leaving goes MyDestroy, then FadeOutAnim, then
 * the HidePanel coroutine, which switches windows through ShogiWndMgr and deactivates the object.
 * The reset dialog returns through OnClick_MessageControl with panel ID 1001.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// The MessageControlEvent interface lets the reset dialog call OnClick_MessageControl on this
/// object. Update calls the inherited CheckKeyEvent, and OnKeyPress and OnKeyHold override handlers
/// of the KeyEventHandler base.
/// </summary>
public class DojoSettingWnd : KeyEventHandler, MessageControlEvent
{
    /// <summary>
    /// Gates all input handled here. It starts false and is set true only by ChangeLockState,
    /// EnableKey or the dialog callback, so the window ignores input until one of these runs.
    /// </summary>
    private bool isEnableKey = false;
    private const string AUTOSAVE_TITLE = "このアニメーションの表示中はオートセーブを行っています。\nデータが破損する可能性がありますので、\n電源を切らないようにしてください。";

    /// <summary>
    /// Set in Awake, so it refers to whichever instance woke last.
    /// </summary>
    public static DojoSettingWnd Instance;
    /// <summary>
    /// The pages run in this order, and the back command steps one page toward Dojo_Gameset, so
    /// Rule goes to Char and Char goes to Gameset.
    /// </summary>
    public enum Dojo_List
    {
        Dojo_Gameset,
        Dojo_Char,
        Dojo_Rule
    }
    //--------------------------------------------------------------------------
    // ウィンドウ制御
    public Dojo_List m_wndSelect;
    /// <summary>
    /// Holds the target page of the latest ChangeWnd call.
    /// </summary>
    public Dojo_List m_wndTemp;
    public GameObject dojoMenuTab;
    public GameObject dojoCharTab;
    public GameObject dojoRuleTab;
    /// <summary>
    /// The command buttons need a UITexture as well as an AnimationSolver, because
    /// ShowHideCmdButton reads that texture's alpha to decide whether to animate.
    /// </summary>
    public GameObject m_btnFormat;
    public GameObject m_btnStart;
    public GameObject m_btnSelect;
    public GameObject m_btnB;
    /// <summary>
    /// Its UITexture is the one whose mainTexture ChangeFocusTexture swaps.
    /// </summary>
    public GameObject focusInfoObj;
    /// <summary>
    /// ChangeWnd reads indexes 1 to 3 as the titles for Gameset, Char and Rule, so the array must
    /// hold at least four entries.
    /// </summary>
    public GameObject[] dispTitles;

    public GameObject dispTitle_1;
    /// <summary>
    /// Needs a UIWidget, whose alpha ShowHideFocusTexture and FadeOutAnim read and
    /// DestroyBeforeAnimation resets.
    /// </summary>
    public GameObject focusInfoRoot;
    public GameObject fadeBlack;
    //---------------------------------
    private void Awake()
    {
        Instance = this;

        m_wndSelect = Dojo_List.Dojo_Gameset;

        // The rest of the class calls GetComponent<AnimationSolver>() on these objects with no
        // null check, so each one gets a solver here if the scene did not already give it one.
        if (this.m_btnFormat.GetComponent<AnimationSolver>() == null)
        {
            this.m_btnFormat.AddComponent<AnimationSolver>();
        }
        if (this.m_btnStart.GetComponent<AnimationSolver>() == null)
        {
            this.m_btnStart.AddComponent<AnimationSolver>();
        }
        if (this.m_btnSelect.GetComponent<AnimationSolver>() == null)
        {
            this.m_btnSelect.AddComponent<AnimationSolver>();
        }
        if (this.m_btnB.GetComponent<AnimationSolver>() == null)
        {
            this.m_btnB.AddComponent<AnimationSolver>();
        }
        if (this.focusInfoObj.GetComponent<AnimationSolver>() == null)
        {
            this.focusInfoObj.AddComponent<AnimationSolver>();
        }

        // Covers every title entry, including index 0, which ChangeWnd never animates.
        for (int i = 0; i < this.dispTitles.Length; i++)
        {
            if (this.dispTitles[i].GetComponent<AnimationSolver>() == null)
            {
                this.dispTitles[i].AddComponent<AnimationSolver>();
            }
        }

        if (this.dispTitle_1.GetComponent<AnimationSolver>() == null)
        {
            this.dispTitle_1.AddComponent<AnimationSolver>();
        }
        if (this.focusInfoRoot.GetComponent<AnimationSolver>() == null)
        {
            this.focusInfoRoot.AddComponent<AnimationSolver>();
        }
        if (this.fadeBlack.GetComponent<AnimationSolver>() == null)
        {
            this.fadeBlack.AddComponent<AnimationSolver>();
        }

        this.m_wndTemp = Dojo_List.Dojo_Gameset;
        // With the default -1 arguments HidePanel skips the window switch. After 0.33 seconds it
        // only clears tweens, sets the panel alpha to 0 and deactivates the object, so the window
        // starts hidden until something calls OnShowWindow.
        StartCoroutine(this.HidePanel(0.33f));
    }

	// Use this for initialization
	void Start () {
        // The positions set here are the same starting points that the later fade-ins use.
        this.OnInitWindow();
	}

    //---------------------------------
    public void OnInitWindow()
    {
        // Each shared element is placed at its fade-in start with the value 0. The buttons start
        // 20 units below their rest height of y -482, and the focus panel and title start 100
        // units to the left and right.
        m_btnB.GetComponent<AnimationSolver>().SetInit(new Vector3(-700f, -502f, 0f), 0f);
        m_btnFormat.GetComponent<AnimationSolver>().SetInit(new Vector3(700f, -482f, 0f), 0f);
        m_btnStart.GetComponent<AnimationSolver>().SetInit(new Vector3(700f, -482f, 0f), 0f);
        m_btnSelect.GetComponent<AnimationSolver>().SetInit(new Vector3(700f, -502f, 0f), 0f);
        focusInfoRoot.GetComponent<AnimationSolver>().SetInit(new Vector3(-100f, 0f, 0f), 0f);
        dispTitle_1.GetComponent<AnimationSolver>().SetInit(new Vector3(100f, 0f, 0f), 0f);

        // All three tabs are prepared up front, although only the current page's tab is shown
        // later.
        this.dojoMenuTab.GetComponent<DojoMenuTab>().OnInitWindow();
        this.dojoCharTab.GetComponent<DojoCharTab>().OnInitWindow();
        this.dojoRuleTab.GetComponent<DojoRuleTab>().OnInitWindow();
    }
    //---------------------------------
    public void DestroyBeforeAnimation()
    {
        // Removes tween components left from the last show or hide on the focus panel and title,
        // so the next animation starts fresh.
        if (focusInfoRoot.GetComponent<TweenPosition>() != null)
        {
            Destroy(focusInfoRoot.GetComponent<TweenPosition>());
        }
        if (focusInfoRoot.GetComponent<TweenAlpha>() != null)
        {
            Destroy(focusInfoRoot.GetComponent<TweenAlpha>());
        }
        if (focusInfoRoot.GetComponent<TweenScale>() != null)
        {
            Destroy(focusInfoRoot.GetComponent<TweenScale>());
        }
        if (dispTitle_1.GetComponent<TweenPosition>() != null)
        {
            Destroy(dispTitle_1.GetComponent<TweenPosition>());
        }
        if (dispTitle_1.GetComponent<TweenAlpha>() != null)
        {
            Destroy(dispTitle_1.GetComponent<TweenAlpha>());
        }
        if (dispTitle_1.GetComponent<TweenScale>() != null)
        {
            Destroy(dispTitle_1.GetComponent<TweenScale>());
        }

        // ShowHideFocusTexture only fades the panel in when its alpha is not exactly 1, so
        // resetting it to 0 lets the next show fade it in again.
        this.focusInfoRoot.GetComponent<UIWidget>().alpha = 0f;
    }
    // ウインドウ表示
    public void OnShowWindow()
    {
        // Every tab starts locked. This window unlocks itself one second later through
        // ChangeLockState, and the tabs' flags are not set back to true here.
        this.dojoMenuTab.GetComponent<DojoMenuTab>().isEnableKey = false;
        this.dojoCharTab.GetComponent<DojoCharTab>().isEnableKey = false;
        this.dojoRuleTab.GetComponent<DojoRuleTab>().isEnableKey = false;

        SoundManager.m_pYomiSound.PlayBGM(Game.GameEngine.WSD_BGM_SETTING);
        // The title and the tab's button state are set before the tab is shown and before the
        // fade-in starts.
        SetTitle(this.m_wndSelect);
        SetBtnInitStatus(this.m_wndSelect);

        // Only the tab of the current page is shown. After a MyDestroy that page is always
        // Dojo_Gameset.
        switch (this.m_wndSelect)
        {
            case Dojo_List.Dojo_Gameset:
                this.dojoMenuTab.GetComponent<DojoMenuTab>().OnShowWindow();
                break;
            case Dojo_List.Dojo_Char:
                this.dojoCharTab.GetComponent<DojoCharTab>().OnShowWindow();
                break;
            case Dojo_List.Dojo_Rule:
                this.dojoRuleTab.GetComponent<DojoRuleTab>().OnShowWindow();
                break;
        }

        // Undoes the alpha 0 that HidePanel set, before the elements animate in.
        this.transform.GetComponent<UIPanel>().alpha = 1f;
        this.FadeInAnim(m_wndSelect);

        // Input stays blocked while the one-second fade-in plays.
        StartCoroutine(ChangeLockState());
    }
    private IEnumerator ChangeLockState()
    {
        // WaitForSeconds runs on scaled time, so a time scale of 0 would hold the lock
        // indefinitely.
        yield return new WaitForSeconds(1f);
        isEnableKey = true;
    }
    //-----------------------------------------------
    public bool isAutoSave()
    {
        // Returns false whatever the state.
        return false;
    }
    // ウインドウ初期表示リスト
    public void SetBtnInitStatus(Dojo_List wndCurrent)
    {
        // The rule page needs no button preparation here. The menu page refreshes its comment
        // before setting its buttons.
        switch (wndCurrent)
        {
            case Dojo_List.Dojo_Gameset:
                this.dojoMenuTab.GetComponent<DojoMenuTab>().UpdateComment();
                this.dojoMenuTab.GetComponent<DojoMenuTab>().SetBtnInitStatus();
                break;
            case Dojo_List.Dojo_Char:
                this.dojoCharTab.GetComponent<DojoCharTab>().SetBtnInitStatus();
                break;
            case Dojo_List.Dojo_Rule:
                break;
        }
    }
    // タイトルの初期化設定
    public void SetTitle(Dojo_List wndList)
    {
        // Maps each page to the numbers 1 to 3, and the loop lights the child DispTitleText_(n+1).
        // For example, Dojo_Char gives n = 2, so DispTitleText_3 gets alpha 1 while _2 and _4 get
        // alpha 0. An unmatched value leaves n at 0, which hides all three.
        int n = 0;
        switch (wndList)
        {
            case Dojo_List.Dojo_Gameset:
                n = 1;
                break;
            case Dojo_List.Dojo_Char:
                n = 2;
                break;
            case Dojo_List.Dojo_Rule:
                n = 3;
                break;
        }

        for (int i = 1; i <= 3; i++)
        {
            if (i == n)
            {
                // transform.Find returns null for a missing path, so these child names must exist
                // under DispTitle or GetComponent throws.
                this.transform.Find("DispTitle/DispTitleText_" + (i + 1).ToString()).GetComponent<UITexture>().alpha = 1f;
            }
            else
            {
                this.transform.Find("DispTitle/DispTitleText_" + (i + 1).ToString()).GetComponent<UITexture>().alpha = 0f;
            }
        }
    }
    //---------------------------------
    // フェードインアニメーション
    private void FadeInAnim(Dojo_List curWndList)
    {
        // The title slides from x 100 to 0 and fades in after a 0.33 delay. The focus panel does
        // the same from x -100 on every page except the character page, where the panel stays
        // hidden.
        this.dispTitle_1.GetComponent<AnimationSolver>().FadeIn(
                        0.33f,
                        0.33f,
                        new Vector3(100f, 0f, 0f),
                        new Vector3(0f, 0f, 0f),
                        0f,
                        1f);
        if (curWndList != Dojo_List.Dojo_Char)
        {
            this.focusInfoRoot.GetComponent<AnimationSolver>().FadeIn(
                            0.33f,
                            0.33f,
                            new Vector3(-100f, 0f, 0f),
                            new Vector3(0f, 0f, 0f),
                            0f,
                            1f);
        }

        // Each page shows the back button plus one right-hand button: Format on the menu page,
        // Select on the character page, Start on the rule page. Each rises from y -502 to -482
        // while fading in, after a 0.5 delay and over 0.4. These pairs match the visible set that
        // ShowCmdButton produces.
        switch (curWndList)
        {
            case Dojo_List.Dojo_Gameset:
                //戻る操作ボタン
                m_btnB.GetComponent<AnimationSolver>().FadeIn(
                            0.5f,
                            0.4f,
                            new Vector3(-700f, -502f, 0f),
                            new Vector3(-700f, -482f, 0f),
                            0f,
                            1f);
                //初期化操作ボタン
                m_btnFormat.GetComponent<AnimationSolver>().FadeIn(
                            0.5f,
                            0.4f,
                            new Vector3(700f, -502f, 0f),
                            new Vector3(700f, -482f, 0f),
                            0f,
                            1f);
                break;
            case Dojo_List.Dojo_Char:
                //戻る操作ボタン
                m_btnB.GetComponent<AnimationSolver>().FadeIn(
                            0.5f,
                            0.4f,
                            new Vector3(-700f, -502f, 0f),
                            new Vector3(-700f, -482f, 0f),
                            0f,
                            1f);
                //決定操作ボタン
                m_btnSelect.GetComponent<AnimationSolver>().FadeIn(
                            0.5f,
                            0.4f,
                            new Vector3(700f, -502f, 0f),
                            new Vector3(700f, -482f, 0f),
                            0f,
                            1f);
                break;
            case Dojo_List.Dojo_Rule:
                //戻る操作ボタン
                m_btnB.GetComponent<AnimationSolver>().FadeIn(
                            0.5f,
                            0.4f,
                            new Vector3(-700f, -502f, 0f),
                            new Vector3(-700f, -482f, 0f),
                            0f,
                            1f);
                //開始操作ボタン
                m_btnStart.GetComponent<AnimationSolver>().FadeIn(
                            0.5f,
                            0.4f,
                            new Vector3(700f, -502f, 0f),
                            new Vector3(700f, -482f, 0f),
                            0f,
                            1f);
                break;
            default:
                break;
        }
    }
    //---------------------------------

    // フェードアウトアニメーション
    private void FadeOutAnim(Dojo_List curWndList, int nTaskID, int nNextWnd)
    {
        // The title drifts up 20 units as it fades from 1 to 0 over 0.3. This roughly matches the
        // 0.33 wait in HidePanel, so the fades finish before the panel is hidden.
        this.dispTitle_1.GetComponent<AnimationSolver>().FadeIn(
                        0f,
                        0.3f,
                        new Vector3(0f, 0f, 0f),
                        new Vector3(0f, 20f, 0f),
                        1f,
                        0f);

        // The focus panel fades from its current alpha, not from 1. On the character page it is
        // already 0, so a fixed start of 1 would flash it visible.
        float tempAlpha = this.focusInfoRoot.GetComponent<UIWidget>().alpha;
        this.focusInfoRoot.GetComponent<AnimationSolver>().FadeIn(
                        0f,
                        0.3f,
                        tempAlpha,
                        0f);

        // Only the two buttons visible on the current page are faded out. The other buttons are
        // already at alpha 0.
        switch (curWndList)
        {
            case Dojo_List.Dojo_Gameset:
                //戻る操作ボタン
                m_btnB.GetComponent<AnimationSolver>().FadeIn(
                            0f,
                            0.33f,
                            1f,
                            0f);
                //初期化操作ボタン
                m_btnFormat.GetComponent<AnimationSolver>().FadeIn(
                            0f,
                            0.33f,
                            1f,
                            0f);
                break;
            case Dojo_List.Dojo_Char:
                //決定操作ボタン
                m_btnSelect.GetComponent<AnimationSolver>().FadeIn(
                            0f,
                            0.3f,
                            1f,
                            0f);
                //戻る操作ボタン
                m_btnB.GetComponent<AnimationSolver>().FadeIn(
                            0f,
                            0.3f,
                            1f,
                            0f);
                break;
            case Dojo_List.Dojo_Rule:
                //戻る操作ボタン
                m_btnB.GetComponent<AnimationSolver>().FadeIn(
                            0f,
                            0.3f,
                            1f,
                            0f);
                //開始操作ボタン
                m_btnStart.GetComponent<AnimationSolver>().FadeIn(
                            0f,
                            0.3f,
                            1f,
                            0f);
                break;
        }
        this.StartCoroutine(HidePanel(0.33f, nTaskID, nNextWnd));
        // The page is reset before the hide finishes. MyDestroy has already cleared isEnableKey,
        // so OnCommand ignores input while the fade runs.
        this.m_wndSelect = Dojo_List.Dojo_Gameset;
    }
    //---------------------------------
    private IEnumerator HidePanel(float delay, int nTaskID = -1, int nWnd = -1)
    {
        // A window switch happens only when both IDs are 0 or more. For example, the back command
        // on the menu page passes task 1 and the main-menu window ID. The extra 0.2-second wait
        // follows the switch, and then this window hides.
        yield return new WaitForSeconds(delay);
        if (nTaskID >= 0 && nWnd >= 0)
        {
            ShogiWndMgr.Instance.SwitchWindow(nTaskID, nWnd);
            yield return new WaitForSeconds(0.2f);
        }
        // Tweens are cleared and the panel is made transparent before the object is deactivated,
        // so the next OnShowWindow starts from a clean state.
        this.DestroyBeforeAnimation();
        this.transform.GetComponent<UIPanel>().alpha = 0f;
        this.gameObject.SetActive(false);
        // Input handling in GameRes is turned back on only after this window is fully hidden.
        GameRes.g_GameRes.EnableKey(true);
    }
    //---------------------------------
    public void MyDestroy(int nTaskID, int nNextWnd)
    {
        // Input is locked first so that no command runs during the fade-out. Only the current
        // page's tab is torn down, and then the IDs are passed on to HidePanel through
        // FadeOutAnim.
        isEnableKey = false;

        switch (this.m_wndSelect)
        {
            case Dojo_List.Dojo_Gameset:
                this.dojoMenuTab.GetComponent<DojoMenuTab>().MyDestroy();
                break;
            case Dojo_List.Dojo_Char:
                this.dojoCharTab.GetComponent<DojoCharTab>().MyDestroy();
                break;
            case Dojo_List.Dojo_Rule:
                this.dojoRuleTab.GetComponent<DojoRuleTab>().MyDestroy();
                break;
        }

        this.FadeOutAnim(this.m_wndSelect, nTaskID, nNextWnd);
    }
    //---------------------------------
    //---------------------------------
    // 操作方法は情報ボタン各部品に対しての使用操作ボタンの変更処理
    public void ChangeWnd(Dojo_List nNewWnd)
    {
        // The button and focus-panel states depend only on the target page, so they are set before
        // the tab handling that compares against the old page.
        this.m_wndTemp = nNewWnd;
        this.ShowCmdButton(nNewWnd);
        this.ShowHideFocusTexture(nNewWnd);
        // Every input flag is cleared. Only this window's flag comes back, through ChangeLockState
        // after one second, and the tabs' flags are left false here.
        this.isEnableKey = false;
        this.dojoMenuTab.GetComponent<DojoMenuTab>().isEnableKey = false;
        this.dojoCharTab.GetComponent<DojoCharTab>().isEnableKey = false;
        this.dojoRuleTab.GetComponent<DojoRuleTab>().isEnableKey = false;

        // Handles four moves: Char to Gameset, Gameset to Char, Rule to Char, and Char to Rule.
        // For example, back on the rule page calls ChangeWnd(Dojo_Char): the rule tab is torn
        // down, the character tab is initialized and shown, title 2 fades 0 to 1 while growing 0.9
        // to 1 over 0.5, and title 3 fades out and shrinks over 0.33.
        switch (nNewWnd)
        {
            case Dojo_List.Dojo_Gameset:
                if (this.m_wndSelect == Dojo_List.Dojo_Char)
                {
                    this.dojoCharTab.GetComponent<DojoCharTab>().MyDestroy();
                    // The incoming title fades in and grows from 0.9 to full scale. The outgoing
                    // title below does the reverse, over a shorter 0.33.
                    this.dispTitles[1].GetComponent<AnimationSolver>().FadeIn(0f,
                        0.5f,
                        0f, 1f, Vector3.one * 0.9f, Vector3.one);
                    this.dispTitles[2].GetComponent<AnimationSolver>().FadeIn(0f, 0.33f,
                        1f, 0f, Vector3.one, Vector3.one * 0.9f);

                    this.dojoMenuTab.GetComponent<DojoMenuTab>().Initialize();
                    this.dojoMenuTab.GetComponent<DojoMenuTab>().OnShowWindow();
                }

                break;
            case Dojo_List.Dojo_Char:
                if (this.m_wndSelect == Dojo_List.Dojo_Rule)
                {
                    this.dojoRuleTab.GetComponent<DojoRuleTab>().MyDestroy();
                    this.dojoCharTab.GetComponent<DojoCharTab>().Initialize();
                    this.dojoCharTab.GetComponent<DojoCharTab>().OnShowWindow();
                    this.dispTitles[2].GetComponent<AnimationSolver>().FadeIn(0f,
                         0.5f,
                         0f, 1f, Vector3.one * 0.9f, Vector3.one);
                    this.dispTitles[3].GetComponent<AnimationSolver>().FadeIn(0f, 0.33f,
                        1f, 0f, Vector3.one, Vector3.one * 0.9f);
                }
                else if (this.m_wndSelect == Dojo_List.Dojo_Gameset)
                {
                    this.dojoMenuTab.GetComponent<DojoMenuTab>().MyDestroy();
                    this.dojoCharTab.GetComponent<DojoCharTab>().Initialize();
                    this.dojoCharTab.GetComponent<DojoCharTab>().OnShowWindow();

                    this.dispTitles[2].GetComponent<AnimationSolver>().FadeIn(0f,
                        0.5f,
                        0f, 1f, Vector3.one * 0.9f, Vector3.one);
                    this.dispTitles[1].GetComponent<AnimationSolver>().FadeIn(0f, 0.33f,
                        1f, 0f, Vector3.one, Vector3.one * 0.9f);
                }

                break;
            case Dojo_List.Dojo_Rule:
                // Initialize1 runs whenever the rule page is the target. The second step depends
                // on the source: coming from the character page the tab is shown with a title
                // cross-fade, and from any other page it gets Initialize2 instead.
                this.dojoRuleTab.GetComponent<DojoRuleTab>().Initialize1();
                if (this.m_wndSelect == Dojo_List.Dojo_Char)
                {
                    this.dojoCharTab.GetComponent<DojoCharTab>().MyDestroy();
                    this.dojoRuleTab.GetComponent<DojoRuleTab>().OnShowWindow();
                    this.dispTitles[3].GetComponent<AnimationSolver>().FadeIn(0f,
                         0.5f,
                         0f, 1f, Vector3.one * 0.9f, Vector3.one);
                    this.dispTitles[2].GetComponent<AnimationSolver>().FadeIn(0f, 0.33f,
                        1f, 0f, Vector3.one, Vector3.one * 0.9f);
                }
                else
                {
                    this.dojoRuleTab.GetComponent<DojoRuleTab>().Initialize2();
                }
                break;
        }

        // The new page is stored only after the switch, because every branch above tests the old
        // page in m_wndSelect.
        this.m_wndSelect = nNewWnd;

        StartCoroutine(ChangeLockState());
    }
    //---------------------------------
    // 初期化、条件変更、決定操作ボタンレイヤー取得、操作属性値(true false)
    public void ShowCmdButton(Dojo_List nextWnd)
    {
        // Sets which buttons each page shows: Format and B on the menu page, B and Select on the
        // character page, Start and B on the rule page. Buttons being shown rise from y -502 to
        // -482. The positions passed for buttons being hidden have no effect, since the hide path
        // does not use them.
        switch (nextWnd)
        {
            case Dojo_List.Dojo_Gameset:
                this.ShowHideCmdButton(this.m_btnFormat,
                                new Vector3(700f, -502f, 0f),
                                new Vector3(700f, -482f, 0f),
                                true);
                this.ShowHideCmdButton(this.m_btnStart,
                                new Vector3(700f, -482f, 0f),
                                new Vector3(700f, -482f, 0f),
                                false);
                this.ShowHideCmdButton(this.m_btnB,
                                new Vector3(-700f, -502f, 0f),
                                new Vector3(-700f, -482f, 0f),
                                true);
                this.ShowHideCmdButton(this.m_btnSelect,
                                new Vector3(700f, -502f, 0f),
                                new Vector3(700f, -482f, 0f),
                                false);
                break;
            case Dojo_List.Dojo_Char:
                this.ShowHideCmdButton(this.m_btnFormat,
                                new Vector3(700f, -482f, 0f),
                                new Vector3(700f, -482f, 0f),
                                false);
                this.ShowHideCmdButton(this.m_btnStart,
                                new Vector3(700f, -482f, 0f),
                                new Vector3(700f, -482f, 0f),
                                false);
                this.ShowHideCmdButton(this.m_btnB,
                                new Vector3(-700f, -502f, 0f),
                                new Vector3(-700f, -482f, 0f),
                                true);
                this.ShowHideCmdButton(this.m_btnSelect,
                                new Vector3(700f, -502f, 0f),
                                new Vector3(700f, -482f, 0f),
                                true);
                break;
            case Dojo_List.Dojo_Rule:
                this.ShowHideCmdButton(this.m_btnFormat,
                                new Vector3(700f, -482f, 0f),
                                new Vector3(700f, -482f, 0f),
                                false);
                this.ShowHideCmdButton(this.m_btnStart,
                                new Vector3(700f, -502f, 0f),
                                new Vector3(700f, -482f, 0f),
                                true);
                this.ShowHideCmdButton(this.m_btnB,
                                new Vector3(-700f, -502f, 0f),
                                new Vector3(-700f, -482f, 0f),
                                true);
                this.ShowHideCmdButton(this.m_btnSelect,
                                new Vector3(700f, -502f, 0f),
                                new Vector3(700f, -482f, 0f),
                                false);
                break;
        }
    }
    //---------------------------------
    // 初期化、条件変更、決定操作ボタンレイヤーの表示と非表示を設定
    private void ShowHideCmdButton(GameObject target, Vector3 startPos, Vector3 targetPos, bool shState)
    {
        // A button already at the requested alpha is left alone. Because B is visible on every
        // page, this stops its rise animation from replaying on each page change. An alpha caught
        // mid-fade matches neither test, so the animation runs again.
        if (shState && target.GetComponent<UITexture>().alpha == 1f)
        {
            return;
        }
        if (shState == false && target.GetComponent<UITexture>().alpha == 0f)
        {
            return;
        }

        if (shState)
        {
            target.GetComponent<AnimationSolver>().FadeIn(
                            0.5f,
                            0.4f,
                            startPos,
                            targetPos,
                            0f,
                            1f);
        }
        else if (shState == false)
        {
            // The hide path fades from 1 to 0 over 0.33 with no delay, in place.
            target.GetComponent<AnimationSolver>().FadeIn(
                            0f,
                            0.33f,
                            1f,
                            0f);
        }
    }
    // 焦点イメージ状態取得、焦点表示制御
    public void ShowHideFocusTexture(Dojo_List nextWnd)
    {
        // The focus panel is shown on the menu and rule pages and hidden on the character page. It
        // fades in place with start and end both at the origin, unlike the sliding fade in
        // FadeInAnim.
        switch (nextWnd)
        {
            case Dojo_List.Dojo_Gameset:
                if (this.focusInfoRoot.GetComponent<UIWidget>().alpha != 1f)
                {
                    this.focusInfoRoot.GetComponent<AnimationSolver>().FadeIn(
                                    0f,
                                    0.33f,
                                    new Vector3(0f, 0f, 0f),
                                    new Vector3(0f, 0f, 0f),
                                    0f,
                                    1f);
                }
                break;
            case Dojo_List.Dojo_Char:
                if (this.focusInfoRoot.GetComponent<UIWidget>().alpha != 0f)
                {
                    this.focusInfoRoot.GetComponent<AnimationSolver>().FadeIn(
                                    0f,
                                    0.33f,
                                    1f,
                                    0f);
                }
                break;
            case Dojo_List.Dojo_Rule:
                if (this.focusInfoRoot.GetComponent<UIWidget>().alpha != 1f)
                {
                    this.focusInfoRoot.GetComponent<AnimationSolver>().FadeIn(
                                    0f,
                                    0.33f,
                                    new Vector3(0f, 0f, 0f),
                                    new Vector3(0f, 0f, 0f),
                                    0f,
                                    1f);
                }
                break;
        }
    }
    //---------------------------------
    // フォーカスイメージ設定
    public void SetFocusTexture_Mode(string focusTexName)
    {
        // The texture is loaded by name from Resources under UI/E1. A missing asset yields null,
        // which is then assigned as the main texture. The panel slides 16 units right while fading
        // out over about 0.083 seconds, the texture is swapped at 0.1 seconds, and a second fade
        // starting at 0.1 brings the panel in from x -16. The swap therefore happens while the
        // panel is invisible.
        Texture focusTex = Resources.Load("UI/E1/" + focusTexName) as Texture;

        this.focusInfoObj.GetComponent<AnimationSolver>().FadeIn(
                            0f,
                            0.25f / 3,
                            new Vector3(0f, -390f, 0f),
                            new Vector3(16f, -390f, 0f),
                            1,
                            0f);
        this.StartCoroutine(this.ChangeFocusTexture(focusTex, 0.1f));
        this.focusInfoObj.GetComponent<AnimationSolver>().FadeIn(
                            0.1f,
                            0.25f / 3,
                            new Vector3(-16f, -390f, 0f),
                            new Vector3(0f, -390f, 0f),
                            0f,
                            1);
    }
    public void SetFocusTexture_Rule(string focusTexName)
    {
        // Same sequence as SetFocusTexture_Mode, loading from the UI/D1 folder instead.
        Texture focusTex = Resources.Load("UI/D1/" + focusTexName) as Texture;

        this.focusInfoObj.GetComponent<AnimationSolver>().FadeIn(
                            0f,
                            0.25f / 3,
                            new Vector3(0f, -390f, 0f),
                            new Vector3(16f, -390f, 0f),
                            1,
                            0f);
        this.StartCoroutine(this.ChangeFocusTexture(focusTex, 0.1f));
        this.focusInfoObj.GetComponent<AnimationSolver>().FadeIn(
                            0.1f,
                            0.25f / 3,
                            new Vector3(-16f, -390f, 0f),
                            new Vector3(0f, -390f, 0f),
                            0f,
                            1);
    }
    //---------------------------------
    private IEnumerator ChangeFocusTexture(Texture tex, float t)
    {
        // The delay must be no shorter than the fade-out length in the callers, or the new texture
        // would appear before the old one is gone.
        yield return new WaitForSeconds(t);
        this.focusInfoObj.GetComponent<UITexture>().mainTexture = tex;
    }
    //--------------------------------------------------------------------------

    //ボタン呼び出し
    public void OnCommand(string objName)
    {
        // Button clicks and key presses both pass this check, so nothing runs while a page change,
        // a fade-out or the reset dialog has input locked.
        if (isEnableKey == false)
        {
            return;
        }

        switch (objName)
        {
            // Back leaves the screen from the menu page, using task 1 and the main-menu window,
            // and otherwise steps back one page.
            case "btnB":
                SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_CANCEL);
                if (m_wndSelect == Dojo_List.Dojo_Gameset)
                {
                    this.MyDestroy(1, (int)ShogiWndMgr.APP_WND_ID.APP_WND_MAINMENU);
                }
                else if (m_wndSelect == Dojo_List.Dojo_Char)
                {
                    this.ChangeWnd(Dojo_List.Dojo_Gameset);
                }
                else if (m_wndSelect == Dojo_List.Dojo_Rule)
                {
                    this.ChangeWnd(Dojo_List.Dojo_Char);
                }
                break;
            case "btnStart":
                SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_SET);

                // Settings are committed in order: game mode, then the rule parameters from the
                // rule tab, then the rule copied into both global rule slots before the CPU level
                // is chosen.
                Global.g_userInfo.SetGameMode(Global.GAME_MODE.GAME_MODE_DOJO_NEW);

                dojoRuleTab.GetComponent<DojoRuleTab>().SetparamsToRuleSetInfo();
                Global.g_playRule = DojoRuleTab.rule_dojo;
                Global.g_ruleSetInfo.ruleset_dojo = DojoRuleTab.rule_dojo;

                // The CPU level comes from the dojo level and the chosen character. At level 0,
                // character 0 gives 0 and characters 1 to 6 give their index plus 2, so character
                // 4 gives 6. At any other level, characters 0 to 7 give their index plus 9, so
                // character 7 gives 16. Other character values leave nCpuLevel as set by the rule
                // copy.
                if (Global.g_userInfo.GetDojoLevel() == 0)
                {
                    switch (Global.g_userInfo.GetDojoChara())
                    {
                        case 0:
                            Global.g_playRule.nCpuLevel = 0;
                            break;
                        case 1:
                            Global.g_playRule.nCpuLevel = 3;
                            break;
                        case 2:
                            Global.g_playRule.nCpuLevel = 4;
                            break;
                        case 3:
                            Global.g_playRule.nCpuLevel = 5;
                            break;
                        case 4:
                            Global.g_playRule.nCpuLevel = 6;
                            break;
                        case 5:
                            Global.g_playRule.nCpuLevel = 7;
                            break;
                        case 6:
                            Global.g_playRule.nCpuLevel = 8;
                            break;
                    }
                }
                else
                {
                    switch (Global.g_userInfo.GetDojoChara())
                    {
                        case 0:
                            Global.g_playRule.nCpuLevel = 9;
                            break;
                        case 1:
                            Global.g_playRule.nCpuLevel = 10;
                            break;
                        case 2:
                            Global.g_playRule.nCpuLevel = 11;
                            break;
                        case 3:
                            Global.g_playRule.nCpuLevel = 12;
                            break;
                        case 4:
                            Global.g_playRule.nCpuLevel = 13;
                            break;
                        case 5:
                            Global.g_playRule.nCpuLevel = 14;
                            break;
                        case 6:
                            Global.g_playRule.nCpuLevel = 15;
                            break;
                        case 7:
                            Global.g_playRule.nCpuLevel = 16;
                            break;
                    }
                }

                // The rule tab is locked before the save so it takes no more input during the
                // hand-off.
                dojoRuleTab.GetComponent<DojoRuleTab>().isEnableKey = false;
                // System data is saved only after the game mode, the rule and the CPU level are
                // all set, so the stored values match the game about to start.
                ShogiSaveData.g_shogiSaveData.SaveSysData();

                // Option and player-info displays are refreshed to the new settings before the
                // screen fades out to the game window with task 0.
                OptionTab.ME.UpdateUIToSettingValue(true);
                PlayerInfoRootControl.ME.UpdateValueToSetting();
                this.gameObject.GetComponent<DojoSettingWnd>().MyDestroy(0, (int)ShogiWndMgr.APP_WND_ID.APP_WND_GAME);

                break;
            case "btnFormat":
                // Reset is allowed only from the menu page. On other pages the command returns
                // without a sound.
                if (m_wndSelect != Dojo_List.Dojo_Gameset)
                {
                    return;
                }
                SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_SET);
                // The menu tab and this window are both locked and the menu focus is dropped while
                // the dialog is open. OnClick_MessageControl restores them.
                this.dojoMenuTab.GetComponent<DojoMenuTab>().isEnableKey = false;
                this.dojoMenuTab.GetComponent<DojoMenuTab>().LooseBtnFocus();
                this.isEnableKey = false;
                // Panel ID 1001 is the value that OnClick_MessageControl tests for, and passing
                // this makes this window the receiver of that callback.
                MessageControl.OnShowWindow("将棋道場の記録を初期化します。よろしいですか？\n（この処理は元に戻せませんのでご注意ください）", (int)MessageControl.PRESET_INDEX.YESNO,
                                            1001, this, -1, false);
                break;
            case "btnSelect":
                // A locked character plays the refusal sound and keeps the character page open,
                // with the selection unchanged.
                if (dojoCharTab.GetComponent<DojoCharTab>().IsLockedCharacter(dojoCharTab.GetComponent<DojoCharTab>().m_nDojoCharSelect))
                {
                    SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_NO);
                    break;
                }
                SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_SET);
                dojoCharTab.GetComponent<DojoCharTab>().SetFocus();
                dojoCharTab.GetComponent<DojoCharTab>().ShowSelectedPlayerInfo();
                dojoCharTab.GetComponent<DojoCharTab>().ShowMyInfo();
                // The chosen index is stored in the user info, where btnStart later reads it
                // through GetDojoChara, and then the rule page opens.
                Global.g_userInfo.SetDojoChara(dojoCharTab.GetComponent<DojoCharTab>().m_nDojoCharSelect);
                this.ChangeWnd(Dojo_List.Dojo_Rule);
                break;
        }
    }
    // イベント使用を設定
    public void EnableKey(bool enable)
    {
        // Only the tab of the current page follows the flag. The other two tabs keep whatever
        // value they had.
        this.isEnableKey = enable;
        switch (m_wndSelect)
        {
            case Dojo_List.Dojo_Gameset:
                this.dojoMenuTab.GetComponent<DojoMenuTab>().isEnableKey = enable;
                break;
            case Dojo_List.Dojo_Char:
                this.dojoCharTab.GetComponent<DojoCharTab>().isEnableKey = enable;
                break;
            case Dojo_List.Dojo_Rule:
                this.dojoRuleTab.GetComponent<DojoRuleTab>().isEnableKey = enable;
                break;
        }
    }
    public bool IsEnableKey()
    {
        return this.isEnableKey;
    }
    //---------------------------------
    // 更新
    private void Update()
    {
        // Keys are ignored while the message panel is fully opaque, which is the case while the
        // reset dialog is up. During the dialog's own fades its alpha is below 1, so this check
        // lets input through, and isEnableKey must block it.
        if (MessageControl.ME.gameObject.GetComponent<UIPanel>().alpha == 1f)
        {
            return;
        }
        if (this.isEnableKey == false)
        {
            return;
        }
        this.CheckKeyEvent();
    }
    // キーイベント制御
    public override void OnKeyHold(KEYS key, int nController)
    {
    }
    public override void OnKeyPress(KEYS key, int nController)
    {
        // The same two guards as Update are repeated here, so a press that reaches this handler by
        // another route is still filtered.
        if (MessageControl.ME.gameObject.GetComponent<UIPanel>().alpha == 1f)
        {
            return;
        }
        if (this.isEnableKey == false)
        {
            return;
        }
        switch (key)
        {
            // Each key plays its button's click animation before running the same command that a
            // click would.
            case KEYS.B:
            case KEYS.ALT_B:
                this.m_btnB.GetComponent<AnimationSolver>().ClickCmdButton();
                this.OnCommand("btnB");
                break;
            case KEYS.A:
            case KEYS.ALT_A:
                // A selects the character on the character page and starts the game on the rule
                // page. On the menu page it does nothing.
                if (m_wndSelect == Dojo_List.Dojo_Char)
                {
                    this.m_btnSelect.GetComponent<AnimationSolver>().ClickCmdButton();
                    this.OnCommand("btnSelect");
                }
                if (m_wndSelect == Dojo_List.Dojo_Rule)
                {
                    this.m_btnStart.GetComponent<AnimationSolver>().ClickCmdButton();
                    this.OnCommand("btnStart");
                }
                break;
            case KEYS.Y:
                // Y maps to reset only on the menu page, which matches the page check inside
                // OnCommand.
                if (m_wndSelect == Dojo_List.Dojo_Gameset)
                {
                    this.m_btnFormat.GetComponent<AnimationSolver>().ClickCmdButton();
                    this.OnCommand("btnFormat");
                }
                break;
            default:
                break;
        }
    }
    //---------------------------------
    //---------------------------------

    public void PlayCursorAudio()
    {
        // Plays the cursor sound for code that moves focus.
        SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_CURSOR);
    }

    public void OnClick_MessageControl(int panelID, int btnIndex)
    {
        // Only the reset dialog with ID 1001 is handled. Button 0 resets the dojo record, erases
        // pause data 1 and 2 and saves. Button 1 cancels. Both paths unlock the menu tab and this
        // window and restore the menu focus. Any other index leaves everything locked.
        if (panelID == 1001)
        {
            switch (btnIndex)
            {
                case 0:
                    Global.g_userInfo.InitDojo();
                    Game.GameEngine.ErasePauseData(1);
                    Game.GameEngine.ErasePauseData(2);
                    ShogiSaveData.g_shogiSaveData.SaveSysData();
                    this.dojoMenuTab.GetComponent<DojoMenuTab>().isEnableKey = true;
                    this.dojoMenuTab.GetComponent<DojoMenuTab>().UpdateBtnFocus();
                    this.isEnableKey = true;
                    break;
                case 1:
                    this.dojoMenuTab.GetComponent<DojoMenuTab>().isEnableKey = true;
                    this.dojoMenuTab.GetComponent<DojoMenuTab>().UpdateBtnFocus();
                    this.isEnableKey = true;
                    break;
                default:
                    break;
            }
        }
    }
}
