/*
 * Lists saved kifu slots in a scrollable grid that works in rows of five, and loads the chosen
 * slot. OnShowWindow builds one grid item for each numbered info file, pads the last row with
 * empty items and highlights the item at selectedBtnFocus. Key presses, clicks and scrollbar drags
 * all end in OnCommand or a change of selectedBtnFocus, and the scrollbar moves a row at a time so
 * the focused row stays in view. Input is ignored while isEnableKey is false: it turns true one
 * second after OnShowWindow and false again in MyDestroy, which clears the grid and fades the
 * panel out. codeNumber decides whether a selected file is loaded for play or for replay.
 */
using System.Collections;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Game;

public class OpenPanelManager : KeyEventHandler, MessageControlEvent
{
    /// <summary>
    /// Assigned in Awake; the most recently awakened instance overwrites any earlier one.
    /// </summary>
    public static OpenPanelManager Instance;

    /// <summary>
    /// Awake and the fade calls expect this object to have at least three children, with children 1
    /// and 2 animated separately.
    /// </summary>
    public GameObject dispTitle_Root;
    public GameObject ScrollRootObj;

    /* View Item */
    public GameObject loadItem_View;
    public GameObject load_Scrollbar;
    /// <summary>
    /// Overwritten in Awake with the first child of loadItem_View; each child is one slot and is
    /// named with its 1-based slot number.
    /// </summary>
    public GameObject loadGrid;
    /// <summary>
    /// Template cloned for every slot: child 0 is the focus texture with a TweenAlpha, and children
    /// 1 and 2 are the two labels.
    /// </summary>
    public GameObject loadItem;

    public GameObject m_btnSelect;
    public GameObject m_btnB;

    private bool isEnableKey;
    /// <summary>
    /// Zero-based index into the grid's children; the slot's file number is this value plus one.
    /// </summary>
    private int selectedBtnFocus;

    /// <summary>
    /// 1 loads the selected file for play and 2 loads it for replay; any other value closes the
    /// panel without loading. It is reset to 0 after each successful selection.
    /// </summary>
    public int codeNumber;

    /// <summary>
    /// Lets deserialization resolve only string and string[]; any other type name in an info file
    /// makes Deserialize throw SerializationException.
    /// </summary>
    private sealed class KifuInfoBinder : SerializationBinder
    {
        public override System.Type BindToType(string assemblyName, string typeName)
        {
            if (typeName == typeof(string[]).FullName || typeName == typeof(string).FullName)
                return System.Type.GetType(typeName);

            throw new SerializationException("Unexpected type in kifu info: " + typeName);
        }
    }

    /// <summary>
    /// Adds an AnimationSolver wherever one is missing, so later SetInit and FadeIn calls always
    /// find one. The panel then hides itself after 0.33 s, because HidePanel with its default ids
    /// deactivates the object without switching windows.
    /// </summary>
    private void Awake()
    {
        Instance = this;

        if (dispTitle_Root.GetComponent<AnimationSolver>() == null)
            dispTitle_Root.AddComponent<AnimationSolver>();

        if (dispTitle_Root.transform.GetChild(1).gameObject.GetComponent<AnimationSolver>() == null)
        {
            dispTitle_Root.transform.GetChild(1).gameObject.AddComponent<AnimationSolver>();
        }

        if (dispTitle_Root.transform.GetChild(2).gameObject.GetComponent<AnimationSolver>() == null)
        {
            dispTitle_Root.transform.GetChild(2).gameObject.AddComponent<AnimationSolver>();
        }

        if (ScrollRootObj.GetComponent<AnimationSolver>() == null)
            ScrollRootObj.AddComponent<AnimationSolver>();

        loadGrid = loadItem_View.transform.GetChild(0).gameObject;

        /* Init Show Function */
        StartCoroutine(HidePanel(0.33f));
    }

    // Use this for initialization
    private void Start()
    {
    }

    public void EnableKey(bool enable)
    {
        isEnableKey = enable;
    }

    // Update is called once per frame
    private void Update()
    {
        // Key polling is skipped while the panel is fully transparent, and also while input is
        // locked.
        if (gameObject.GetComponent<UIPanel>().alpha == 0)
            return;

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
    /// UP and DOWN move the focus by one, clamped to the range 0 to childCount - 1. The list then
    /// scrolls one row when the row the scrollbar shows, value / step, differs from the focused
    /// row, selectedBtnFocus / 5.
    /// </summary>
    public override void OnKeyPress(KEYS key, int nController)
    {
        switch (key)
        {
            case KEYS.UP:
            case KEYS.ALT_UP:    /* Up */
                SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_CURSOR);
                selectedBtnFocus--;

                if (selectedBtnFocus < 0)
                {
                    selectedBtnFocus = 0;
                }

                UpdateBtnFocus();

                // Example with 15 items: (15 - 5) / 5.0 = 2, so the step is about 0.49999. The
                // small subtraction makes a value that is an exact multiple of the step, such as
                // 0.5, divide to slightly above a whole number, so the int cast does not drop a
                // row.
                var fStep = 1.0f / (((loadGrid.transform.childCount - 5) / 5.0f)) - 0.00001f;

                if ((int)(load_Scrollbar.GetComponent<UIScrollBar>().value / fStep) != selectedBtnFocus / 5)
                {
                    OnCommand("ArrowUp");
                }

                break;
            case KEYS.DOWN:
            case KEYS.ALT_DOWN:     /* Down */
                SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_CURSOR);
                selectedBtnFocus++;

                if (selectedBtnFocus >= loadGrid.transform.childCount)
                {
                    selectedBtnFocus = loadGrid.transform.childCount - 1;
                }

                UpdateBtnFocus();

                // Scrolls down a row when the focused row no longer matches the row the scrollbar
                // is showing.
                var fStep1 = 1.0f / (((loadGrid.transform.childCount - 5) / 5)) - 0.00001f;

                if ((int)(load_Scrollbar.GetComponent<UIScrollBar>().value / fStep1) != selectedBtnFocus / 5) 
                {
                    OnCommand("ArrowDown");
                }
                break;
            // R and L scroll the list by one row without moving the focus.
            case KEYS.R:   
                OnCommand("ArrowDown");
                break;
            case KEYS.L:  
                OnCommand("ArrowUp");
                break;
            case KEYS.B:
            case KEYS.ALT_B:     /* Cancel */
                OnCommand("btnB");
                break;
            case KEYS.A:
            case KEYS.ALT_A:     /* Select */
                OnCommand("btnSelect");
                break;
        }
    }

    /// <summary>
    /// Uses the _2P variants of both button textures when IsExistLeftRightKeyPad returns true, and
    /// the plain textures otherwise.
    /// </summary>
    public void ChangeControlBtnTextrure()
    {
        if (IsExistLeftRightKeyPad())
        {
            m_btnB.GetComponent<UITexture>().mainTexture = Resources.Load("UI/COMMON/COMN_btnC_02_2P") as Texture;
            m_btnSelect.GetComponent<UITexture>().mainTexture = Resources.Load("UI/COMMON/COMN_btnC_05_2P") as Texture;
        }
        else
        {
            m_btnB.GetComponent<UITexture>().mainTexture = Resources.Load("UI/COMMON/COMN_btnC_02") as Texture;
            m_btnSelect.GetComponent<UITexture>().mainTexture = Resources.Load("UI/COMMON/COMN_btnC_05") as Texture;
        }
    }

    /// <summary>
    /// Sets the starting state that FadeInAnim animates from: the title offset 100 on x, the list
    /// transparent at 0.9 scale, and both buttons invisible.
    /// </summary>
    public void OnInitWindow()
    {
        ChangeControlBtnTextrure();
        ScrollRootObj.GetComponent<UIWidget>().alpha = 0;
        dispTitle_Root.GetComponent<AnimationSolver>().SetInit(new Vector3(100.0f, 0, 0f), 0f);
        ScrollRootObj.GetComponent<AnimationSolver>().SetInit(0, Vector3.one * 0.9f);

        m_btnB.GetComponent<UITexture>().alpha = 0;
        m_btnSelect.GetComponent<UITexture>().alpha = 0;
    }

    /// <summary>
    /// Items are built before UpdateBtnFocus so there is something to highlight. The fade starts
    /// after 0.3 s and keys unlock after 1 s. selectedBtnFocus keeps its value from any earlier
    /// showing.
    /// </summary>
    public void OnShowWindow()
    {
        RefreshSaveItems();
        StartCoroutine(FadeInAnim(0.3f));
        StartCoroutine(ChangeLockState());
        UpdateBtnFocus();
    }

    private IEnumerator FadeInAnim(float delay)
    {
        yield return new WaitForSeconds(delay);

        dispTitle_Root.GetComponent<AnimationSolver>().FadeIn(0, 0.33f, new Vector3(100f, 0, 0f), new Vector3(0, 0, 0f), 0, 1f);
        ScrollRootObj.GetComponent<AnimationSolver>().FadeIn(0.1f, 0.5f, 0f, 1f, Vector3.one * 0.9f, Vector3.one);

        // Each button slides up 20 units as it fades in.
        ShowHideCmdButton(m_btnSelect, new Vector3(700f, -485f, 0), new Vector3(700f, -465f, 0), true);
        ShowHideCmdButton(m_btnB, new Vector3(-700f, -485f, 0), new Vector3(-700f, -465f, 0), true);
    }

    private IEnumerator ChangeLockState()
    {
        yield return new WaitForSeconds(1.0f);
        isEnableKey = true;
    }


    /// <summary>
    /// Does nothing when the target is already in the requested state, alpha 1 for show or 0 for
    /// hide. Hiding fades alpha from 1 to 0 without moving the button.
    /// </summary>
    private void ShowHideCmdButton(GameObject target, Vector3 startPos, Vector3 targetPos, bool shState)
    {
        if (shState && target.GetComponent<UITexture>().alpha == 1)
        {
            return;
        }

        if (!shState && target.GetComponent<UITexture>().alpha == 0)
        {
            return;
        }

        if (shState)
        {
            target.GetComponent<AnimationSolver>().FadeIn(0.0f, 0.33f, startPos, targetPos, 0, 1);
        }
        else if (!shState)
        {
            target.GetComponent<AnimationSolver>().FadeIn(0.0f, 0.33f, 1, 0);
        }
    }

    /// <summary>
    /// The title drifts up 20 units while it fades and the list fades in place. The buttons vanish
    /// at once. HidePanel runs after the 0.33 s fade and receives the window ids.
    /// </summary>
    public void FadeOutAnim(int nTaskID, int nNextWnd)
    {
        dispTitle_Root.GetComponent<AnimationSolver>().FadeIn(0, 0.3f, new Vector3(0, 0, 0), new Vector3(0, 20f, 0), 1, 0);
        ScrollRootObj.GetComponent<AnimationSolver>().FadeIn(0, 0.3f, 1, 0, Vector3.one, Vector3.one);

        m_btnB.GetComponent<UITexture>().alpha = 0;
        m_btnSelect.GetComponent<UITexture>().alpha = 0;

        StartCoroutine(HidePanel(0.33f, nTaskID, nNextWnd));
    }

    /// <summary>
    /// A negative id, such as the default -1, skips the window switch. Otherwise the window
    /// switches and the panel waits 0.2 s before it is deactivated. Alpha is set back to 1 so the
    /// panel shows at full alpha when it is activated again.
    /// </summary>
    private IEnumerator HidePanel(float delay, int nTaskID = -1, int nWnd = -1)
    {
        yield return new WaitForSeconds(delay);

        if (nTaskID >= 0 && nWnd >= 0)
        {
            ShogiWndMgr.Instance.SwitchWindow(nTaskID, nWnd);
            yield return new WaitForSeconds(0.2f);
        }

        gameObject.SetActive(false);
        transform.GetComponent<UIPanel>().alpha = 1f;
    }

    /// <summary>
    /// Input is locked before anything else so no command runs during the fade. The grid is emptied
    /// so the next RefreshSaveItems starts from nothing.
    /// </summary>
    public void MyDestroy(int nTaskID, int nNextWnd)
    {
        isEnableKey = false;
        DeleteAllItems();
        FadeOutAnim(nTaskID, nNextWnd);
    }

    /// <summary>
    /// Unity's Destroy takes effect only at the end of the frame, so childCount stays the same
    /// while this loop runs.
    /// </summary>
    public void DeleteAllItems()
    {
        for (int i = loadGrid.transform.childCount - 1; i >= 0; i--)
            Destroy(loadGrid.transform.GetChild(i).gameObject);
    }

    /// <summary>
    /// Button clicks that PressedButton forwards also pass through this gate, so clicks are ignored
    /// while input is locked.
    /// </summary>
    public void OnCommand(string objName)
    {
        if (!isEnableKey)
            return;

        float scrollValue = 0;
        switch (objName)
        {
            case ("btnB"):
                SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_CANCEL);
                MyDestroy(0, (int)ShogiWndMgr.APP_WND_ID.APP_WND_GAMEMENU);
                break;

            case ("btnSelect"):
                SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_SET);

                string loadFile;
                // Example: focus 0 gives file number 1, that is Kifu001.dat.
                loadFile = GetKifuFileName(selectedBtnFocus + 1);

                // If the slot's .dat file is missing, only the sound plays and the panel stays
                // open.
                if (File.Exists(loadFile))
                {
                    MyDestroy(-1, -1);

                    if (this.codeNumber == 1)
                    {
                        GameEngine.OnMenu_LoadKifu(loadFile);
                    }
                    else if (this.codeNumber == 2)
                    {
                        GameEngine.OnMenu_LoadKifuForReplay(loadFile);
                    }

                    this.codeNumber = 0;
                }
                break;
            case ("ArrowDown"):
                SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_CURSOR);

                // With five or fewer items there is nothing to scroll, so the bar is held at 0.
                if (loadGrid.transform.childCount <= 5)
                {
                    load_Scrollbar.GetComponent<UIScrollBar>().value = 0;
                    break;
                }

                // One row as a fraction of the scroll range. Example: 20 items give (20 - 5) / 5.0
                // = 3 rows beyond the first, so each press moves about 0.333, capped at 1.
                float fMoveStep = 1.0f / ((loadGrid.transform.childCount - 5) / 5.0f);

                scrollValue = load_Scrollbar.GetComponent<UIScrollBar>().value + fMoveStep;

                if (scrollValue > 1f)
                    scrollValue = 1f;

                load_Scrollbar.GetComponent<UIScrollBar>().value = scrollValue;
                break;

            case ("ArrowUp"):
                SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_CURSOR);

                if (loadGrid.transform.childCount <= 5)
                {
                    load_Scrollbar.GetComponent<UIScrollBar>().value = 0;
                    break;
                }

                float fMoveStep1 = 1.0f / ((loadGrid.transform.childCount - 5) / 5.0f);

                scrollValue = load_Scrollbar.GetComponent<UIScrollBar>().value - fMoveStep1;

                if (scrollValue < 0)
                    scrollValue = 0;

                load_Scrollbar.GetComponent<UIScrollBar>().value = scrollValue;

                break;
        }
    }

    /// <summary>
    /// The four named controls are routed to OnCommand. Any other object name must be a slot
    /// number, as set when items are created; int.Parse throws FormatException for other names, and
    /// numbers outside 1 to childCount are ignored.
    /// </summary>
    public void PressedButton(GameObject obj)
    {
        switch (obj.name)
        {
            case "btnB":
                obj.GetComponent<AnimationSolver>().ClickCmdButton();
                OnCommand("btnB");
                return;
            case "btnSelect":
                obj.GetComponent<AnimationSolver>().ClickCmdButton();
                OnCommand("btnSelect");
                return;
            case "ArrowUp":
                OnCommand("ArrowUp");
                return;
            case "ArrowDown":
                OnCommand("ArrowDown");
                return;
        }

        int number = int.Parse(obj.name);

        if (number > 0 && number <= loadGrid.transform.childCount)
        {
            SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_CURSOR);
            selectedBtnFocus = number - 1;
            UpdateBtnFocus();
        }
    }

    /// <summary>
    /// The focused item restarts its child-0 alpha tween and is scaled to 1.1. Every other item
    /// stops its tween, hides that texture and returns to scale 1. If the focus is out of range, no
    /// item is highlighted.
    /// </summary>
    public void UpdateBtnFocus()
    {
        for (int i = 0; i < loadGrid.transform.childCount; i++)
        {
            GameObject obj = loadGrid.transform.GetChild(i).gameObject;

            if (i == selectedBtnFocus)
            {
                obj.transform.GetChild(0).gameObject.GetComponent<TweenAlpha>().enabled = true;
                obj.transform.GetChild(0).gameObject.GetComponent<TweenAlpha>().ResetToBeginning();
                obj.transform.GetChild(0).gameObject.GetComponent<TweenAlpha>().PlayForward();
                obj.transform.localScale = Vector3.one * 1.1f;
            }
            else
            {
                obj.transform.GetChild(0).gameObject.GetComponent<TweenAlpha>().enabled = false;
                obj.transform.GetChild(0).gameObject.GetComponent<UITexture>().alpha = 0;
                obj.transform.localScale = Vector3.one * 1.0f;
            }
        }
    }

    /// <summary>
    /// Reads Kifu001_info.dat, Kifu002_info.dat and so on, and stops at the first missing number,
    /// so files after a gap are not listed. Each file must hold a string[] with at least two
    /// entries, which fill labels 1 and 2. Existing items are not removed here; DeleteAllItems does
    /// that.
    /// </summary>
    public void RefreshSaveItems()
    {
        int iCount = 0;

        for (iCount = 0; ; iCount++)
        {
            string infoFile = GetKifuInfoFileName(iCount + 1);

            if (!File.Exists(infoFile))
                break;

            var fileStream = File.OpenRead(infoFile);
            var arr = (string[])new BinaryFormatter { Binder = new KifuInfoBinder() }.Deserialize(fileStream);
            fileStream.Close();

            GameObject obj = NGUITools.AddChild(loadGrid, loadItem);
            obj.transform.GetChild(1).gameObject.GetComponent<UILabel>().text = arr[0];
            obj.transform.GetChild(2).gameObject.GetComponent<UILabel>().text = arr[1];
            obj.transform.name = (iCount + 1).ToString();
            obj.SetActive(true);
        }

        //fill the last row up to a multiple of 5 with empty items
        MakeExtraItems();

        // Lays out all children added above.
        loadGrid.GetComponent<UIGrid>().Reposition();
    }

    //Functin get kifu file name. index param 1~n
    public string GetKifuFileName(int index)
    {
        // Example: index 7 gives dataPath + "/SaveKifu/Kifu007.dat".
        return Application.dataPath + "/SaveKifu/Kifu" + index.ToString("D3") + ".dat";
    }

    private string GetKifuInfoFileName(int index)
    {
        return Application.dataPath + "/SaveKifu/Kifu" + index.ToString("D3") + "_info.dat";
    }

    /// <summary>
    /// Pads the item count to the next multiple of 5, and a count that is already a multiple,
    /// including 0, gets a full row of five. For example 7 items get 3 extras named 8 to 10, and 10
    /// items get 5 extras named 11 to 15. No items are added once there are 100.
    /// </summary>
    private void MakeExtraItems()
    {
        int iCount = loadGrid.transform.childCount;
        int iMax = 5 - loadGrid.transform.childCount % 5;

        for (int i = 0; i < iMax; i++)
        {
            if (loadGrid.transform.childCount >= 100)
                return;

            GameObject obj = NGUITools.AddChild(loadGrid, loadItem);
            obj.transform.name = (iCount + i + 1).ToString();
            obj.SetActive(true);
        }
    }

    /// <summary>
    /// Reports whether the .dat file exists for the slot numbered childCount, which is the last
    /// grid item.
    /// </summary>
    private bool IsHaveToMakeExtra()
    {
        int iCount = loadGrid.transform.childCount;
        string kifuFile = GetKifuFileName(iCount);

        if (File.Exists(kifuFile))
            return true;

        return false;
    }

    /// <summary>
    /// The answer to the refusal of a kifu that cannot be read: back to the settings window, as B
    /// does.
    /// </summary>
    public void OnClick_MessageControl(int messageID, int btnIndex)
    {
        // Both arguments are ignored, so every message and button index leads to the same switch.
        ShogiWndMgr.Instance.SwitchWindow(0, (int)ShogiWndMgr.APP_WND_ID.APP_WND_GAMEMENU);
    }

    /// <summary>
    /// Snaps the scrollbar to the nearest row. Row i accepts values within half a step either side
    /// of i * step. Example with 15 items: the step is 0.5, so 0.3 falls in row 1's window of 0.25
    /// to 0.75 and snaps to 0.5. If the focus was in another row, it moves to that row's first
    /// item, 5 * j.
    /// </summary>
    public void onScrollBarValueChange()
    {
        int i = 0;
        int j = 0;

        float value = load_Scrollbar.GetComponent<UIScrollBar>().value;

        float fStep = 0;
        if (loadGrid.transform.childCount <= 5)
        {
            load_Scrollbar.GetComponent<UIScrollBar>().value = 0;
            return;
        }

        fStep = 1.0f / ((loadGrid.transform.childCount - 5) / 5.0f);

        for (i = 0; i <= (loadGrid.transform.childCount - 5) / 5; i++)
        {
            float value1 = fStep * i + fStep / 2;
            float value2 = fStep * (i - 1) + fStep / 2;

            if (value <= value1 && value >= value2)
            {
                load_Scrollbar.GetComponent<UIScrollBar>().value = i * fStep;
                j = i;
                break;
            }
        }

        // A value left just above 0 is set to exactly 0.
        if (load_Scrollbar.GetComponent<UIScrollBar>().value < 0.01 && load_Scrollbar.GetComponent<UIScrollBar>().value != 0)
            load_Scrollbar.GetComponent<UIScrollBar>().Set(0);

        if (j != selectedBtnFocus / 5)
        {
            selectedBtnFocus = 5 * j;
            UpdateBtnFocus();
        }
    }
}
