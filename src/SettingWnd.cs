/*
 * Runs the settings screen and its open and close animations. Awake finds the command buttons,
 * focus-info text and title among the children and gives each an AnimationSolver. OnShowWindow
 * registers the window with ShogiWndMgr, moves everything to its start offsets through
 * OnInitWindow, fades it in, and allows input after half a second. Key presses through OnKeyPress
 * and clicks forwarded by SettingWndButton both end in OnCommand, which saves and closes or opens
 * a reset dialog. isEnableKey gates Update and OnCommand; it is cleared while closing or while the
 * dialog is open, and OnClick_MessageControl sets it again together with the OptionTab's own flag.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 設定画面
/// </summary>
public class SettingWnd : KeyEventHandler, MessageControlEvent
{
    /// <summary>
    /// Confirmation text for btnFormat; the dialog's answer comes back to OnClick_MessageControl
    /// under message ID 1001.
    /// </summary>
    private string IDS_INIT_OPTIONS = "すべてのゲーム設定を初期状態に戻します。" + "\n" + "よろしいですか？";

    /// <summary> 入力可否 </summary>
    private bool isEnableKey = false;

    /// <summary>
    /// Awake uses optionTab without looking it up, so it must be assigned before Awake runs.
    /// </summary>
    public GameObject optionTab;
    /// <summary>
    /// Awake replaces these three button references with the children named btnSelect, btnFormat
    /// and btnB, so any value set beforehand is overwritten.
    /// </summary>
    public GameObject m_btnSelect;
    public GameObject m_btnFormat;
    public GameObject m_btnB;

    /// <summary>フォーカス情報ターゲット </summary>
    public GameObject focusInfoRoot;
    /// <summary> フォーカス情報</summary>
    public GameObject focusInfoObj;
    /// <summary> ディスプレイ変更設定タイトルルートターゲット</summary>
    public GameObject dispTitle_Root;
	public GameObject fadeBlack;

    /// <summary>
    /// Set in Awake; if several instances wake, the last one is kept.
    /// </summary>
    public static SettingWnd Instance;

    /// <summary>
    /// Records whether OnInitWindow started the settings BGM, so that closing onto an active game
    /// restarts the game BGM only in that case.
    /// </summary>
    bool m_bUpdateSound;

	/// <summary>
	/// Each child named here must exist, because transform.Find returns null for a missing child
	/// and the .gameObject access would then throw.
	/// </summary>
	private void Awake()
	{
		Instance = this;

        m_btnB = transform.Find("btnB").gameObject;
        if (m_btnB.GetComponent<AnimationSolver>() == null)
        {
            m_btnB.AddComponent<AnimationSolver>();
        }
        m_btnSelect = transform.Find("btnSelect").gameObject;
        if (m_btnSelect.GetComponent<AnimationSolver>() == null)
        {
			m_btnSelect.AddComponent<AnimationSolver>();
		}
        m_btnFormat = transform.Find("btnFormat").gameObject;
        if (m_btnFormat.GetComponent<AnimationSolver>() == null)
        {
			m_btnFormat.AddComponent<AnimationSolver>();
		}
        
		// OptionTab
		if (optionTab.GetComponent<AnimationSolver>() == null)
		{
			optionTab.AddComponent<AnimationSolver>();
		}

		//FocusInfo
		focusInfoRoot = transform.Find("FocusInfo").gameObject;
		if (focusInfoRoot.GetComponent<AnimationSolver>() == null)
		{
			focusInfoRoot.AddComponent<AnimationSolver>();
		}
		focusInfoObj = transform.Find("FocusInfo/FocusInfoText").gameObject;
		if (focusInfoObj.GetComponent<AnimationSolver>() == null)
		{
			focusInfoObj.AddComponent<AnimationSolver>();
		}

		// DispTitle
		if (dispTitle_Root == null)
		{
			dispTitle_Root = transform.Find("DispTitle").gameObject;
		}
		if (dispTitle_Root.GetComponent<AnimationSolver>() == null)
		{
			dispTitle_Root.AddComponent<AnimationSolver>();
		}

		if (fadeBlack.GetComponent<AnimationSolver>() == null)
		{
			fadeBlack.AddComponent<AnimationSolver>();
		}

	}

    void Start()
    {
    }

    /// <summary>
    /// ウィンドウ初期化
    /// </summary>
    public void OnInitWindow(bool fNewSound = true)
    {
        ChangeControlBtnTextrure();

        m_bUpdateSound = fNewSound;
        // With false, the BGM that is already playing continues, and m_bUpdateSound stops
        // OnCommand from restarting the game BGM on close.
        if (fNewSound)
        {
            SoundManager.m_pYomiSound.PlayBGM(Game.GameEngine.WSD_BGM_SETTING);
        }

        dispTitle_Root.GetComponent<AnimationSolver>().SetInit(new Vector3(100, 0, 0), 0);
        focusInfoRoot.GetComponent<AnimationSolver>().SetInit(new Vector3(-100, 0, 0), 0);

        m_btnB.GetComponent<AnimationSolver>().SetInit(new Vector3(-700, -502, 0), 0);
        m_btnFormat.GetComponent<AnimationSolver>().SetInit(new Vector3(0, -502, 0), 0);
        m_btnSelect.GetComponent<AnimationSolver>().SetInit(new Vector3(700, -502, 0), 0);

        optionTab.GetComponent<OptionTab>().OnInitWindow();
    }

    // 十字キーがあるかどうかで、操作ボタンのテクスチャを切り替える
    public void ChangeControlBtnTextrure()
    {
        // When the left/right key pad check succeeds, all three buttons get the _2P images;
        // otherwise they get the plain ones.
        if (IsExistLeftRightKeyPad())
        {
            m_btnB.GetComponent<UITexture>().mainTexture = Resources.Load("UI/COMMON/COMN_btnC_02_2P") as Texture;
            m_btnFormat.GetComponent<UITexture>().mainTexture = Resources.Load("UI/COMMON/COMN_btnC_04_2P") as Texture;
            m_btnSelect.GetComponent<UITexture>().mainTexture = Resources.Load("UI/COMMON/COMN_btnC_05_2P") as Texture;
        }
        else
        {
            m_btnB.GetComponent<UITexture>().mainTexture = Resources.Load("UI/COMMON/COMN_btnC_02") as Texture;
            m_btnFormat.GetComponent<UITexture>().mainTexture = Resources.Load("UI/COMMON/COMN_btnC_04") as Texture;
            m_btnSelect.GetComponent<UITexture>().mainTexture = Resources.Load("UI/COMMON/COMN_btnC_05") as Texture;
        }
    }


    /// <summary>
    /// タイトルセット
    /// </summary>
    public void SetTitle()
    {
    }



    public void OnShowWindow(bool fNewSound = true)
    {
        // The window ID is registered before any initialisation, so the manager already treats
        // this as the current window.
        ShogiWndMgr.Instance.SetCurrentWndId(ShogiWndMgr.APP_WND_ID.APP_WND_SETTINGS);

        OnInitWindow(fNewSound);

        optionTab.GetComponent<OptionTab>().OnShowWindow();

        // Restores the panel that HidePanel set to alpha 0 when the window last closed.
        transform.GetComponent<UIPanel>().alpha = 1;

        FadeInAnim();

        optionTab.GetComponent<OptionTab>().OnInitWindow();

        // Update and OnCommand ignore all input until this coroutine sets isEnableKey 0.5 s later.
        StartCoroutine(ChangeLockState());
    }

    private IEnumerator ChangeLockState()
    {
        yield return new WaitForSeconds(0.5f);
        isEnableKey = true;
    }

    /// <summary>
    /// Hides the window rather than destroying it: input stops at once, the fade-out starts, and
    /// after 0.66 s (after HidePanel's 0.33 s) input on GameRes is switched on again.
    /// </summary>
    private IEnumerator MyDestroy()
    {
        isEnableKey = false;
        optionTab.GetComponent<OptionTab>().MyDestroy();

        FadeOutAnim();
        yield return new WaitForSeconds(0.66f);

        GameRes.g_GameRes.EnableKey(true);

    }

    /// <summary>
    /// 操作ボタンの表示アニメーション
    /// </summary>
    public void ShowCmdButton()
    {
        ShowHideCmdButton(m_btnSelect, new Vector3(700, -502, 0), new Vector3(700, -482, 0), true);
        ShowHideCmdButton(m_btnFormat, new Vector3(0, -502, 0), new Vector3(0, -482, 0), true);
        ShowHideCmdButton(m_btnB, new Vector3(-700, -502, 0), new Vector3(-700, -482, 0), true);
    }

    /// <summary>
    /// Returns early when the button already has the target alpha, so a repeated show or hide does
    /// not restart its animation. Hiding only fades and does not move the button.
    /// </summary>
    private void ShowHideCmdButton(GameObject target, Vector3 startPos, Vector3 targetPos, bool shState)
    {
        if (shState)
        {
            // An exact float comparison, so the early return happens only when the alpha ends at
            // exactly 1 or 0.
            if (target.GetComponent<UITexture>().alpha == 1.0f)
            {
                return;
            }
        }
        else
        {
            if (target.GetComponent<UITexture>().alpha == 0.0f)
            {
                return;
            }
        }

        if (shState)
        {
            target.GetComponent<AnimationSolver>().FadeIn(0.5f, 0.4f, startPos, targetPos, 0, 1);
        }
        else
        {
            target.GetComponent<AnimationSolver>().FadeIn(0f, 0.33f, 1, 0);
        }
    }

    /// <summary>
    /// ボタン押下表示状態をクリア
    /// </summary>
    public void SetBtnInitStatus()
    { }

    /// <summary>
    /// フォーカステクスチャーを指定位置にアニメーション
    /// </summary>
    /// <param name="focusTexName">フォーカステクスチャー名</param>
    public void SetFocusTexture(string focusTexName)
    {
        // すでに同じテクスチャが貼られていたら、処理を終了
        if (focusInfoObj.GetComponent<UITexture>().mainTexture.name == focusTexName)
        {
            return;
        }
        // 切り替える新テクスチャ
        Texture newTex = Resources.Load("UI/OP1/" + focusTexName) as Texture;

		// Nothing happens unless mainTexture is non-null and its name differs from focusTexName.
		// The first call moves the text from x 0 to 16 and alpha 1 to 0 over 1/12 s. The texture
		// swap runs at 0.1 s, just after that ends. The second call is also delayed 0.1 s and
		// brings the text from x -16 to 0 and alpha 0 to 1.
		focusInfoObj.GetComponent<AnimationSolver>().FadeIn(0f, 1.0f / 12f, new Vector3(0, -390, 0), new Vector3(16, -390, 0), 1, 0);
		StartCoroutine(ChangeFocusTexture(newTex, 0.1f));
		focusInfoObj.GetComponent<AnimationSolver>().FadeIn(0.1f, 1.0f / 12f, new Vector3(-16, -390, 0), new Vector3(0, -390, 0), 0, 1);
	}

	/// <summary>
	/// フォーカステクスチャーを指定位置にアニメーション
	/// </summary>
	/// <param name="focusTexName">フォーカステクスチャー名</param>
	public void SetFocusTextureWithoutAnimation(string focusTexName)
	{
		// すでに同じテクスチャが貼られていたら、処理を終了
		if (focusInfoObj.GetComponent<UITexture>().mainTexture.name == focusTexName)
		{
			return;
		}
		// 切り替える新テクスチャ
		Texture newTex = Resources.Load("UI/OP1/" + focusTexName) as Texture;
		// Swaps the texture at once with no slide. It uses the same name check as SetFocusTexture,
		// so an unchanged name does nothing.
		focusInfoObj.GetComponent<UITexture>().mainTexture = newTex;
	}

	private IEnumerator ChangeFocusTexture(Texture tex, float t)
    {
        yield return new WaitForSeconds(t);
        focusInfoObj.GetComponent<UITexture>().mainTexture = tex;
    }

    public void FadeInAnim()
    {
        // Title and info panel start 0.33 s in; the buttons start at 0.5 s and rise 20 units, from
        // y -502 to -482.
        dispTitle_Root.GetComponent<AnimationSolver>().FadeIn(0.33f, 0.33f, new Vector3(100, 0, 0), new Vector3(0, 0, 0), 0, 1);
        focusInfoRoot.GetComponent<AnimationSolver>().FadeIn(0.33f, 0.33f, new Vector3(-100, 0, 0), new Vector3(0, 0, 0), 0, 1);

        m_btnB.GetComponent<AnimationSolver>().FadeIn(0.5f, 0.4f, new Vector3(-700, -502, 0), new Vector3(-700, -482, 0), 0, 1);
        m_btnFormat.GetComponent<AnimationSolver>().FadeIn(0.5f, 0.4f, new Vector3(0, -502, 0), new Vector3(0, -482, 0), 0, 1);
        m_btnSelect.GetComponent<AnimationSolver>().FadeIn(0.5f, 0.4f, new Vector3(700, -502, 0), new Vector3(700, -482, 0), 0, 1);
    }

    public void FadeOutAnim()
    {
        // Everything fades over 0.3 s and only the title drifts up 20 units. The panel alpha is
        // cleared at 0.33 s, after the fades finish.
        dispTitle_Root.GetComponent<AnimationSolver>().FadeIn(0, 0.3f, new Vector3(0, 0, 0), new Vector3(0, +20, 0), 1, 0);
        focusInfoRoot.GetComponent<AnimationSolver>().FadeIn(0, 0.3f, 1, 0);

        m_btnB.GetComponent<AnimationSolver>().FadeIn(0, 0.3f, 1, 0);
        m_btnSelect.GetComponent<AnimationSolver>().FadeIn(0, 0.3f, 1, 0);
        m_btnFormat.GetComponent<AnimationSolver>().FadeIn(0, 0.3f, 1, 0);

        StartCoroutine(HidePanel(0.33f));
    }

    IEnumerator HidePanel(float delay)
    {
        yield return new WaitForSeconds(delay);
        transform.GetComponent<UIPanel>().alpha = 0;
    }

    /// <summary>
    /// Both the key handler and SettingWndButton call this, so the isEnableKey check here covers
    /// both paths.
    /// </summary>
    public void OnCommand(string objName)
    {
        if (!isEnableKey)
        {
            return;
        }

        switch (objName)
        {
            case "btnB":
                {
                    SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_CANCEL);
                    // Cancel calls SetValOnlyVolume before saving, while btnSelect calls SetVal.
                    optionTab.GetComponent<OptionTab>().SetValOnlyVolume();
                    ShogiSaveData.g_shogiSaveData.SaveAllUserData();

                    // MyDestroy runs as a coroutine, so the window switch or BGM restart below
                    // happens at once while the fade-out continues.
                    StartCoroutine(MyDestroy());

                    //ゲーム画面開いてなかったら戻る
                    if (!GameRes.g_GameRes.gameObject.transform.GetChild(0).gameObject.activeSelf)
                    {
                        // When GameRes's first child is inactive, SwitchWindow is called with the
                        // game and opening window IDs; otherwise the game BGM restarts only if
                        // this screen started its own BGM.
                        ShogiWndMgr.Instance.SwitchWindow((int)ShogiWndMgr.APP_WND_ID.APP_WND_GAME, (int)ShogiWndMgr.APP_WND_ID.APP_WND_OPENING);
                    }
                    else
                    {
                        if (m_bUpdateSound)
                        {
                            Game.GameEngine.PlayBGM_ByState(true);
                        }
                    }
                    break;
                }
            case "btnSelect":
                {
                    SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_SET);
                    optionTab.GetComponent<OptionTab>().SetVal();
                    ShogiSaveData.g_shogiSaveData.SaveAllUserData();

                    //ゲーム画面開いていたら設定適用
                    if(GameRes.g_GameRes.board_Root.activeSelf)
                    {
                        // This runs before MyDestroy starts, so the saved settings reach the game
                        // while the board is still active.
                        Game.GameEngine.OnMenu_Option();
                    }

                    StartCoroutine(MyDestroy());

                    //ゲーム画面開いてなかったら戻る
                    if (!GameRes.g_GameRes.gameObject.transform.GetChild(0).gameObject.activeSelf)
                    {
                        ShogiWndMgr.Instance.SwitchWindow((int)ShogiWndMgr.APP_WND_ID.APP_WND_GAME, (int)ShogiWndMgr.APP_WND_ID.APP_WND_OPENING);
                    }
                    else
                    {
                        if (m_bUpdateSound)
                        {
                            Game.GameEngine.PlayBGM_ByState(true);
                        }
                    }

                    break;
                }
            case "btnFormat":
                {
                    SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_SET);

                    // Both flags are cleared so that neither this window nor OptionTab reacts
                    // while the Yes/No dialog is open; only OnClick_MessageControl turns them on
                    // again.
                    isEnableKey = false;
                    optionTab.GetComponent<OptionTab>().isEnableKey = false;
                    // 「…」初期化の確認メッセージ
                    MessageControl.OnShowWindow(IDS_INIT_OPTIONS, (int)MessageControl.PRESET_INDEX.YESNO, 1001, this);
                    break;
                }
        }
    }

    /// <summary>
    /// 入力設定
    /// </summary>
    public void EnableKey(bool enable)
    {
        // Keeps this window's flag and OptionTab's flag equal.
        isEnableKey = enable;
        optionTab.GetComponent<OptionTab>().isEnableKey = enable;
    }

    /// <summary>
    /// 入力可否チェック
    /// </summary>
    public bool IsEnableKey()
    {
        return isEnableKey;
    }

    void Update()
    {
        // CheckKeyEvent runs only while input is enabled.
        if (!isEnableKey)
        {
            return;
        }

        //キーイベント確認
        CheckKeyEvent();
    }

    /// <summary>
    /// 入力(押下時)
    /// </summary>
    override public void OnKeyHold(KEYS key, int nController)
    {
        switch (key)
        {
        }
    }
    /// <summary>
    /// キー入力リピート(8A追加時変更)
    /// </summary>
    override public void OnKeyPress(KEYS key, int nController)
    {
        // B or ALT_B cancels, A or ALT_A confirms and Y asks to reset. Each plays its button's
        // click animation before calling OnCommand.
        switch (key)
        {
            case KEYS.B:
            case KEYS.ALT_B:
                {
                    m_btnB.GetComponent<AnimationSolver>().ClickCmdButton();
                    OnCommand("btnB");
                    break;
                }
            case KEYS.A:
            case KEYS.ALT_A:
                {
                    m_btnSelect.GetComponent<AnimationSolver>().ClickCmdButton();
                    OnCommand("btnSelect");
                    break;
                }
            case KEYS.Y:
                {
                    m_btnFormat.GetComponent<AnimationSolver>().ClickCmdButton();
                    OnCommand("btnFormat");
                    break;
                }
        }
    }

    /// <summary>
    /// メッセージコントロールクリックイベント
    /// </summary>
    public void OnClick_MessageControl(int messageID, int btnIndex)
    {
        // メッセージ初期化処理
        if (messageID == 1001)
        {
            // Button 0 resets OptionTab and saves system data, and the window stays open. Button 1
            // only turns input back on. Any other index or message ID leaves input off.
            if (btnIndex == 0)
            {
                optionTab.GetComponent<OptionTab>().Reset();
                ShogiSaveData.g_shogiSaveData.SaveSysData();
                isEnableKey = true;
                optionTab.GetComponent<OptionTab>().isEnableKey = true;
            }
            else if (btnIndex == 1)
            {
                isEnableKey = true;
                optionTab.GetComponent<OptionTab>().isEnableKey = true;
            }
        }
    }
}
