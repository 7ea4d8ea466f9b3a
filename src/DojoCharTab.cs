/*
 * Runs the dojo character-select panel with two tabs chosen by the static selectedMenuBtnNum: 0
 * shows the easy roster (indices 0–6), any other value shows the normal roster (0–7).
 * m_nDojoCharSelect is the shared state. After each change, SetFocus moves a marker onto the
 * chosen button, ShowSelectedPlayerInfo loads the character image, name, stars and two strategy
 * labels, and ShowMyInfo shows the saved win flags and records from Global.g_userInfo. Arrow keys
 * move the selection. Button names reach OnCommand, where a first click selects a character and a
 * click on the already-selected one also sets DojoRuleTab.rule_dojo.nCpuLevel. OnShowWindow must
 * run first: it initialises, fades in, and unlocks keys after 1 s.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 道場小屋を表示するパネルにつける属性
/// </summary>
public class DojoCharTab : KeyEventHandler
{
    public enum DojoChar_BTN_LIST
    {
        IDC_BTN_CHAR_1 = 0,
        IDC_BTN_CHAR_2,
        IDC_BTN_CHAR_3,
        IDC_BTN_CHAR_4,
        IDC_BTN_CHAR_5,
        IDC_BTN_CHAR_6,
        IDC_BTN_CHAR_7,
        IDC_BTN_CHAR_8
    }
    //登場キャラ一覧
    public static int selectedMenuBtnNum = 0;
    /// <summary>
    /// Entries 0–6 are the easy character buttons; entry 7 is the focus marker that SetFocus moves.
    /// The inspector must fill at least 8 slots or Start and SetFocus throw.
    /// </summary>
    public GameObject[] m_aBtnMenu_Easy = new GameObject[8];
    /// <summary>
    /// Entries 0–7 are the normal character buttons; entry 8 is the focus marker, so at least 9
    /// slots are needed.
    /// </summary>
    public GameObject[] m_aBtnMenu_Normal = new GameObject[9];

    public static DojoCharTab Instance;

    /// <summary>
    /// Texture names loaded from Resources under "UI/E1/". The easy tab uses the selection as is
    /// (0–6); the normal tab adds 1 (1–8). So normal index 0 shows the same image as easy index 1,
    /// and normal index 7 uses the last entry.
    /// </summary>
    public static string[] g_ChSn =
{
        "E2_chSn01_b",
        "E2_chSn02_b",
        "E2_chSn03_b",
        "E2_chSn04_b",
        "E2_chSn05_b",
        "E2_chSn06_b",
        "E2_chSn07_b",
        "E2_chSn08_b",
        "E2_chSn09_b"
    };
    /// <summary>
    /// Name textures, indexed the same way as g_ChSn, with the +1 offset on the normal tab.
    /// </summary>
    public static string[] g_Msch =
    {
        "E2_Msch_01",
        "E2_Msch_02",
        "E2_Msch_03",
        "E2_Msch_04",
        "E2_Msch_05",
        "E2_Msch_06",
        "E2_Msch_07",
        "E2_Msch_08",
        "E2_Msch_09"
    };

    /// <summary>
    /// Four rows of eight labels, indexed by the selection without any offset. Rows 0 and 1 fill
    /// the two labels on the easy tab; rows 2 and 3 fill them on the normal tab. Empty strings
    /// blank a label.
    /// </summary>
    public static string[,] g_Senpou =
    {
        { "横歩取り", "美濃囲い", "矢倉", "三間飛車", "相掛かり", "向かい飛車", "四間飛車","" },
        { "角換わり", "三間飛車", "", "", "", "", "","" },
        { "美濃囲い", "矢倉", "三間飛車", "相掛かり", "向かい飛車", "四間飛車", "居飛車","全戦法" },
        { "ゴキゲン中飛車", "居飛車", "カニカニ銀", "居飛車", "中飛車", "藤井システム","","" }
    };

    /// <summary>
    /// Set true 1 s after OnShowWindow and cleared by MyDestroy; Update and OnCommand both check
    /// it.
    /// </summary>
    public bool isEnableKey; //キーイベントを有効にするか

    /// <summary>
    /// Index within the current tab: 0–6 on easy, 0–7 on normal. SetFocus and
    /// ShowSelectedPlayerInfo pull it back to 6 on the easy tab.
    /// </summary>
    public int m_nDojoCharSelect;

    private int m_nSelCount;

    /// <summary>
    /// Holds the UITexture that shows the selected character's image.
    /// </summary>
    public GameObject chracterObj;

    public GameObject ChtPrm;
    public GameObject E2_chSn;
    public GameObject easyRoot;
    public GameObject normalRoot;

    GameObject m_pBtnMenu;


    private void Awake()
    {
        Instance = this;
        //先にAnimationSolverコンポーネントを追加しておく
        if (gameObject.transform.GetComponent<AnimationSolver>() == null)
            gameObject.AddComponent<AnimationSolver>();
    }

    /// <summary>
    /// Adds AnimationSolver to the info panels and both focus markers if it is missing. SetFocus1
    /// is applied to a marker only when its solver is newly added here.
    /// </summary>
    private void Start()
    {
        if (gameObject.transform.GetComponent<AnimationSolver>() == null)
            gameObject.AddComponent<AnimationSolver>();

        if (ChtPrm.GetComponent<AnimationSolver>() == null)
            ChtPrm.AddComponent<AnimationSolver>();

        if (E2_chSn.GetComponent<AnimationSolver>() == null)
            E2_chSn.AddComponent<AnimationSolver>();

        if (m_aBtnMenu_Easy[7].GetComponent<AnimationSolver>() == null)
        {
            m_aBtnMenu_Easy[7].AddComponent<AnimationSolver>();
            m_aBtnMenu_Easy[7].GetComponent<AnimationSolver>().SetFocus1();
        }

        if (m_aBtnMenu_Normal[8].GetComponent<AnimationSolver>() == null)
        {
            m_aBtnMenu_Normal[8].AddComponent<AnimationSolver>();
            m_aBtnMenu_Normal[8].GetComponent<AnimationSolver>().SetFocus1();
        }
    }

    public void OnInitWindow()
    {
        // Hides the whole panel by alpha without deactivating it.
        transform.GetComponent<UIWidget>().alpha = 0;
    }

    public void Initialize()
    {
        // When a game is continued, the selection goes back to the first character.
        if (Global.IsContinueGame())
        {
            m_nDojoCharSelect = 0;
        }

        if (selectedMenuBtnNum == 0)
        {
            easyRoot.GetComponent<UIWidget>().alpha = 1;
            normalRoot.GetComponent<UIWidget>().alpha = 0;
        }
        else
        {
            easyRoot.GetComponent<UIWidget>().alpha = 0;
            normalRoot.GetComponent<UIWidget>().alpha = 1;
        }
        normalRoot.GetComponent<UIWidget>().alpha = 1;

        // Refreshes the marker, info and records before the fade, so the panel fades in showing
        // the current selection.
        SetFocus();
        ShowSelectedPlayerInfo();
        ShowMyInfo();
        // The panel starts invisible, and ChtPrm and E2_chSn start at 0.8 scale. These match the
        // first values FadeInAnim passes.
        transform.GetComponent<UIWidget>().alpha = 0;
        transform.GetComponent<AnimationSolver>().SetInit(0.0f, Vector3.one);
        ChtPrm.GetComponent<AnimationSolver>().SetInit(1.0f, Vector3.one * 0.8f);
        E2_chSn.GetComponent<AnimationSolver>().SetInit(1.0f, Vector3.one * 0.8f);
    }

    public void SetFocus()
    {
        if (selectedMenuBtnNum == 0)
        {
            // The easy tab has seven buttons, so an index of 7 carried over from the normal tab is
            // pulled back to 6 before indexing.
            if (m_nDojoCharSelect > 6)
                m_nDojoCharSelect = 6;
            // Moves the marker's world position onto the chosen button.
            m_aBtnMenu_Easy[7].transform.position = m_aBtnMenu_Easy[m_nDojoCharSelect].transform.position;
        }
        else
        {
            m_aBtnMenu_Normal[8].transform.position = m_aBtnMenu_Normal[m_nDojoCharSelect].transform.position;
        }
    }

    public void ShowSelectedPlayerInfo()
    {
        if (selectedMenuBtnNum == 0)
        {
            if (m_nDojoCharSelect > 6)
                m_nDojoCharSelect = 6;
            //キャラクター表示更新
            chracterObj.GetComponent<UITexture>().mainTexture = Resources.Load("UI/E1/" + g_ChSn[m_nDojoCharSelect]) as Texture;
            ChtPrm.transform.Find("ChtPrm_1/Ch_Name").GetComponent<UITexture>().mainTexture = Resources.Load("UI/E1/" + g_Msch[m_nDojoCharSelect]) as Texture;

            // Stars 1–7: star i is shown when i is at most the index. Index 0 shows none, index 3
            // shows stars 1–3, and normal index 7 shows all seven.
            for (int i = 1; i < 8; i++)
            {
                if (i <= m_nDojoCharSelect)
                {
                    ChtPrm.transform.Find("ChtPrm_1/ChtPrmStar_" + i).GetComponent<UITexture>().enabled = true;
                }
                else
                {
                    ChtPrm.transform.Find("ChtPrm_1/ChtPrmStar_" + i).GetComponent<UITexture>().enabled = false;
                }
            }

            //測定項目表示更新
            ChtPrm.transform.Find("ChtPrm_1/ChtPrmSt_text_1").GetComponent<UILabel>().text = g_Senpou[0, m_nDojoCharSelect];
            ChtPrm.transform.Find("ChtPrm_1/ChtPrmSt_text_2").GetComponent<UILabel>().text = g_Senpou[1, m_nDojoCharSelect];
        }
        else
        {
            //キャラクター表示更新
            chracterObj.GetComponent<UITexture>().mainTexture = Resources.Load("UI/E1/" + g_ChSn[m_nDojoCharSelect+1]) as Texture;
            ChtPrm.transform.Find("ChtPrm_1/Ch_Name").GetComponent<UITexture>().mainTexture = Resources.Load("UI/E1/" + g_Msch[m_nDojoCharSelect + 1]) as Texture;

            for (int i = 1; i < 8; i++)
            {
                if (i <= m_nDojoCharSelect)
                {
                    ChtPrm.transform.Find("ChtPrm_1/ChtPrmStar_" + i).GetComponent<UITexture>().enabled = true;
                }
                else
                {
                    ChtPrm.transform.Find("ChtPrm_1/ChtPrmStar_" + i).GetComponent<UITexture>().enabled = false;
                }
            }

            //測定項目表示更新
            ChtPrm.transform.Find("ChtPrm_1/ChtPrmSt_text_1").GetComponent<UILabel>().text = g_Senpou[2, m_nDojoCharSelect];
            ChtPrm.transform.Find("ChtPrm_1/ChtPrmSt_text_2").GetComponent<UILabel>().text = g_Senpou[3, m_nDojoCharSelect];
        }
    }

    /// <summary>
    /// Reads the saved record for the raw selection index, with no tab offset, so the same index
    /// reads the same record on both tabs.
    /// </summary>
    public void ShowMyInfo()
    {
        int nWinType = Global.g_userInfo.GetDojoWinType(m_nDojoCharSelect);

        // Bit 2 of the win type picks the "hint" on or off image.
        if ((nWinType & 2) != 0)
        {
            ChtPrm.transform.Find("ChtPrm_2/ChtStp_hint_on").GetComponent<UITexture>().enabled = true;
            ChtPrm.transform.Find("ChtPrm_2/ChtStp_hint_off").GetComponent<UITexture>().enabled = false;
        }
        else
        {
            ChtPrm.transform.Find("ChtPrm_2/ChtStp_hint_on").GetComponent<UITexture>().enabled = false;
            ChtPrm.transform.Find("ChtPrm_2/ChtStp_hint_off").GetComponent<UITexture>().enabled = true;
        }

        // Bit 1 picks the "wait" on or off image. Both bits can be set, e.g. a value of 3 turns on
        // both images.
        if ((nWinType & 1) != 0)
        {
            ChtPrm.transform.Find("ChtPrm_2/ChtStp_wait_on").GetComponent<UITexture>().enabled = true;
            ChtPrm.transform.Find("ChtPrm_2/ChtStp_wait_off").GetComponent<UITexture>().enabled = false;
        }
        else
        {
            ChtPrm.transform.Find("ChtPrm_2/ChtStp_wait_on").GetComponent<UITexture>().enabled = false;
            ChtPrm.transform.Find("ChtPrm_2/ChtStp_wait_off").GetComponent<UITexture>().enabled = true;
        }

        // D4 zero-pads to at least four digits, e.g. 7 becomes "0007"; larger counts such as 12345
        // are shown in full.
        ChtPrm.transform.Find("ChtPrm_2/ChtScoreWin_text").GetComponent<UILabel>().text = string.Format("{0:D4}", Global.g_userInfo.GetDojoWin(m_nDojoCharSelect));
        ChtPrm.transform.Find("ChtPrm_2/ChtScoreLose_text").GetComponent<UILabel>().text = string.Format("{0:D4}", Global.g_userInfo.GetDojoLose(m_nDojoCharSelect));
        ChtPrm.transform.Find("ChtPrm_2/ChtScoreDw_text").GetComponent<UILabel>().text = string.Format("{0:D4}", Global.g_userInfo.GetDojoDraw(m_nDojoCharSelect));
    }

    public void OnShowWindow()
    {
        // Initialize must run before the fade, because it sets the alpha and scale start values
        // that FadeInAnim animates from.
        Initialize();
        FadeInAnim(selectedMenuBtnNum);
        StartCoroutine(ChangeLockState());
    }

    private IEnumerator ChangeLockState()
    {
        // One second covers the panel fade-in, which is delayed 0.5 s and lasts 0.5 s, so input
        // opens once it is fully visible.
        yield return new WaitForSeconds(1.0f);

        isEnableKey = true;
    }


    /// <summary>
    /// Locks keys, fades out over 0.33 s, then sets the panel alpha to 0. The object itself stays
    /// active.
    /// </summary>
    public void MyDestroy()
    {
        isEnableKey = false;
        FadeOutAnim();
        StartCoroutine(HidePanel(0.33f));
    }

    public void SetBtnInitStatus()
    {
    }

    private void FadeInAnim(int tabIndex)
    {
        // Shows only the roster of the given tab, using the same rule as Initialize.
        if (tabIndex == 0)
        {
            easyRoot.GetComponent<UIWidget>().alpha = 1;
            normalRoot.GetComponent<UIWidget>().alpha = 0;
        }
        else
        {
            easyRoot.GetComponent<UIWidget>().alpha = 0;
            normalRoot.GetComponent<UIWidget>().alpha = 1;
        }

        transform.GetComponent<AnimationSolver>().FadeIn(0.5f, 0.5f, 0.0f, 1.0f);
        ChtPrm.GetComponent<AnimationSolver>().FadeIn(0, 1, 1, 1, Vector3.one * 0.8f, Vector3.one);
        E2_chSn.GetComponent<AnimationSolver>().FadeIn(0, 1, 1, 1, Vector3.one * 0.8f, Vector3.one);
    }

    private void FadeOutAnim()
    {
        // Plays the fade-out by passing reversed values to FadeIn: panel alpha 1 to 0, info panels
        // 1 to 0.8 scale, over 0.33 s.
        transform.GetComponent<AnimationSolver>().FadeIn(0, 0.33f, 1, 0);
        ChtPrm.GetComponent<AnimationSolver>().FadeIn(0, 0.33f, 1, 1, Vector3.one, Vector3.one * 0.8f);
        E2_chSn.GetComponent<AnimationSolver>().FadeIn(0, 0.33f, 1, 1, Vector3.one, Vector3.one * 0.8f);
    }

    private IEnumerator HidePanel(float delay)
    {
        yield return new WaitForSeconds(delay);

        transform.GetComponent<UIWidget>().alpha = 0;

    }

    /// <summary>
    /// The unlock count is raised to at least 2, and any index at or above it counts as locked. A
    /// stored 0 leaves 0 and 1 open; a stored 5 leaves 0–4 open.
    /// </summary>
    public bool IsLockedCharacter(int nChara)
    {
        int nLocked = Global.g_userInfo.GetDojoLocked();
        if (nLocked < 2)
        {
            //最低2人は開いている
            nLocked = 2;
        }

        if (nChara >= nLocked)
        {
            return true;
        }
        return false;
    }

    public void OnCommand(string objName)
    {
        if (isEnableKey == false)
            return;

        // The sound plays for every call that passes the lock, including names that match nothing
        // below.
        SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_SET);

        // A click on a character that is not currently selected only moves the selection and
        // returns. It does not set the CPU level or save the choice.
        if (objName.Equals("chSnAlice_Easy") && m_nDojoCharSelect != 0)
        {
            m_nDojoCharSelect = 0;
            SetFocus();
            ShowSelectedPlayerInfo();
            ShowMyInfo();
            return;
        }
        else if (objName.Equals("chSnKoto_Easy") && m_nDojoCharSelect != 1)
        {
            m_nDojoCharSelect = 1;
            SetFocus();
            ShowSelectedPlayerInfo();
            ShowMyInfo();
            return;
        }
        else if (objName.Equals("chSnJk_Easy") && m_nDojoCharSelect != 2)
        {
            m_nDojoCharSelect = 2;
            SetFocus();
            ShowSelectedPlayerInfo();
            ShowMyInfo();
            return;
        }
        else if (objName.Equals("chSnAlf_Easy") && m_nDojoCharSelect != 3)
        {
            m_nDojoCharSelect = 3;
            SetFocus();
            ShowSelectedPlayerInfo();
            ShowMyInfo();
            return;
        }
        else if (objName.Equals("chSnOl_Easy") && m_nDojoCharSelect != 4)
        {
            m_nDojoCharSelect = 4;
            SetFocus();
            ShowSelectedPlayerInfo();
            ShowMyInfo();
            return;
        }
        else if (objName.Equals("chSnOji_Easy") && m_nDojoCharSelect != 5)
        {
            m_nDojoCharSelect = 5;
            SetFocus();
            ShowSelectedPlayerInfo();
            ShowMyInfo();
            return;
        }
        else if (objName.Equals("chSnGi_Easy") && m_nDojoCharSelect != 6)
        {
            m_nDojoCharSelect = 6;
            SetFocus();
            ShowSelectedPlayerInfo();
            ShowMyInfo();
            return;
        }

        else if (objName.Equals("chSnKoto_Normal") && m_nDojoCharSelect != 0)
        {
            m_nDojoCharSelect = 0;
            SetFocus();
            ShowSelectedPlayerInfo();
            ShowMyInfo();
            return;
        }
        else if (objName.Equals("chSnJk_Normal") && m_nDojoCharSelect != 1 )
        {
            m_nDojoCharSelect = 1;
            SetFocus();
            ShowSelectedPlayerInfo();
            ShowMyInfo();
            return;
        }
        else if (objName.Equals("chSnAlf_Normal") && m_nDojoCharSelect != 2)
        {
            m_nDojoCharSelect = 2;
            SetFocus();
            ShowSelectedPlayerInfo();
            ShowMyInfo();
            return;
        }
        else if (objName.Equals("chSnOl_Normal") && m_nDojoCharSelect != 3)
        {
            m_nDojoCharSelect = 3;
            SetFocus();
            ShowSelectedPlayerInfo();
            ShowMyInfo();
            return;
        }
        else if (objName.Equals("chSnOji_Normal") && m_nDojoCharSelect != 4)
        {
            m_nDojoCharSelect = 4;
            SetFocus();
            ShowSelectedPlayerInfo();
            ShowMyInfo();
            return;
        }
        else if (objName.Equals("chSnGi_Normal") && m_nDojoCharSelect != 5)
        {
            m_nDojoCharSelect = 5;
            SetFocus();
            ShowSelectedPlayerInfo();
            ShowMyInfo();
            return;
        }
        else if (objName.Equals("chSnKamen_Normal") && m_nDojoCharSelect != 6)
        {
            m_nDojoCharSelect = 6;
            SetFocus();
            ShowSelectedPlayerInfo();
            ShowMyInfo();
            return;
        }
        else if (objName.Equals("chSnFuji_Normal") && m_nDojoCharSelect != 7)
        {
            m_nDojoCharSelect = 7;
            SetFocus();
            ShowSelectedPlayerInfo();
            ShowMyInfo();
            return;
        }

        // Reached when the clicked character is already selected. For example, with the selection
        // at 3, a second click on "chSnAlf_Easy" arrives here and sets nCpuLevel to 5.
        switch (objName)
        {
            case "chSnAlice_Easy":
                // Easy characters map to CPU levels 0 and 3–8; normal characters map to 9–16.
                m_nDojoCharSelect = 0;
                DojoRuleTab.rule_dojo.nCpuLevel = 0;
                break;
            case "chSnKoto_Easy":
                m_nDojoCharSelect = 1;
                DojoRuleTab.rule_dojo.nCpuLevel = 3;
                break;
            case "chSnJk_Easy":
                m_nDojoCharSelect = 2;
                DojoRuleTab.rule_dojo.nCpuLevel = 4;
                break;
            case "chSnAlf_Easy":
                m_nDojoCharSelect = 3;
                DojoRuleTab.rule_dojo.nCpuLevel = 5;
                break;
            case "chSnOl_Easy":
                m_nDojoCharSelect = 4;
                DojoRuleTab.rule_dojo.nCpuLevel = 6;
                break;
            case "chSnOji_Easy":
                m_nDojoCharSelect = 5;
                DojoRuleTab.rule_dojo.nCpuLevel = 7;
                break;
            case "chSnGi_Easy":
                m_nDojoCharSelect = 6;
                DojoRuleTab.rule_dojo.nCpuLevel = 8;
                break;

            case "chSnKoto_Normal":
                m_nDojoCharSelect = 0;
                DojoRuleTab.rule_dojo.nCpuLevel = 9;
                break;
            case "chSnJk_Normal":
                m_nDojoCharSelect = 1;
                DojoRuleTab.rule_dojo.nCpuLevel = 10;
                break;
            case "chSnAlf_Normal":
                m_nDojoCharSelect = 2;
                DojoRuleTab.rule_dojo.nCpuLevel = 11;
                break;
            case "chSnOl_Normal":
                m_nDojoCharSelect = 3;
                DojoRuleTab.rule_dojo.nCpuLevel = 12;
                break;
            case "chSnOji_Normal":
                m_nDojoCharSelect = 4;
                DojoRuleTab.rule_dojo.nCpuLevel = 13;
                break;
            case "chSnGi_Normal":
                m_nDojoCharSelect = 5;
                DojoRuleTab.rule_dojo.nCpuLevel = 14;
                break;
            case "chSnKamen_Normal":
                m_nDojoCharSelect = 6;
                DojoRuleTab.rule_dojo.nCpuLevel = 15;
                break;
            case "chSnFuji_Normal":
                m_nDojoCharSelect = 7;
                DojoRuleTab.rule_dojo.nCpuLevel = 16;
                break;
        }

        // An unmatched name leaves the selection unchanged but still refreshes the display and
        // saves it.
        SetFocus();
        ShowSelectedPlayerInfo();
        ShowMyInfo();
        Global.g_userInfo.SetDojoChara(m_nDojoCharSelect);
    }

    /// <summary>
    /// Finds the first of the nine Global.DOJO_LEVELS entries equal to nLevel and returns its
    /// index. If none matches it returns 0, which looks the same as a match at index 0.
    /// </summary>
    private int getCharaFromCpuLevel(int nLevel)
    {
        int nRes = 0;
        for (int i = 0; i < 9; i++)
        {
            if (Global.DOJO_LEVELS[i] == nLevel)
            {
                nRes = i;
                break;
            }
        }

        return nRes;
    }

    // Update is called once per frame
    private void Update()
    {
        // Key handling pauses while the MessageControl panel is fully opaque (alpha exactly 1).
        if (MessageControl.ME.gameObject.GetComponent<UIPanel>().alpha == 1)
        {
            return;
        }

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
            case KEYS.LEFT:
            case KEYS.ALT_LEFT:
                // Stops at 0. The save, cursor sound and refresh still run when already at the
                // edge.
                if (m_nDojoCharSelect <= 0)
                {
                    m_nDojoCharSelect = 0;
                }
                else
                {
                    m_nDojoCharSelect--;
                }

                Global.g_userInfo.SetDojoChara(m_nDojoCharSelect);
                SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_CURSOR);
                SetFocus();
                ShowSelectedPlayerInfo();
                ShowMyInfo();
                break;
            case KEYS.RIGHT:
            case KEYS.ALT_RIGHT:

                // Stops at 6 on the easy tab and 7 on the normal tab, the last button of each
                // roster. For example, pressing right at 6 on easy stays at 6.
                if (m_nDojoCharSelect >= 6 && selectedMenuBtnNum == 0)
                {
                    m_nDojoCharSelect = 6;
                }
                else if(m_nDojoCharSelect >= 7 && selectedMenuBtnNum == 1)
                {
                    m_nDojoCharSelect = 7;
                }
                else
                {
                    m_nDojoCharSelect++;
                }
                Global.g_userInfo.SetDojoChara(m_nDojoCharSelect);
                SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_CURSOR);
                SetFocus();
                ShowSelectedPlayerInfo();
                ShowMyInfo();
                break;
        }

    }
}
