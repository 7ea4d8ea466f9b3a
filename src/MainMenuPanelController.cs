/*
 * Runs the main menu panel. Awake makes sure each animated element has an AnimationSolver,
 * collects the first seven children of menuBtnRoot as the menu buttons, and schedules the panel to
 * deactivate itself. OnShowWindow resets every element to its start pose, fades them in after 0.33
 * s and turns key input on after 0.75 s. MyDestroy turns keys off, fades the panel out, and 0.33 s
 * later either opens the settings window or switches to another window through ShogiWndMgr before
 * deactivating. The focus index and focus handling come from the MainMenuPanelButtons component on
 * the same object.
 */
using UnityEngine;
using System.Collections;

public class MainMenuPanelController : MonoBehaviour {
    public const string IDS_MSG_PAUSEDATA = "中断データがあります。対局を再開しますか？\n（再開後、中断データは破棄されます）\n（新規対局を行うには中断している対局を終わらせる必要があります）"; //ダイアログ
    public const string IDS_MSG_GOTITLE = "タイトル画面へ戻ります。\nよろしいですか？";	//ダイアログ

    /// <summary>
    /// Set true by ChangeLockState 0.75 s after OnShowWindow, set false by MyDestroy, and also set
    /// directly through EnableKey.
    /// </summary>
    public bool isEnableKey;		//キーイベントの可否

    // Window ids (ShogiWndMgr.APP_WND_ID) of the seven menu buttons, the title and the resumed game.
    public enum MENU_WINDOW_ID { SETUP = 4, GAME_LEVEL_SELECT = 7, OPERATION = 14, GAME_SITUATION = 6, EXTERNAL_CONTROL_CLASS = 8, TOWRITER = 15, GAME_RECORD = 9, TITLE = 2, KIFU = 19 }

    public GameObject dispTitleBG_1;
    public GameObject menuBtnRoot;
    public GameObject[] menuBtns;
    public GameObject focusInfo;
    public GameObject focusInfoText;
    public GameObject btnB;
    public GameObject fadeBlack;
    public Texture[] focusTextures;

    /// <summary>
    /// Final local positions for the seven buttons during FadeInAnim, matched by index to menuBtns.
    /// They form two rows (y 240 and 10) at x -620, 0 and 620, with the seventh button centred
    /// below at y -220. Each button slides out from the origin to its slot.
    /// </summary>
    readonly Vector3[] initBtnPoses = {
        new Vector3(-620, 240),
        new Vector3(-620, 10),
        new Vector3(0, 240),
        new Vector3(0, 10),
        new Vector3(620, 240),
        new Vector3(620, 10),
        new Vector3(0, -220),
    };

    /// <summary>
    /// AnimationSolver is added where missing so every later GetComponent&lt;AnimationSolver&gt;()
    /// call has a component to use.
    /// </summary>
    void Awake() {
        if (dispTitleBG_1.GetComponent<AnimationSolver>() == null) dispTitleBG_1.AddComponent<AnimationSolver>();
        if (menuBtnRoot.GetComponent<AnimationSolver>() == null) menuBtnRoot.AddComponent<AnimationSolver>();
        // Replaces any inspector-assigned array. menuBtnRoot needs at least seven children,
        // otherwise GetChild throws.
        menuBtns = new GameObject[7];
        for (int i = 0; i < 7; i++) {
            menuBtns[i] = menuBtnRoot.transform.GetChild(i).gameObject;
            if (menuBtns[i].GetComponent<AnimationSolver>() == null) menuBtns[i].AddComponent<AnimationSolver>();
        }
        if (focusInfo.GetComponent<AnimationSolver>() == null) focusInfo.AddComponent<AnimationSolver>();
        if (focusInfoText.GetComponent<AnimationSolver>() == null) focusInfoText.AddComponent<AnimationSolver>();
        if (btnB.GetComponent<AnimationSolver>() == null) btnB.AddComponent<AnimationSolver>();
        if (fadeBlack.GetComponent<AnimationSolver>() == null) fadeBlack.AddComponent<AnimationSolver>();
		

        // HidePanel is called with its default -1 ids, so it switches no window and only
        // deactivates the panel after 0.33 s.
        StartCoroutine(HidePanel(0.33f));
    }

    private void CheckController() {
        Global.CheckController1(false);          //PS3コントローラが接続されていたら
        transform.GetComponent<MainMenuPanelButtons>().SetControllerMode();  //PS3コントローラぽくなる
    }

    /// <summary>
    /// OnInitWindow has to run before FadeInAnim so the fade starts from the reset poses. Keys
    /// unlock at 0.75 s, while the button fades are still running after the 0.33 s delay.
    /// </summary>
    public void OnShowWindow() {
        CheckController();
        OnInitWindow();
        StartCoroutine(FadeInAnim(0.33f));
        StartCoroutine(ChangeLockState());
    }

    IEnumerator ChangeLockState() {
        yield return new WaitForSeconds(0.75f);
        isEnableKey = true;
    }

    /// <summary>
    /// Keys go off first so no input is handled during the 0.3 s fade-out.
    /// </summary>
    public void MyDestroy(int nTaskID, int nNextWnd) {
        isEnableKey = false;
        FadeoutPanel(nTaskID, nNextWnd);
    }

    /// <summary>
    /// Puts each element at the pose FadeInAnim starts from, e.g. the title offset to x=100 and the
    /// focus info to x=-100, all at the first value 0. Also clears the continue-game flag and
    /// resets the opponent tab selection to 0.
    /// </summary>
    public void OnInitWindow() {
        dispTitleBG_1.GetComponent<AnimationSolver>().SetInit(new Vector3(100, 0, 0), 0);
        menuBtnRoot.GetComponent<AnimationSolver>().SetInit(new Vector3(0, 0, 0), 0, Vector3.one);
        focusInfo.GetComponent<AnimationSolver>().SetInit(new Vector3(-100, 0, 0), 0);
        for (int i = 0; i < 7; i++) {
            menuBtns[i].GetComponent<AnimationSolver>().SetInit(new Vector3(0, 0, 0), 0, Vector3.one);
        }
        btnB.GetComponent<AnimationSolver>().SetInit(new Vector3(-700, -482, 0), 0);
        // The B button's child texture starts invisible.
        btnB.transform.GetChild(0).GetComponent<UITexture>().alpha = 0;
        fadeBlack.GetComponent<UITexture>().alpha = 0;
        SoundManager.m_pYomiSound.PlayBGM(Game.GameEngine.WSD_BGM_TITLE);

        Game.GameEngine.isContinueGame = false;
        SelOppTab.Instance.g_nSelOppTabButtonSelect = 0;
    }

    /// <summary>
    /// The panel alpha is restored to 1 only after the delay. Button fades start 0.1 s later than
    /// the title and move from the origin to initBtnPoses[i].
    /// </summary>
    IEnumerator FadeInAnim(float delay) {
        yield return new WaitForSeconds(delay);
        this.transform.GetComponent<UIPanel>().alpha = 1f;
        
		//表示タイトル
        dispTitleBG_1.GetComponent<AnimationSolver>().FadeIn(0f, 0.35f, new Vector3(100, 0, 0), new Vector3(0, 0, 0), 0, 1);
		//メインメニューボタン
		menuBtnRoot.GetComponent<AnimationSolver>().FadeIn(0f, 0.1f, new Vector3(0, 0, 0), new Vector3(0, 0, 0), 0, 1);
		//メインメニューフォーカス
		focusInfo.GetComponent<AnimationSolver>().FadeIn(0f, 0.35f, new Vector3(-100, 0, 0), new Vector3(0, 0, 0), 0, 1);
		//個々のボタン
		for (int i = 0; i < 7; i++) {
            menuBtns[i].GetComponent<AnimationSolver>().FadeIn(0.1f, 0.07f, new Vector3(0f, 0, 0), initBtnPoses[i], 0, 1);
        }
        btnB.GetComponent<AnimationSolver>().FadeIn(0.1f, 0.27f, new Vector3(-700, -482, 0), new Vector3(-700, -482, 0), 0, 1);
        // The focus description shows the texture for the index MainMenuPanelButtons currently
        // holds.
        ChangeFocusText(transform.GetComponent<MainMenuPanelButtons>().idx);
        yield return new WaitForSeconds(1f);
        // Button focus is applied one second after the fades start, once the 0.07 s button moves
        // are well finished.
        transform.GetComponent<MainMenuPanelButtons>().SetFocus();
    }

    /// <summary>
    /// The title drifts from its current position to (0,20) while fading, the button root shrinks
    /// to 0.9 scale, and every button loses focus. HidePanel runs at 0.33 s, just after these 0.3 s
    /// fades.
    /// </summary>
    public void FadeoutPanel(int nTaskID, int nNextWnd) {
        dispTitleBG_1.GetComponent<AnimationSolver>().FadeOut(0f, 0.3f, dispTitleBG_1.transform.localPosition, new Vector3(0, 20, 0), 1, 0);
		menuBtnRoot.GetComponent<AnimationSolver>().FadeOut(0f, 0.3f, new Vector3(0, 0, 0), new Vector3(0, 0, 0), 1, 0, Vector3.one, Vector3.one *0.9f);
		TweenAlpha.Begin(focusInfo, 0.3f, 0);
        TweenAlpha.Begin(btnB, 0.3f, 0);
        for (int i = 0; i < 7; i++) {
            menuBtns[i].GetComponent<AnimationSolver>().LooseFocus();
        }

        StartCoroutine(HidePanel(0.33f, nTaskID, nNextWnd));
    }

    /// <summary>
    /// Both ids must be 0 or more for a window change. The settings id opens SettingWnd directly
    /// instead of going through SwitchWindow. The extra 0.2 s wait keeps this panel up briefly
    /// while the next window appears.
    /// </summary>
    IEnumerator HidePanel(float delay, int nTaskID = -1, int nWnd = -1) {
        yield return new WaitForSeconds(delay);
		
        if (nTaskID >= 0 && nWnd >= 0) {
            if (nWnd == (int)ShogiWndMgr.APP_WND_ID.APP_WND_SETTINGS) {
                SettingWnd.Instance.OnShowWindow(true);
            }
            else {
				ShogiWndMgr.Instance.SwitchWindow(nTaskID, nWnd);
			}
			
            yield return new WaitForSeconds(0.2f);
        }
		
        this.gameObject.SetActive(false);
        // Alpha is put back to 1 after deactivation so the panel is not left at a lowered value.
        transform.GetComponent<UIPanel>().alpha = 1f;
    }

    /// <summary>
    /// The text slides 20 units right and fades out over 1/12 s. At 0.1 s the texture is swapped
    /// and the text slides in from x=-20. index must be a valid position in focusTextures.
    /// </summary>
    public void ChangeFocusText(int index) {
        focusInfoText.GetComponent<AnimationSolver>().FadeIn(0f, 1f / 12f, new Vector3(0, -390, 0), new Vector3(20, -390, 0), 1, 0);
        StartCoroutine(ChangeTexture(index, 0.1f));
        focusInfoText.GetComponent<AnimationSolver>().FadeIn(0.1f, 1f / 12f, new Vector3(-20, -390, 0), new Vector3(0, -390, 0), 0, 1);
    }

    IEnumerator ChangeTexture(int index, float t) {
        yield return new WaitForSeconds(t);
        focusInfoText.GetComponent<UITexture>().mainTexture = focusTextures[index];
    }

    public void EnableKey(bool enable) {
        isEnableKey = enable;
    }
}
