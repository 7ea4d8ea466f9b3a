/*
 * Runs a two-button dojo level menu. Key presses arrive through the KeyEventHandler override
 * OnKeyPress, and button clicks arrive through OnCommand; both lead to OnCommand, which either
 * opens the character window or, when the chosen level has pause data, shows a yes/no dialog whose
 * answer returns in OnClick_MessageControl. The selection index g_nDojoMenuSelect (0 or 1) drives
 * button focus and the comment text, while isEnableKey, blockTouch and buttonPressed gate input.
 * OnShowWindow resets focus, fades in and enables keys after one second, and MyDestroy disables
 * keys, fades out and hides the panel after 0.33 seconds.
 */
using System.Collections;
using UnityEngine;

using Game;

///《道場メニューのスクリプト》

public class DojoMenuTab : KeyEventHandler, MessageControlEvent
{
    /// <summary>
    /// Turned on by ChangeLockState one second after showing, and turned off while a dialog or
    /// window change is pending; Update and OnCommand ignore input while it is false.
    /// </summary>
    public bool isEnableKey = false;

    //ボタン関連
    public GameObject[] m_btnMenu;		    //ボタン配列
    public GameObject menuBtnRoot;                  // ボタンのアニメ実行用
    /// <summary>
    /// Indexed by g_nDojoMenuSelect and passed to the parent DojoSettingWnd, so it needs one entry
    /// per button.
    /// </summary>
    private string[] focusText = new string[]       // コメント文
    {
        "E1_FocusElementText_01",
        "E1_FocusElementText_02"
    };

	/// <summary>
	/// Text of the yes/no dialog shown when the chosen level has pause data.
	/// </summary>
	private const string IDS_MSG_PAUSE_DOJO = "中断データがあります。対局を再開しますか？\n（再開後、中断データは破棄されます）\n（新規対局を行うには中断している対局を終わらせる必要があります）";
	
	public const string IDS_ASK_FORMAT_DOJO = "将棋道場の記録を初期化します。よろしいですか？\n（この処理は元に戻せませんのでご注意ください）";
    public GameObject dojoRuleTab;

    //カーソル位置
    int g_nDojoMenuSelect = 0;

    public bool blockTouch = false;
    /// <summary>
    /// Latches after the first accepted command so repeated taps are dropped; cleared by
    /// Initialize, OnInitWindow and the "no" answer.
    /// </summary>
    bool buttonPressed = false;
    /// <summary>
    /// Holds the last IsPauseData or ImportPauseData result; only the value 1 is tested.
    /// </summary>
    int bRet;

    //unity
    void Awake()
    {
       
    }
    // Use this for initialization
    void Start()
    {
        if (menuBtnRoot == null)
            menuBtnRoot = transform.Find("MenuBtn").gameObject;
        // Makes sure an AnimationSolver exists before the fade code fetches it with GetComponent.
        if (menuBtnRoot.GetComponent<AnimationSolver>() == null)
            menuBtnRoot.AddComponent<AnimationSolver>();
        // The fixed count of 2 means m_btnMenu must hold at least two buttons.
        for (int i = 0; i < 2; i++)
        {
            if (m_btnMenu[i].transform.GetChild(0).GetComponent<AnimationSolver>() == null)
                m_btnMenu[i].transform.GetChild(0).gameObject.AddComponent<AnimationSolver>();
        }

    }



	//初回起動時ゲームが持つメニュー状態を初期化
	public void OnInitWindow()
	{
		buttonPressed = false;
    }

	/// <summary>
	/// Refreshes focus and comment for the current selection and re-arms command handling.
	/// </summary>
	public void Initialize()
	{
		SetBtnInitStatus();

		UpdateComment();
		UpdateBtnFocus();
		buttonPressed = false;
	}

	
	//画面表示時
	public void	OnShowWindow()
	{
		// Focus is set before the fade-in starts, and keys stay locked until the coroutine
		// finishes.
		Initialize();
		
        GetComponent<UIWidget>().alpha = 1;
        FadeInAnim();
        StartCoroutine(ChangeLockState());
        blockTouch = false;
	}

    IEnumerator ChangeLockState()
    {
        yield return new WaitForSeconds(1f);
        isEnableKey = true;
    }

    //処理中
    void OnUpdateWindow()
	{
	}

    //カーソルの同期を取る
    public void UpdateBtnFocus()
    {
        // Resets an out-of-range index to 0 (for example 5 becomes 0) so the m_btnMenu and
        // focusText lookups stay in bounds.
        if (g_nDojoMenuSelect < 0 || g_nDojoMenuSelect >= 2) g_nDojoMenuSelect = 0;
        for (int i = 0; i < 2; i++)
        {
            if (i == g_nDojoMenuSelect)
                m_btnMenu[i].transform.GetChild(0).GetComponent<AnimationSolver>().SetFocus();
            else
                m_btnMenu[i].transform.GetChild(0).GetComponent<AnimationSolver>().LooseFocus();
        }
    }
    public void LooseBtnFocus()
    {
        m_btnMenu[g_nDojoMenuSelect].transform.GetChild(0).GetComponent<AnimationSolver>().LooseFocus();

    }

	//コメントを更新する
	public void UpdateComment()
	{
		// Requires the parent object to carry a DojoSettingWnd.
		transform.parent.GetComponent<DojoSettingWnd>().SetFocusTexture_Mode(
            focusText[g_nDojoMenuSelect]);
	}

	//ボタンを初期状態に戻す
	public void SetBtnInitStatus()
	{
        UpdateBtnFocus();
    }

	//消滅することを報告
	public void MyDestroy()
	{
        // Keys go off at once, and the panel is hidden only after the 0.33 second fade-out has had
        // time to run.
        isEnableKey = false;
        FadeOutAnim();
        StartCoroutine(HidePanel(0.33f));
	}


    IEnumerator HidePanel(float delay)
    {
        yield return new WaitForSeconds(delay);
        blockTouch = false;
        // Hides this widget and its first child by alpha alone; the objects stay active.
        transform.GetComponent<UIWidget>().alpha = 0;
        transform.GetChild(0).GetComponent<UIWidget>().alpha = 0;
    }
    
    //フェードイン
    void FadeInAnim()
    {
        //ボタンを拡縮フェードイン
        menuBtnRoot.GetComponent<AnimationSolver>().FadeIn(0.5f, 0.5f, 0, 1, Vector3.one * 0.9f, Vector3.one);
    }
    //フェードアウト
    void FadeOutAnim()
    {
        //ボタンを拡縮フェードアウト
        menuBtnRoot.GetComponent<AnimationSolver>().FadeIn(0f, 0.33f, Vector3.zero, Vector3.zero, 1, 0f, Vector3.one, Vector3.one * 0.9f);
    }

    //メニューボタンが押された
    public void OnCommand(string nCommand)
    {
        // Three gates: keys unlocked, no dialog open, and no command already taken since the last
        // reset.
        if (!isEnableKey)
            return;
        if (blockTouch)
            return;
        if (buttonPressed)
            return;
        buttonPressed = true;

        // Kept so the comment is redrawn only when the click changes the selection.
        int selectBackup = g_nDojoMenuSelect;
        switch (nCommand)
        {
            //****↓初級道場へ↓****
            case "MenuBtn_easy":
                SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_SET);
                m_btnMenu[0].transform.GetChild(0).GetComponent<AnimationSolver>().On_Click();
                g_nDojoMenuSelect = 0;
                UpdateBtnFocus();
                if (selectBackup != g_nDojoMenuSelect) UpdateComment();
                
				// 初級道場記録中か判定
				bRet = GameEngine.IsPauseData(1);
				// A result of 1 means the easy dojo has pause data, so the dialog replaces the
				// window change and input stays locked until it is answered.
				if(bRet == 1)
				{
					blockTouch = true;	//操作禁止
                    isEnableKey = false;
                    DojoSettingWnd.Instance.EnableKey(false);
					DojoCharTab.selectedMenuBtnNum = g_nDojoMenuSelect;
					// Panel ID 1001 and the listener this route the answer back to
					// OnClick_MessageControl's easy branch.
					MessageControl.OnShowWindow(IDS_MSG_PAUSE_DOJO, (int)MessageControl.PRESET_INDEX.YESNO, 1001, this, -1, false);	//警告ダイアログを表示
					m_btnMenu[g_nDojoMenuSelect].transform.GetChild(0).GetComponent<AnimationSolver>().LooseFocus();
                    break;
				}
				// 通常の場合、キャラ選択シーンへ
				Global.g_userInfo.SetGameMode(Global.GAME_MODE.GAME_MODE_DOJO);
				// Level 0 is the easy dojo and level 1 the normal one, matching the button
				// indices.
				Global.g_userInfo.SetDojoLevel(0);
				DojoCharTab.selectedMenuBtnNum = g_nDojoMenuSelect;
				transform.parent.GetComponent<DojoSettingWnd>().ChangeWnd(DojoSettingWnd.Dojo_List.Dojo_Char);
                isEnableKey = false;
                break;
            //****↑初級道場へ↑****

            //****↓中級道場へ↓****
            case "MenuBtn_normal":
                SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_SET);
                m_btnMenu[1].transform.GetChild(0).GetComponent<AnimationSolver>().On_Click();
                g_nDojoMenuSelect = 1;
                UpdateBtnFocus();
                if(selectBackup != g_nDojoMenuSelect) UpdateComment();
                
				// 中級道場記録中か判定
				bRet = GameEngine.IsPauseData(2);
				if(bRet == 1)
				{
					blockTouch = true;	//操作禁止
                    isEnableKey = false;
                    DojoSettingWnd.Instance.EnableKey(false);
                    DojoCharTab.selectedMenuBtnNum = g_nDojoMenuSelect;
					// Panel ID 1002 selects the normal-dojo branch in OnClick_MessageControl.
					MessageControl.OnShowWindow(IDS_MSG_PAUSE_DOJO, (int)MessageControl.PRESET_INDEX.YESNO, 1002, this, -1, false);	//警告ダイアログを表示
					LooseBtnFocus();
				}
				// 通常の場合、キャラ選択シーンへ
				else
				{
					Global.g_userInfo.SetGameMode(Global.GAME_MODE.GAME_MODE_DOJO);
					Global.g_userInfo.SetDojoLevel(1);
					DojoCharTab.selectedMenuBtnNum = g_nDojoMenuSelect;
					transform.parent.GetComponent<DojoSettingWnd>().ChangeWnd(DojoSettingWnd.Dojo_List.Dojo_Char);
                    isEnableKey = false;
                }
                break;
                //****↑中級道場へ↑****
        }
       
        // Reached after either path, whether the dialog was shown or the window changed.
        GameEngine.isContinueGame = false;  //継続していない
    }

    void Update()
	{
		// Input is ignored while the message panel is fully opaque, so the dialog owns the keys.
		if (MessageControl.ME.gameObject.GetComponent<UIPanel>().alpha == 1f)
			return;	//メッセージ出現中は受け付けない
		
        if (!isEnableKey)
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
		case KEYS.LEFT:
		case KEYS.ALT_LEFT:
			SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_CURSOR);
			// Movement stops at the ends instead of wrapping, but the cursor sound still plays at
			// an edge.
			if (g_nDojoMenuSelect <= 0)
			{
				g_nDojoMenuSelect = 0;	//左端
			}
			else
			{
				--g_nDojoMenuSelect;	//左に移動
                UpdateBtnFocus();
                UpdateComment();
            }
			break;
		case KEYS.RIGHT:
        case KEYS.ALT_RIGHT:
			SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_CURSOR);
			if (g_nDojoMenuSelect >= 1)
			{
				g_nDojoMenuSelect = 1;	//右端
			}
			else
			{
				++g_nDojoMenuSelect;	//右に移動
                UpdateBtnFocus();
                UpdateComment();
            }
			break;
			
		//Aボタン
		case KEYS.A:
		case KEYS.ALT_A:
			// The A key goes through OnCommand, so it passes the same gates as a click.
			switch (g_nDojoMenuSelect)
			{
			case 0:
                OnCommand("MenuBtn_easy");
				break;
			case 1:
                OnCommand("MenuBtn_normal");
                break;
            }
			break;
		}
	}

	//メッセージコントロールの実行後に呼ばれます(clickBtnIndex==0:はい　clickBtnIndex==1:いいえ)
	public void OnClick_MessageControl(int panelID, int btnIndex)
	{
		// On "yes" the pause data for that level is loaded, settings are saved and the game window
		// opens; on "no" the input gates are restored.
		switch (panelID)
		{
            //*******メッセージ1本目*********
            case 1001:
                switch (btnIndex)
                {
                    case 0:	//はい(継続開始)
						bRet = GameEngine.ImportPauseData(1);
						GameEngine.ExportGlobalInfos();

						SoundManager.m_pYomiSound.StopBGM();
						Global.g_userInfo.SetGameMode(Global.GAME_MODE.GAME_MODE_DOJO_CONT);
						Global.g_userInfo.SetDojoLevel(0);	// 初級道場
						// A CPU level of 0 maps to character 0, and any other level maps to level
						// minus 2, for example 5 gives 3.
						int nLv = (Global.g_playRule.GetCpuLevel() == 0) ? 0 :Global.g_playRule.GetCpuLevel() - 2;
						Global.g_userInfo.SetDojoChara(nLv);

						ShogiSaveData.g_shogiSaveData.SaveSysData();
						OptionTab.ME.UpdateUIToSettingValue(true);
						PlayerInfoRootControl.ME.UpdateValueToSetting();

                        // Closes the dojo windows and switches to the game window.
                        DojoSettingWnd.Instance.MyDestroy(0, (int)ShogiWndMgr.APP_WND_ID.APP_WND_GAME);
                        break;
					case 1:	//いいえ  
						// Focus is restored here because it was dropped when the dialog opened.
						UpdateBtnFocus();
						blockTouch = false;
						buttonPressed = false;
                        isEnableKey = true;
                        DojoSettingWnd.Instance.EnableKey(true);
                        break;
                }
                break;

            //*******メッセージ2本目*********
            case 1002:
                switch (btnIndex)
                {
                    case 0:	//はい(継続開始)
						bRet = GameEngine.ImportPauseData(2);
						GameEngine.ExportGlobalInfos();

						SoundManager.m_pYomiSound.StopBGM();
						Global.g_userInfo.SetGameMode(Global.GAME_MODE.GAME_MODE_DOJO_CONT);
						Global.g_userInfo.SetDojoLevel(1);	// 中級道場
						// The character index is the CPU level minus 9, for example 11 gives 2.
						Global.g_userInfo.SetDojoChara((Global.g_playRule.GetCpuLevel() - 9));

						ShogiSaveData.g_shogiSaveData.SaveSysData();
						OptionTab.ME.UpdateUIToSettingValue(true);
						PlayerInfoRootControl.ME.UpdateValueToSetting();

                        DojoSettingWnd.Instance.MyDestroy(0, (int)ShogiWndMgr.APP_WND_ID.APP_WND_GAME);
                        break;
					case 1:	//いいえ  
						UpdateBtnFocus();
						blockTouch = false;
						buttonPressed = false;
                        isEnableKey = true;
                        DojoSettingWnd.Instance.EnableKey(true);
                        break;
                }
                break;
		}
	}
}
