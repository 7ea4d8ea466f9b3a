/*
 * Drives a seven-button main menu from keys. Update polls only while the panel's alpha is exactly
 * 1 and the controller allows keys. Direction keys move idx through a fixed neighbour map and
 * refocus. A activates menuBtns[idx] and B activates controller.btnB. PressedButton locks input
 * with buttonPressed and EnableKey(false). It then either asks the controller to switch windows or
 * opens a yes/no dialog, and OnClick_MessageControl receives the answer. Answering No undoes the
 * lock. OnEnable clears buttonPressed so a reshown panel accepts a press again.
 */
using UnityEngine;
using Game;

public class MainMenuPanelButtons : KeyEventHandler, MessageControlEvent
{
    /// <summary>
    /// Index into controller.menuBtns, 0 to 6; any other value becomes 0 on the next direction key.
    /// </summary>
    public int idx = 0;
    bool buttonPressed = false;

    MainMenuPanelController controller;

    void Awake()
    {
        controller = transform.GetComponent<MainMenuPanelController>();
    }

    void Start()
    {
    }

    void OnEnable()
    {
        buttonPressed = false;
    }

    public void SetControllerMode()
    {
        // Parameterless overload fixing controller mode 1.
        SetControllerMode(1);
    }

    void Update()
    {
        // Exact comparison, so no input is polled while the panel is fading.
        if (gameObject.GetComponent<UIPanel>().alpha != 1)
            return;
        else if (!controller.isEnableKey)
            return;
        CheckKeyEvent();
    }

    /// <summary>
    /// Holds are ignored, so the cursor moves once per press and does not repeat.
    /// </summary>
    public override void OnKeyHold(KEYS key, int nController)
    {

    }

    public override void OnKeyPress(KEYS key, int nController)
    {
        switch (key)
        {
            case KEYS.LEFT:
            case KEYS.ALT_LEFT:
                // LEFT is the exact inverse of RIGHT, so the cycle runs backwards:
                // 0→6→5→3→1→4→2→0.
                if (idx == 0)
                    idx = 6;
                else if (idx == 1)
                    idx = 4;
                else if (idx == 2)
                    idx = 0;
                else if (idx == 3)
                    idx = 1;
                else if (idx == 4)
                    idx = 2;
                else if (idx == 5)
                    idx = 3;
                else if (idx == 6)
                    idx = 5;
                else
                    idx = 0;
                // Focus moves before the text update and sound, so ChangeFocusText gets the new
                // idx.
                SetFocus();
                controller.ChangeFocusText(idx);
                SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_CURSOR);
                break;
            case KEYS.RIGHT:
            case KEYS.ALT_RIGHT:
                // RIGHT cycles through all seven buttons: 0→2→4→1→3→5→6→0.
                if (idx == 0)
                    idx = 2;
                else if (idx == 1)
                    idx = 3;
                else if (idx == 2)
                    idx = 4;
                else if (idx == 3)
                    idx = 5;
                else if (idx == 4)
                    idx = 1;
                else if (idx == 5)
                    idx = 6;
                else if (idx == 6)
                    idx = 0;
                else
                    idx = 0;
                SetFocus();
                controller.ChangeFocusText(idx);
                SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_CURSOR);
                break;
            case KEYS.UP:
            case KEYS.ALT_UP:
                // UP swaps 0 and 1, swaps 4 and 5, and cycles 2→6→3→2.
                if (idx == 0)
                    idx = 1;
                else if (idx == 1)
                    idx = 0;
                else if (idx == 2)
                    idx = 6;
                else if (idx == 3)
                    idx = 2;
                else if (idx == 4)
                    idx = 5;
                else if (idx == 5)
                    idx = 4;
                else if (idx == 6)
                    idx = 3;
                else
                    idx = 0;
                SetFocus();
                controller.ChangeFocusText(idx);
                SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_CURSOR);
                break;
            case KEYS.DOWN:
            case KEYS.ALT_DOWN:
                // DOWN is the inverse of UP: it swaps 0 and 1, swaps 4 and 5, and cycles 2→3→6→2.
                if (idx == 0)
                    idx = 1;
                else if (idx == 1)
                    idx = 0;
                else if (idx == 2)
                    idx = 3;
                else if (idx == 3)
                    idx = 6;
                else if (idx == 4)
                    idx = 5;
                else if (idx == 5)
                    idx = 4;
                else if (idx == 6)
                    idx = 2;
                else
                    idx = 0;
                SetFocus();
                controller.ChangeFocusText(idx);
                SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_CURSOR);
                break;
            case KEYS.B:
            case KEYS.ALT_B:
                //コントローラがメニュー中に彷徨っているのを修正。2020/3/5
                PressedButton ( controller.btnB );
                // B goes through the same guarded PressedButton path as a click on btnB, so it
                // also opens the return-to-title dialog.
                break; 
            case KEYS.A:
            case KEYS.ALT_A:
                PressedButton(controller.menuBtns[idx]);
                break;
        }
    }

    public void SetFocus()
    {
        // Assumes menuBtns holds at least seven buttons, each with an AnimationSolver.
        for (int a = 0; a < 7; ++a)
        {
            controller.menuBtns[a].GetComponent<AnimationSolver>().LooseFocus();
        }
        controller.menuBtns[idx].GetComponent<AnimationSolver>().SetFocus();
    }

    public void LooseFocus()
    {
        for (int a = 0; a < 7; ++a)
        {
            controller.menuBtns[a].GetComponent<AnimationSolver>().LooseFocus();
        }
    }


    public void PressedButton(GameObject obj)
    {
        // A press is dropped while keys are disabled or a press is already being handled. This
        // blocks repeats until OnEnable or a No answer clears the lock.
        if (!controller.isEnableKey)
        {
            return;
        }
        else if (buttonPressed)
        {
            return;
        }

        // Set before dispatch. A GameObject whose name matches no case keeps the lock without
        // acting, so scene button names must match these cases.
        buttonPressed = true;
        controller.EnableKey(false);

        switch (obj.name)
        {
            case "MenuBtn_1":
                SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_SET);
                obj.GetComponent<AnimationSolver>().On_Click();
                transform.GetComponent<MainMenuPanelController>().MyDestroy(0, (int)MainMenuPanelController.MENU_WINDOW_ID.SETUP);
                idx = 0;
                break;
            case "MenuBtn_2":
                SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_SET);
                obj.GetComponent<AnimationSolver>().On_Click();
                // Pause data for the training mode turns the press into a resume dialog and
                // removes focus. Otherwise the game mode is set to a new rating game before the
                // window switch.
                if (GameEngine.IsPauseData((int)GameEngine.GAME_KIND.GAME_MODE_TRAIN) == 1)
                {
                    controller.isEnableKey = false;
                    MessageControl.OnShowWindow(
                        "中断データがあります。対局を再開しますか？\n（再開後、中断データは破棄されます）\n（新規対局を行うには中断している対局を終わらせる必要があります）",
                        (int)MessageControl.PRESET_INDEX.YESNO, MessageControlID.MENU_PLAY_PAUSED_TRAIN_GAME, this);
                    LooseFocus();
                }
                else
                {
                    Global.g_userInfo.SetGameMode(Global.GAME_MODE.GAME_MODE_RATING_NEW);
                    transform.GetComponent<MainMenuPanelController>().MyDestroy(0, (int)MainMenuPanelController.MENU_WINDOW_ID.GAME_LEVEL_SELECT);
                }
                // Each case stores its own position in idx so focus returns to the pressed button.
                idx = 1;
                break;
            case "MenuBtn_3":
                SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_SET);
                obj.GetComponent<AnimationSolver>().On_Click();
                transform.GetComponent<MainMenuPanelController>().MyDestroy(0, (int)MainMenuPanelController.MENU_WINDOW_ID.OPERATION);
                idx = 2;
                break;
            case "MenuBtn_4":
                SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_SET);
                obj.GetComponent<AnimationSolver>().On_Click();
                transform.GetComponent<MainMenuPanelController>().MyDestroy(0, (int)MainMenuPanelController.MENU_WINDOW_ID.GAME_SITUATION);
                idx = 3;
                break;
            case "MenuBtn_5":
                SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_SET);
                obj.GetComponent<AnimationSolver>().On_Click();
                transform.GetComponent<MainMenuPanelController>().MyDestroy(0, (int)MainMenuPanelController.MENU_WINDOW_ID.EXTERNAL_CONTROL_CLASS);
                idx = 4;
                break;
            case "MenuBtn_6":
                idx = 5;
                SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_SET);
                obj.GetComponent<AnimationSolver>().On_Click();
                transform.GetComponent<MainMenuPanelController>().MyDestroy(0, (int)MainMenuPanelController.MENU_WINDOW_ID.TOWRITER);
                break;
            case "MenuBtn_7":
                idx = 6;
                SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_SET);
                obj.GetComponent<AnimationSolver>().On_Click();
                transform.GetComponent<MainMenuPanelController>().MyDestroy(0, (int)MainMenuPanelController.MENU_WINDOW_ID.GAME_RECORD);
                break;
            case "btnB":
                SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_CANCEL);
                obj.GetComponent<AnimationSolver>().ClickCmdButton();
                controller.isEnableKey = false;
                MessageControl.OnShowWindow(
                    "タイトル画面へ戻ります。\nよろしいですか？",
                    (int)MessageControl.PRESET_INDEX.YESNO, MessageControlID.MENU_GOTO_TITLE, this);
                // Removes focus from the current button while the dialog is up; SetFocus restores
                // it on No.
                controller.menuBtns[idx].GetComponent<AnimationSolver>().LooseFocus();
                break;
        }
    }

    /// <summary>
    /// Answers arrive here because this object is passed as the MessageControlEvent. No reverses
    /// the lock from PressedButton. Yes either returns to the title or resumes the paused game. Any
    /// other button index leaves input locked.
    /// </summary>
    public void OnClick_MessageControl(int messageID, int btnIndex) {
        switch (messageID) {
            case MessageControlID.MENU_GOTO_TITLE:
                switch (btnIndex) {
                    case MessageBoxButton.YES:
                        ReturnToTitle();
                        break;
                    case MessageBoxButton.NO:
                        SetFocus();
                        controller.EnableKey(true);
                        buttonPressed = false;
                        break;
                    default: break;
                }
                break;

            case MessageControlID.MENU_PLAY_PAUSED_TRAIN_GAME:
                switch (btnIndex)
                {
                    case MessageBoxButton.YES:
                        StartPausedRatingGame();
                        break;
                    case MessageBoxButton.NO:
                        SetFocus();
                        controller.EnableKey(true);
                        buttonPressed = false;
                        break;
                    default:
                        break;
                }
                break;
            default: break;
        }
        
    }

    void ReturnToTitle() {
        transform.GetComponent<MainMenuPanelController>().MyDestroy(0, (int)MainMenuPanelController.MENU_WINDOW_ID.TITLE);
    }

    /// <summary>
    /// The pause data is imported before ExportGlobalInfos, and the mode is set to RATING_CONT
    /// before the window switch to KIFU.
    /// </summary>
    void StartPausedRatingGame()
    {
        GameEngine.ImportPauseData((int)GameEngine.GAME_KIND.GAME_MODE_TRAIN);
        GameEngine.ExportGlobalInfos();
        Global.g_userInfo.SetGameMode(Global.GAME_MODE.GAME_MODE_RATING_CONT);
        SoundManager.m_pYomiSound.StopBGM();
        transform.GetComponent<MainMenuPanelController>().MyDestroy(
            4,
            (int)MainMenuPanelController.MENU_WINDOW_ID.KIFU);
    }
}
