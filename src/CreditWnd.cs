/*
 * Runs the credits dialog. Showing it puts the title, back button and board at their start poses
 * and fades them in. Leaving it fades them out, switches to another window and hides the panel.
 * Key input is gated by the isEnableKey flag, which opens 0.5 s after OnShowWindow and closes as
 * soon as MyDestroy starts. The B key (through Update, CheckKeyEvent and OnKeyPress) and a touch
 * passed on by CreditWndButton both end in OnCommand("btnB"), which returns to the main menu.
 * Awake also starts HidePanel with no target window, so the object deactivates itself 0.33 s after
 * it loads.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Title: CreditWnd <br />
/// Description: クレジットダイアログのイベントを制御する <br />
/// </summary>
public class CreditWnd : KeyEventHandler
{
    /// <summary>
    /// Read by Update, OnCommand and, through IsEnableKey, by CreditWndButton, so one flag blocks
    /// both keys and touches.
    /// </summary>
    private bool isEnableKey; //キーイベントを有効にするか
    /// <summary>
    /// Set in Awake, so it refers to whichever instance woke last.
    /// </summary>
    public static CreditWnd Instance;

    public GameObject dispTitle;
    public GameObject btnB;
    public GameObject board;
    public GameObject fadeBlack;

    void Awake()
    {
        Instance = this;
        //先にAnimationSolverコンポーネントを追加しておく
        if (gameObject.transform.GetComponent<AnimationSolver>() == null)
            gameObject.AddComponent<AnimationSolver>();

        if (dispTitle.GetComponent<AnimationSolver>() == null)
            dispTitle.AddComponent<AnimationSolver>();

        if (btnB.GetComponent<AnimationSolver>() == null)
            btnB.AddComponent<AnimationSolver>();

        if (board.GetComponent<AnimationSolver>() == null)
            board.AddComponent<AnimationSolver>();

        if (fadeBlack.GetComponent<AnimationSolver>() == null)
            fadeBlack.AddComponent<AnimationSolver>();

        // Both ids default to -1 here, so HidePanel skips the window switch and only strips tweens
        // and deactivates the object.
        StartCoroutine(HidePanel(0.33f));
    }

    /// <summary>
    /// Removes any TweenPosition, TweenAlpha and TweenScale left on the title, board and back
    /// button; fadeBlack is not touched.
    /// </summary>
    public void DestroyBeforeAnimation()
    {
        if (dispTitle.GetComponent<TweenPosition>() != null)
            Destroy(dispTitle.GetComponent<TweenPosition>());
        if (dispTitle.GetComponent<TweenAlpha>() != null)
            Destroy(dispTitle.GetComponent<TweenAlpha>());
        if (dispTitle.GetComponent<TweenScale>() != null)
            Destroy(dispTitle.GetComponent<TweenScale>());

        if (board.GetComponent<TweenPosition>() != null)
            Destroy(board.GetComponent<TweenPosition>());
        if (board.GetComponent<TweenAlpha>() != null)
            Destroy(board.GetComponent<TweenAlpha>());
        if (board.GetComponent<TweenScale>() != null)
            Destroy(board.GetComponent<TweenScale>());

        if (btnB.GetComponent<TweenPosition>() != null)
            Destroy(btnB.GetComponent<TweenPosition>());
        if (btnB.GetComponent<TweenAlpha>() != null)
            Destroy(btnB.GetComponent<TweenAlpha>());
        if (btnB.GetComponent<TweenScale>() != null)
            Destroy(btnB.GetComponent<TweenScale>());
    }

    public void OnInitWindow()
    {
        SoundManager.m_pYomiSound.PlayBGM(Game.GameEngine.WSD_BGM_SETTING);
        // These start poses match the start values in FadeInAnim: title at x=100, button at
        // (-700,-505), board at scale 0.8375. Change them together.
        dispTitle.GetComponent<AnimationSolver>().SetInit(new Vector3(100.0f, 0, 0), 0);
        btnB.GetComponent<AnimationSolver>().SetInit(new Vector3(-700, -505, 0), 0, Vector3.one);
        board.GetComponent<AnimationSolver>().SetInit(new Vector3(0, -33, 0), 0, new Vector3(0.8375f, 0.8375f, 1));
    }

    public void OnShowWindow()
    {
        OnInitWindow();
        StartCoroutine(FadeInAnim(0.0f));
        // The 0.5 s lock outlasts the 0.33 s fade-in, so input is accepted only after the dialog
        // has settled.
        StartCoroutine(ChangeLockState());
    }

    private IEnumerator ChangeLockState()
    {
        yield return new WaitForSeconds(0.5f);

        isEnableKey = true;
    }

    public void MyDestroy(int nTaskID, int nNextWnd)
    {
        // Cleared before the fade starts, so a second press during the 0.3 s fade-out cannot start
        // another MyDestroy.
        isEnableKey = false;
        FadeoutAnim(nTaskID, nNextWnd);
    }

    private IEnumerator FadeInAnim(float delay)
    {
        yield return new WaitForSeconds(delay);

        transform.transform.GetComponent<UIPanel>().alpha = 1;

        dispTitle.GetComponent<AnimationSolver>().FadeIn(0, 0.33f, new Vector3(100.0f, 0, 0), new Vector3(0, 0, 0), 0, 1);
        // The button rises 20 units, from y=-505 to y=-485. The board grows from 0.8375 to 0.9375
        // scale over the same 0.33 s.
        btnB.GetComponent<AnimationSolver>().FadeIn(0, 0.33f, new Vector3(-700, -505, 0), new Vector3(-700, -485, 0), 0, 1);
        board.GetComponent<AnimationSolver>().FadeIn(0, 0.33f, new Vector3(0, -33, 0), new Vector3(0, -33, 0), 0, 1, new Vector3(0.8375f, 0.8375f, 1), new Vector3(0.9375f, 0.9375f, 1));
    }

    private void FadeoutAnim(int nTaskID, int nNextWnd)
    {
        dispTitle.GetComponent<AnimationSolver>().FadeOut(0, 0.3f, Vector3.zero, new Vector3(0, 20, 0), 1, 0);
        btnB.GetComponent<AnimationSolver>().FadeOut(0, 0.3f, 1, 0);
        // Fades last 0.3 s and HidePanel waits 0.33 s, so the panel is hidden only after the
        // fade-out has run.
        board.GetComponent<AnimationSolver>().FadeOut(0, 0.3f, 1, 0, new Vector3(0.9375f, 0.9375f, 1), new Vector3(0.8375f, 0.8375f, 1));
        StartCoroutine(HidePanel(0.33f, nTaskID, nNextWnd));
    }

    private IEnumerator HidePanel(float delay,int nTaskID = -1,int nWnd = -1)
    {
        yield return new WaitForSeconds(delay);

        // Only a real target (both ids 0 or more) switches windows; the startup call from Awake
        // passes -1 and skips this.
        if (nTaskID >= 0 && nWnd >= 0)
        {
            ShogiWndMgr.Instance.SwitchWindow(nTaskID, nWnd);
            // Waits 0.2 s after the switch before the panel is torn down and deactivated.
            yield return new WaitForSeconds(0.2f);
        }

        DestroyBeforeAnimation();
        gameObject.SetActive(false);

        //キーを離したとき再度呼ばれるようにα値を戻しておく
        transform.transform.GetComponent<UIPanel>().alpha = 1;
    }

    public void OnCommand(string cmd)
    {
        // Ignores every command while locked, e.g. during the first 0.5 s after showing or once
        // the fade-out has begun.
        if (isEnableKey == false)
            return;

        switch (cmd)
        {
            case "btnB":
                SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_CANCEL);
                // Passes task id 1 and the main menu window id; HidePanel hands them to
                // ShogiWndMgr.SwitchWindow after the fade.
                MyDestroy(1, (int)ShogiWndMgr.APP_WND_ID.APP_WND_MAINMENU);
                isEnableKey = false;
                break;
        }
    }

    public void EnableKey(bool enable)
    {
        isEnableKey = enable;
    }
    public bool IsEnableKey()
    {
        return isEnableKey;
    }

    // Update is called once per frame
    private void Update()
    {
        // Key polling runs only while unlocked, so OnKeyPress never fires during fades.
        if (isEnableKey == false)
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
            case KEYS.B:
            // B and ALT_B play the button's click animation and then take the same path as a touch
            // on btnB.
            case KEYS.ALT_B:
                btnB.GetComponent<AnimationSolver>().ClickCmdButton();
                OnCommand("btnB");
                break;
        }
    }
}
