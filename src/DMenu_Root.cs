/*
 * Runs an in-game pop-up menu of four buttons (save kifu, restart, select character, exit) driven
 * by key input. ShowWindow takes key input away from GameRes, fades the panel in and focuses the
 * button at selectedIdx. Update then forwards key events to OnKeyPress while isEnableKey is true
 * and no message is open. Up and down move selectedIdx and SetFocus redraws the focus, while A
 * hands the selected button to PressedButton, which dispatches on the button's GameObject name.
 * MyDestroy hands keys back to GameRes and, after a short delay, HidePanel hides and deactivates
 * the menu.
 */
using UnityEngine;
using System.Collections;

public class DMenu_Root : KeyEventHandler
{
    /// <summary>
    /// Gates Update: EnableKey sets it, and PressedButton and MyDestroy clear it, so a press is
    /// acted on once while the close animation runs.
    /// </summary>
    public bool isEnableKey;
    public GameObject dojoObj;
    public GameObject saveKifuBtn;
    public GameObject restartBtn;
    public GameObject selectCharacterBtn;
    public GameObject exitBtn;
    /// <summary>
    /// Index of the focused button: 0 save kifu, 1 restart, 2 select character, 3 exit. OnKeyPress
    /// keeps it in 0..3, and it carries over between shows because only Awake resets it.
    /// </summary>
    int selectedIdx;
   

    // Use this for initialization
    void Awake()
    {
        // Every other method calls GetComponent<AnimationSolver>() with no null check, so each
        // object must have one before any of them runs: in Awake, as ShowWindow follows SetActive.
        if (transform.GetComponent<AnimationSolver>() == null)
            this.gameObject.AddComponent<AnimationSolver>();
        if (saveKifuBtn.GetComponent<AnimationSolver>() == null)
            saveKifuBtn.AddComponent<AnimationSolver>();
        if (restartBtn.GetComponent<AnimationSolver>() == null)
            restartBtn.AddComponent<AnimationSolver>();
        if (selectCharacterBtn.GetComponent<AnimationSolver>() == null)
            selectCharacterBtn.AddComponent<AnimationSolver>();
        if (exitBtn.GetComponent<AnimationSolver>() == null)
            exitBtn.AddComponent<AnimationSolver>();        
        selectedIdx = 0;
        
    }

    /// <summary>
    /// Destroys any TweenPosition, TweenAlpha or TweenScale left on the panel and sets its alpha to
    /// 0, so a later FadeIn starts from a hidden panel with no earlier tween attached.
    /// </summary>
    public void OnInitWindow()
    {
        if (transform.GetComponent<TweenPosition>() != null)
        {
            Destroy(transform.GetComponent<TweenPosition>());
        }
        if (transform.GetComponent<TweenAlpha>() != null)
        {
            Destroy(transform.GetComponent<TweenAlpha>());
        }
        if (transform.GetComponent<TweenScale>() != null)
        {
            Destroy(transform.GetComponent<TweenScale>());
        }
        transform.GetComponent<UIPanel>().alpha = 0;
    }

    public void ShowWindow()
     {
        SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_MENUOPEN);
        // GameRes keys go off before this menu's keys go on, so only the menu reacts while it is
        // open; MyDestroy turns GameRes keys back on.
        GameRes.g_GameRes.EnableKey(false);
        EnableKey();
        SetFocus();
        EnableShowAllBtns();
       
        transform.GetComponent<AnimationSolver>().FadeIn(0.00f, 10.0f / 60.0f, 0.00f, 1.0f);
        // HidePanel sets the window id back to GAME_WND_NONE.
        GameRes.g_GameRes.SetGameWndId(GameRes.GAME_WND_ID.GAME_WND_DMENU);
    }

    public void EnableKey()
    {
        isEnableKey = true;
    }

    void LooseFocusAll()
    {
        saveKifuBtn.GetComponent<AnimationSolver>().LooseFocus();
        restartBtn.GetComponent<AnimationSolver>().LooseFocus();
        selectCharacterBtn.GetComponent<AnimationSolver>().LooseFocus();
        exitBtn.GetComponent<AnimationSolver>().LooseFocus();
    }
    /// <summary>
    /// Clears every button's focus first, then focuses the one at selectedIdx; an index outside
    /// 0..3 would leave no button focused.
    /// </summary>
    public void SetFocus()
    {
        LooseFocusAll();
        switch (selectedIdx)
        {
            
            case 0:
                saveKifuBtn.GetComponent<AnimationSolver>().SetFocus();
                break;
            case 1:
                restartBtn.GetComponent<AnimationSolver>().SetFocus();
                break;
            case 2:
                selectCharacterBtn.GetComponent<AnimationSolver>().SetFocus();
                break;
            case 3:
                exitBtn.GetComponent<AnimationSolver>().SetFocus();
                break;
        }
    }    
   
   
    /// <summary>
    /// Waits 0.33 seconds by default, just under the 0.35 that MyDestroy passes to HidePanel. It
    /// then removes the button's TweenScale and its first child's TweenAlpha, so the button needs
    /// at least one child.
    /// </summary>
    IEnumerator RemoveComponent(GameObject obj, float delay=0.33f)
    {
        yield return new WaitForSeconds(delay);
        if (obj.GetComponent<TweenScale>() != null)
        {
            Destroy(obj.GetComponent<TweenScale>());
        }
        if (obj.transform.GetChild(0).gameObject.GetComponent<TweenAlpha>() != null)
        {
            Destroy(obj.transform.GetChild(0).gameObject.GetComponent<TweenAlpha>());
        }
    }
    /// <summary>
    /// The switch needs the button GameObjects to carry exactly these names; any other name gets
    /// only the sound, click animation and tween cleanup, with the menu's keys left off.
    /// </summary>
    public void PressedButton(GameObject obj)
    {
        isEnableKey = false;
        SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_SET);
        obj.GetComponent<AnimationSolver>().On_Click();
        StartCoroutine(RemoveComponent(obj));
        switch (obj.name)
        {
            case "DMenuBtn_SaveKifu":
                selectedIdx = 0;
                SetFocus();
                // Save kifu hides the menu at once with SetActive(false) instead of MyDestroy, so
                // GameRes keys are not turned back on here.
                Game.GameEngine.m_nOpenSaveKifu = 1;
                gameObject.SetActive(false);
                GameRes.g_GameRes.OpenSaveDialog();
                break;
            case "DMenuBtn_Restart":
                selectedIdx = 1;               
                // Restart starts the new game before closing the menu.
                Game.GameEngine.OnNewGame();
                MyDestroy();
                break;
            case "DMenuBtn_SelectCharacter":
                selectedIdx = 2;
                // The menu closes, and the start timer and board are torn down before the dojo
                // window opens on the character list. FocusInfo is hidden both before and after
                // the switch.
                MyDestroy();                             

                Game.GameEngine.KillTimer(Game.GameEngine.TimeReplay.TIMER_START);
                Game.GameEngine.ResetTimeCount();
                Game.GameEngine.DeactiveGameBoard();
                DojoSettingWnd.Instance.m_wndSelect = DojoSettingWnd.Dojo_List.Dojo_Char;

                dojoObj.transform.Find("FocusInfo").GetComponent<UIWidget>().alpha = 0;
                ShogiWndMgr.Instance.SwitchWindow(1, (int)ShogiWndMgr.APP_WND_ID.APP_WND_DOJO);

                dojoObj.transform.Find("FocusInfo").GetComponent<UIWidget>().alpha = 0;
                break;

            case "DMenuBtn_Exit":
                selectedIdx = 3;
                MyDestroy();   
                Game.GameEngine.KillTimer(Game.GameEngine.TimeReplay.TIMER_START);
                Game.GameEngine.ResetTimeCount();
                Game.GameEngine.DeactiveGameBoard();
                // Exit does the same teardown as select character but opens the main menu.
                ShogiWndMgr.Instance.SwitchWindow(1, (int)ShogiWndMgr.APP_WND_ID.APP_WND_MAINMENU);

                break;
        }
    }
       

    // Update is called once per frame
    void Update()
    {
        // This check comes before isEnableKey, so an open message blocks input even while the
        // menu's keys are on.
        if (GameRes.g_GameRes.gameMes_Root.transform.childCount != 0)
        {
            return;
        }

        if (!isEnableKey)
        {
            return;
        }
        CheckKeyEvent();
    }

    public override void OnKeyHold(KEYS key, int nController)
    {
    }
    /// <summary>
    /// Up and down wrap around: up from 0 gives -1 and then 3, and down from 3 gives 4 and then 0.
    /// </summary>
    public override void OnKeyPress(KEYS key, int nController)
    {
        switch (key)
        {
           

            case KEYS.UP:
            case KEYS.ALT_UP:
                SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_CURSOR);
                selectedIdx--;
                if (selectedIdx < 0)
                {
                    selectedIdx = 3;
                }
                SetFocus();
                break;

            case KEYS.DOWN:
            case KEYS.ALT_DOWN:
                SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_CURSOR);
                selectedIdx++;
                if (selectedIdx > 3)
                {
                    selectedIdx = 0;
                }                
                SetFocus();
                break;            

            case KEYS.A:
            case KEYS.ALT_A:
                switch (selectedIdx)
                {
                    case 0:
                        PressedButton(saveKifuBtn);
                        break;
                    case 1:
                        PressedButton(restartBtn);
                        break;
                    case 2:
                        PressedButton(selectCharacterBtn);
                        break;
                    case 3:
                        PressedButton(exitBtn);
                        break;                    
                }
                break;
            
        }
    }

    /// <summary>
    /// Input returns to GameRes immediately, while the panel stays visible for 0.35 seconds before
    /// HidePanel hides it.
    /// </summary>
    public void MyDestroy()
    {
        isEnableKey = false;
        StartCoroutine(HidePanel(0.35f));
        GameRes.g_GameRes.EnableKey(true);
    }

    /// <summary>
    /// By the time this runs, the 0.33-second RemoveComponent started in PressedButton has already
    /// finished, so StopAllCoroutines does not cut off its cleanup.
    /// </summary>
    IEnumerator HidePanel(float delay)
    {
        yield return new WaitForSeconds(delay);
        this.transform.GetComponent<UIPanel>().alpha = 0;
        StopAllCoroutines();
        this.gameObject.SetActive(false);
        GameRes.g_GameRes.SetGameWndId(GameRes.GAME_WND_ID.GAME_WND_NONE);
    }


    /// <summary>
    /// Resets each button's texture alpha to 1 on every show, whatever alpha it had before.
    /// </summary>
    void EnableShowAllBtns()
    {
        saveKifuBtn.GetComponent<UITexture>().alpha = 1;

        restartBtn.GetComponent<UITexture>().alpha = 1;

        selectCharacterBtn.GetComponent<UITexture>().alpha = 1;

        exitBtn.GetComponent<UITexture>().alpha = 1;
    }
}
