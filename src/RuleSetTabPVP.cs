/*
 * Drives a three-page panel of nine rule items for a two-player match, each showing one integer
 * setting as a texture picked from the RuleConfig tables under Resources "UI/D1/". OnInitWindow or
 * Initialize copies values from the global rule into the public fields, and Init then redraws
 * every item and opens page 0; OnShowWindow fades the panel in and enables keys one second later.
 * While keys are enabled, Update polls key events: up and down move the selection within the
 * current page, left and right step the selected value through its wrapping range via the matching
 * OnChange method, and R and L turn pages. Several items depend on each other: a zero or top time
 * value dims and overrides the items after it, saving their last values in tmpParam fields so a
 * later step can restore them. SetparamsToRuleSetInfo writes the fields back into the static
 * rule_2p.
 */
using System.Collections;
using UnityEngine;

public class RuleSetTabPVP : KeyEventHandler
{
    /// <summary>
    /// Set in Awake to the most recently awakened panel.
    /// </summary>
    public static RuleSetTabPVP Instance;

    /// <summary>
    /// Three page roots indexed by curActivePageNum; ChangePage activates one through
    /// SetParamRootAction and deactivates the others.
    /// </summary>
    public GameObject[] pageRootObj;

    /// <summary>
    /// Nine setting items; item n (1 to 9, the numbering used by SetTexture, the OnChange methods
    /// and curSelectedItemIdx) lives at index n - 1. Each needs a "SetParamParam_1" child for its
    /// value texture and a "SetParamSet_1" child for its title texture.
    /// </summary>
    public GameObject[] itemObj;

    /// <summary>
    /// Three page dots, one per page root, toggled by ChangePageIndexAnimation.
    /// </summary>
    public GameObject[] pageIndexerObj;

    public GameObject leftArrow;

    public GameObject rightArrow;

    [HideInInspector]
    public int nCpuLevel;

    [HideInInspector]
    public int nFirstPlayer = 2;

    [HideInInspector]
    public int nTeaihatsu;

    [HideInInspector]
    public int n1PHaveTime;

    [HideInInspector]
    public int n1PBoyomi;

    [HideInInspector]
    public int n1PTimeCount;

    [HideInInspector]
    public int n2PHaveTime = 17;

    [HideInInspector]
    public int n2PBoyomi = 7;

    [HideInInspector]
    public int n2PTimeCount = 11;

    private int tmpParam1;

    private int tmpParam2 = 2;

    private int tmpParam3;

    private int tmpParam4;

    /// <summary>
    /// Last n1PBoyomi saved before n1PHaveTime reached 0 or set with OnChange5, restored when
    /// n1PHaveTime leaves 0; 3 until something is saved.
    /// </summary>
    private int tmpParam5 = 3;

    /// <summary>
    /// Same role for n1PTimeCount, with 10 as the starting value.
    /// </summary>
    private int tmpParam6 = 10;

    private int tmpParam7;

    /// <summary>
    /// Last ordinary n2PBoyomi, restored when n2PHaveTime leaves 0 or 17; reset to 3 when no usable
    /// value is there to save.
    /// </summary>
    private int tmpParam8 = 3;

    /// <summary>
    /// Same role for n2PTimeCount, with 10 as the fallback.
    /// </summary>
    private int tmpParam9 = 10;

    /// <summary>
    /// Current page, 0 to 2.
    /// </summary>
    public int curActivePageNum;

    /// <summary>
    /// Focus texture names indexed by item number minus one, used while nTeaihatsu is 0; focusText2
    /// is used otherwise. Both hold ten entries.
    /// </summary>
    private string[] focusText1 = new string[10] { "D4_FocusElementText_01_01", "D4_FocusElementText_02_01", "D4_FocusElementText_03_01", "D4_FocusElementText_04_01", "D4_FocusElementText_05_01", "D4_FocusElementText_06_01", "D4_FocusElementText_07_01", "D4_FocusElementText_08_01", "D4_FocusElementText_09_01", "D4_FocusElementText_10_01" };

    private string[] focusText2 = new string[10] { "D4_FocusElementText_01_01", "D4_FocusElementText_02_02", "D4_FocusElementText_03_01", "D4_FocusElementText_04_02", "D4_FocusElementText_05_02", "D4_FocusElementText_06_02", "D4_FocusElementText_07_02", "D4_FocusElementText_08_02", "D4_FocusElementText_09_02", "D4_FocusElementText_10_01" };

    /// <summary>
    /// 1-based number of the selected item; must stay between 1 and 9 because PressedLRButton
    /// indexes itemObj with it minus one.
    /// </summary>
    private int curSelectedItemIdx = 2;

    private bool state2 = true;

    /// <summary>
    /// True once n1PHaveTime has been 0, so the next step to 1 or 16 (the two neighbours of 0 in
    /// its wrapping range) restores items 5 and 6 from tmpParam5 and tmpParam6.
    /// </summary>
    private bool state4 = true;

    /// <summary>
    /// Same flag for items 8 and 9, set at both 0 and 17; 1 and 16 are the values one step away
    /// from those two in the 0 to 17 range.
    /// </summary>
    private bool state7 = true;

    /// <summary>
    /// Shared by every instance; filled by GetparamsFromRuleSetInfo and overwritten by
    /// SetparamsToRuleSetInfo.
    /// </summary>
    public static Global.StRuleSetInfo rule_2p;

    /// <summary>
    /// Scratch slot that each SetTexture call fills before assigning it to the item.
    /// </summary>
    private Texture tex;

    /// <summary>
    /// Gate for Update's key polling; false until one second after OnShowWindow, and cleared again
    /// by MyDestroy.
    /// </summary>
    public bool isEnableKey;

    private void Awake()
    {
        RuleSetTabPVP.Instance = this;
    }

    private void Start()
    {
        // Adds AnimationSolver when missing, because FadeInAnim and FadeOutAnim fetch it with
        // GetComponent and call it directly.
        if (base.transform.GetComponent<AnimationSolver>() == null)
        {
            base.gameObject.AddComponent<AnimationSolver>();
        }
    }

    private void Init()
    {
        // ChangePage below replaces the item index with 2, because page 0 opens on item 2.
        this.curActivePageNum = 0;
        this.curSelectedItemIdx = 1;
        this.SetParamTex1();
        this.SetParamTex2();
        this.SetParamTex3();
        // Clearing state4 and state7 before drawing makes items 4 and 7 show the loaded values as
        // they are, instead of restoring saved ones when the loaded time happens to be 1 or 16.
        this.state4 = false;
        this.SetParamTex4();
        this.SetParamTex5();
        this.SetParamTex6();
        this.state7 = false;
        this.SetParamTex7();
        this.SetParamTex8();
        this.SetParamTex9();
        this.ChangePageIndexAnimation();
        this.ChangePage();
        // Starting scale and zero alpha match the values FadeInAnim begins from.
        base.transform.localScale = Vector3.one * 0.875f;
        base.transform.GetComponent<UIWidget>().alpha = 0f;
    }

    public void GetparamsFromRuleSetInfo()
    {
        // A new game edits the stored two-player rule set; otherwise the rule of the game in play
        // is loaded.
        if (Global.IsNewGame())
        {
            RuleSetTabPVP.rule_2p = Global.g_ruleSetInfo.ruleSet_2p;
        }
        else
        {
            RuleSetTabPVP.rule_2p = Global.g_playRule;
        }
        this.nCpuLevel = RuleSetTabPVP.rule_2p.nCpuLevel;
        this.nFirstPlayer = RuleSetTabPVP.rule_2p.nFirstPlayer;
        this.nTeaihatsu = RuleSetTabPVP.rule_2p.nTeaihatsu;
        this.n1PHaveTime = RuleSetTabPVP.rule_2p.n1PHaveTime;
        this.n1PBoyomi = RuleSetTabPVP.rule_2p.n1PBoyomi;
        this.n1PTimeCount = RuleSetTabPVP.rule_2p.n1PTimeCount;
        this.n2PHaveTime = RuleSetTabPVP.rule_2p.n2PHaveTime;
        this.n2PBoyomi = RuleSetTabPVP.rule_2p.n2PBoyomi;
        this.n2PTimeCount = RuleSetTabPVP.rule_2p.n2PTimeCount;
    }

    public void SetparamsToRuleSetInfo()
    {
        // rule_2p is first reset to g_ruleSetInfo.ruleSet_2p, whatever GetparamsFromRuleSetInfo
        // loaded, and then every field is overwritten from this panel.
        RuleSetTabPVP.rule_2p = Global.g_ruleSetInfo.ruleSet_2p;
        RuleSetTabPVP.rule_2p.nCpuLevel = this.nCpuLevel;
        RuleSetTabPVP.rule_2p.nFirstPlayer = this.nFirstPlayer;
        RuleSetTabPVP.rule_2p.nTeaihatsu = this.nTeaihatsu;
        RuleSetTabPVP.rule_2p.n1PHaveTime = this.n1PHaveTime;
        RuleSetTabPVP.rule_2p.n1PBoyomi = this.n1PBoyomi;
        RuleSetTabPVP.rule_2p.n1PTimeCount = this.n1PTimeCount;
        RuleSetTabPVP.rule_2p.n2PHaveTime = this.n2PHaveTime;
        RuleSetTabPVP.rule_2p.n2PBoyomi = this.n2PBoyomi;
        RuleSetTabPVP.rule_2p.n2PTimeCount = this.n2PTimeCount;
    }

    /// <summary>
    /// Replaces the title texture of all nine items from ruleSetTitle_1 (kind 1) or ruleSetTitle_2
    /// (kind 2); any other kind leaves them unchanged. Both tables need at least nine entries.
    /// </summary>
    public void SetParamTitle(int kind)
    {
        if (kind == 1)
        {
            for (int i = 0; i < 9; i++)
            {
                this.itemObj[i].transform.Find("SetParamSet_1").GetComponent<UITexture>().mainTexture = (Resources.Load("UI/D1/" + RuleConfig.ruleSetTitle_1[i]) as Texture);
            }
        }
        else if (kind == 2)
        {
            for (int j = 0; j < 9; j++)
            {
                this.itemObj[j].transform.Find("SetParamSet_1").GetComponent<UITexture>().mainTexture = (Resources.Load("UI/D1/" + RuleConfig.ruleSetTitle_2[j]) as Texture);
            }
        }
    }

    /// <summary>
    /// The highlight state is what PressedLRButton checks, so a dimmed item ignores left and right.
    /// </summary>
    public void Active3(bool flag)
    {
        this.itemObj[2].GetComponent<IndivSetItemAction>().HighLight(flag);
    }

    public void Active56(bool flag)
    {
        this.itemObj[4].GetComponent<IndivSetItemAction>().HighLight(flag);
        this.itemObj[5].GetComponent<IndivSetItemAction>().HighLight(flag);
    }

    public void Active89(bool flag)
    {
        this.itemObj[7].GetComponent<IndivSetItemAction>().HighLight(flag);
        this.itemObj[8].GetComponent<IndivSetItemAction>().HighLight(flag);
    }

    /// <summary>
    /// Direction 0 steps down and 1 steps up, wrapping at the ends, e.g. 0 down gives 14; any other
    /// direction changes nothing but still redraws. All OnChange methods follow this convention.
    /// </summary>
    public void OnChange1(int direction)
    {
        if (direction == 0)
        {
            this.nCpuLevel--;
            if (this.nCpuLevel < 0)
            {
                this.nCpuLevel = 14;
            }
        }
        else if (direction == 1)
        {
            this.nCpuLevel++;
            if (this.nCpuLevel > 14)
            {
                this.nCpuLevel = 0;
            }
        }
        this.tmpParam1 = this.nCpuLevel;
        this.SetParamTex1();
    }

    private void SetParamTex1()
    {
        this.SetTexture(1, this.nCpuLevel);
    }

    /// <summary>
    /// While nTeaihatsu is nonzero, 2 is skipped both ways: down from 0 wraps to 2 and becomes 1,
    /// and up from 1 reaches 2 and becomes 0.
    /// </summary>
    public void OnChange2(int direction)
    {
        if (direction == 0)
        {
            this.nFirstPlayer--;
            if (this.nFirstPlayer < 0)
            {
                this.nFirstPlayer = 2;
            }
            if (this.nTeaihatsu != 0 && this.nFirstPlayer == 2)
            {
                this.nFirstPlayer = 1;
            }
        }
        else if (direction == 1)
        {
            this.nFirstPlayer++;
            if (this.nFirstPlayer > 2)
            {
                this.nFirstPlayer = 0;
            }
            if (this.nTeaihatsu != 0 && this.nFirstPlayer == 2)
            {
                this.nFirstPlayer = 0;
            }
        }
        this.tmpParam2 = this.nFirstPlayer;
        this.SetParamTex2();
    }

    /// <summary>
    /// Texture index is 2 for value 2 and value + 3 otherwise, so values 0 and 1 use entries 3 and
    /// 4 of ruleSetContent_2.
    /// </summary>
    private void SetParamTex2()
    {
        // Item 3 is dimmed for value 2 or while Game.GameEngine.isContinueGame is set, so the
        // arrows can change nTeaihatsu only while nFirstPlayer is 0 or 1, which keeps OnChange2's
        // skip rule consistent.
        if (this.nFirstPlayer == 2 || Game.GameEngine.isContinueGame)
        {
            this.Active3(false);
            if (this.nFirstPlayer != 2)
            {
                this.SetTexture(2, this.nFirstPlayer + 3);
            }
            else
            {
                this.SetTexture(2, this.nFirstPlayer);
            }
        }
        else
        {
            this.Active3(true);
            this.SetTexture(2, this.nFirstPlayer + 3);
        }
    }

    public void OnChange3(int direction)
    {
        if (direction == 0)
        {
            this.nTeaihatsu--;
            if (this.nTeaihatsu < 0)
            {
                this.nTeaihatsu = 7;
            }
        }
        else if (direction == 1)
        {
            this.nTeaihatsu++;
            if (this.nTeaihatsu > 7)
            {
                this.nTeaihatsu = 0;
            }
        }
        this.tmpParam3 = this.nTeaihatsu;
        this.SetParamTex3();
    }

    /// <summary>
    /// Switches the title set and, when item 7 sits at 17, redraws items 7 to 9 from
    /// ruleSetContent_7 to match nTeaihatsu: indices 17, 7 and 11 for zero, 18, 8 and 12 otherwise.
    /// The stored values stay 17, 7 and 11 either way; only the texture indices differ.
    /// </summary>
    private void SetParamTex3()
    {
        if (this.nTeaihatsu == 0)
        {
            this.SetParamTitle(1);
            if (this.n2PHaveTime == 17)
            {
                this.SetTexture(7, 17);
                this.SetTexture(8, 7);
                this.n2PBoyomi = 7;
                this.SetTexture(9, 11);
                this.n2PTimeCount = 11;
            }
        }
        else
        {
            this.SetParamTitle(2);
            if (this.n2PHaveTime == 17)
            {
                this.SetTexture(7, 18);
                this.SetTexture(8, 8);
                this.n2PBoyomi = 7;
                this.SetTexture(9, 12);
                this.n2PTimeCount = 11;
            }
        }
        // Item 3's own texture is drawn last, after the titles have been switched.
        this.SetTexture(3, this.nTeaihatsu);
    }

    public void OnChange4(int direction)
    {
        if (direction == 0)
        {
            this.n1PHaveTime--;
            if (this.n1PHaveTime < 0)
            {
                this.n1PHaveTime = 16;
            }
        }
        else if (direction == 1)
        {
            this.n1PHaveTime++;
            if (this.n1PHaveTime > 16)
            {
                this.n1PHaveTime = 0;
            }
        }
        this.SetParamTex4();
    }

    /// <summary>
    /// Three cases: 0 dims items 5 and 6, saves their nonzero values and zeroes them; a step to 1
    /// or 16 right after 0 restores the saved values; any other value just redraws with the current
    /// ones.
    /// </summary>
    private void SetParamTex4()
    {
        if (this.n1PHaveTime == 0)
        {
            this.state4 = true;
            this.Active56(false);
            this.SetTexture(4, 0);
            this.SetTexture(5, 0);
            // Only nonzero values are saved, so a 0 forced earlier does not overwrite the last
            // real value.
            if (this.n1PBoyomi != 0)
            {
                this.tmpParam5 = this.n1PBoyomi;
            }
            this.n1PBoyomi = 0;
            this.SetTexture(6, 0);
            if (this.n1PTimeCount != 0)
            {
                this.tmpParam6 = this.n1PTimeCount;
            }
            this.n1PTimeCount = 0;
        }
        else if ((this.n1PHaveTime == 1 || this.n1PHaveTime == 16) && this.state4)
        {
            this.state4 = false;
            this.Active56(true);
            this.SetTexture(4, this.n1PHaveTime);
            this.SetTexture(5, this.tmpParam5);
            this.n1PBoyomi = this.tmpParam5;
            this.SetTexture(6, this.tmpParam6);
            this.n1PTimeCount = this.tmpParam6;
        }
        else
        {
            this.state4 = false;
            this.Active56(true);
            this.SetTexture(4, this.n1PHaveTime);
            this.SetTexture(5, this.n1PBoyomi);
            this.SetTexture(6, this.n1PTimeCount);
        }
    }

    /// <summary>
    /// Range 1 to 6, unlike the time count, which includes 0.
    /// </summary>
    public void OnChange5(int direction)
    {
        if (direction == 0)
        {
            this.n1PBoyomi--;
            if (this.n1PBoyomi < 1)
            {
                this.n1PBoyomi = 6;
            }
        }
        else if (direction == 1)
        {
            this.n1PBoyomi++;
            if (this.n1PBoyomi > 6)
            {
                this.n1PBoyomi = 1;
            }
        }
        // Remembered so that the value survives a trip of n1PHaveTime through 0.
        this.tmpParam5 = this.n1PBoyomi;
        this.SetParamTex5();
    }

    private void SetParamTex5()
    {
        this.SetTexture(5, this.n1PBoyomi);
    }

    public void OnChange6(int direction)
    {
        if (direction == 0)
        {
            this.n1PTimeCount--;
            if (this.n1PTimeCount < 0)
            {
                this.n1PTimeCount = 10;
            }
        }
        else if (direction == 1)
        {
            this.n1PTimeCount++;
            if (this.n1PTimeCount > 10)
            {
                this.n1PTimeCount = 0;
            }
        }
        this.tmpParam6 = this.n1PTimeCount;
        this.SetParamTex6();
    }

    private void SetParamTex6()
    {
        this.SetTexture(6, this.n1PTimeCount);
    }

    public void OnChange7(int direction)
    {
        if (direction == 0)
        {
            this.n2PHaveTime--;
            if (this.n2PHaveTime < 0)
            {
                this.n2PHaveTime = 17;
            }
        }
        else if (direction == 1)
        {
            this.n2PHaveTime++;
            if (this.n2PHaveTime > 17)
            {
                this.n2PHaveTime = 0;
            }
        }
        this.SetParamTex7();
    }

    /// <summary>
    /// Four cases: 0 dims items 8 and 9 and saves them, 17 dims them and forces 7 and 11, a step to
    /// 1 or 16 after either restores the saved values, and anything else just redraws.
    /// </summary>
    private void SetParamTex7()
    {
        if (this.n2PHaveTime == 0)
        {
            this.state7 = true;
            this.Active89(false);
            this.SetTexture(7, 0);
            this.SetTexture(8, 0);
            // Neither forced value is saved: a boyomi of 7 (from 17) keeps the earlier saved
            // value, and a boyomi of 0 resets it to 3. Example: 17 up wraps to 0 with boyomi 7, so
            // tmpParam8 is left as it was.
            if (this.n2PBoyomi != 7)
            {
                if (this.n2PBoyomi == 0)
                {
                    this.tmpParam8 = 3;
                }
                else
                {
                    this.tmpParam8 = this.n2PBoyomi;
                }
            }
            this.n2PBoyomi = 0;
            this.SetTexture(9, 0);
            // Same rule for item 9: 11 keeps the saved value, 0 resets it to 10, and any other
            // value is saved.
            if (this.n2PTimeCount != 11)
            {
                if (this.n2PTimeCount == 0)
                {
                    this.tmpParam9 = 10;
                }
                else
                {
                    this.tmpParam9 = this.n2PTimeCount;
                }
            }
            this.n2PTimeCount = 0;
        }
        else if (this.n2PHaveTime == 17)
        {
            this.state7 = true;
            this.Active89(false);
            // ChangePage and SetParamTex3 repeat this same choice of textures.
            if (this.nTeaihatsu == 0)
            {
                this.SetTexture(7, 17);
                this.SetTexture(8, 7);
                if (this.n2PBoyomi != 7)
                {
                    this.n2PBoyomi = 7;
                }
                this.SetTexture(9, 11);
                if (this.n2PTimeCount != 11)
                {
                    this.n2PTimeCount = 11;
                }
            }
            else
            {
                this.SetTexture(7, 18);
                this.SetTexture(8, 8);
                if (this.n2PBoyomi != 7)
                {
                    this.n2PBoyomi = 7;
                }
                this.SetTexture(9, 12);
                if (this.n2PTimeCount != 11)
                {
                    this.n2PTimeCount = 11;
                }
            }
        }
        else if ((this.n2PHaveTime == 1 || this.n2PHaveTime == 16) && this.state7)
        {
            this.state7 = false;
            this.Active89(true);
            this.SetTexture(7, this.n2PHaveTime);
            this.SetTexture(8, this.tmpParam8);
            this.n2PBoyomi = this.tmpParam8;
            this.SetTexture(9, this.tmpParam9);
            this.n2PTimeCount = this.tmpParam9;
        }
        else
        {
            this.state7 = false;
            this.Active89(true);
            this.SetTexture(7, this.n2PHaveTime);
            this.SetTexture(8, this.n2PBoyomi);
            this.SetTexture(9, this.n2PTimeCount);
        }
    }

    public void OnChange8(int direction)
    {
        if (direction == 0)
        {
            this.n2PBoyomi--;
            if (this.n2PBoyomi < 1)
            {
                this.n2PBoyomi = 6;
            }
        }
        else if (direction == 1)
        {
            this.n2PBoyomi++;
            if (this.n2PBoyomi > 6)
            {
                this.n2PBoyomi = 1;
            }
        }
        this.tmpParam8 = this.n2PBoyomi;
        this.SetParamTex8();
    }

    private void SetParamTex8()
    {
        this.SetTexture(8, this.n2PBoyomi);
    }

    public void OnChange9(int direction)
    {
        if (direction == 0)
        {
            this.n2PTimeCount--;
            if (this.n2PTimeCount < 0)
            {
                this.n2PTimeCount = 10;
            }
        }
        else if (direction == 1)
        {
            this.n2PTimeCount++;
            if (this.n2PTimeCount > 10)
            {
                this.n2PTimeCount = 0;
            }
        }
        this.tmpParam9 = this.n2PTimeCount;
        this.SetParamTex9();
    }

    private void SetParamTex9()
    {
        this.SetTexture(9, this.n2PTimeCount);
    }

    /// <summary>
    /// parentIdx is the 1-based item number and childIdx indexes that item's content table. Items 7
    /// to 9 reuse the tables of items 4 to 6, and values past those ranges (above 16, 6 and 10)
    /// index ruleSetContent_7 from 0, e.g. (7, 18) loads ruleSetContent_7[1] and (9, 11) loads
    /// ruleSetContent_7[0].
    /// </summary>
    public void SetTexture(int parentIdx, int childIdx)
    {
        switch (parentIdx)
        {
            case 1:
                this.tex = (Resources.Load("UI/D1/" + RuleConfig.ruleSetContent_1[childIdx]) as Texture);
                break;
            case 2:
                this.tex = (Resources.Load("UI/D1/" + RuleConfig.ruleSetContent_2[childIdx]) as Texture);
                break;
            case 3:
                this.tex = (Resources.Load("UI/D1/" + RuleConfig.ruleSetContent_3[childIdx]) as Texture);
                break;
            case 4:
                this.tex = (Resources.Load("UI/D1/" + RuleConfig.ruleSetContent_4[childIdx]) as Texture);
                break;
            case 5:
                this.tex = (Resources.Load("UI/D1/" + RuleConfig.ruleSetContent_5[childIdx]) as Texture);
                break;
            case 6:
                this.tex = (Resources.Load("UI/D1/" + RuleConfig.ruleSetContent_6[childIdx]) as Texture);
                break;
            case 7:
                if (childIdx > 16)
                {
                    this.tex = (Resources.Load("UI/D1/" + RuleConfig.ruleSetContent_7[childIdx - 17]) as Texture);
                }
                else
                {
                    this.tex = (Resources.Load("UI/D1/" + RuleConfig.ruleSetContent_4[childIdx]) as Texture);
                }
                break;
            case 8:
                if (childIdx > 6)
                {
                    this.tex = (Resources.Load("UI/D1/" + RuleConfig.ruleSetContent_7[childIdx - 7]) as Texture);
                }
                else
                {
                    this.tex = (Resources.Load("UI/D1/" + RuleConfig.ruleSetContent_5[childIdx]) as Texture);
                }
                break;
            case 9:
                if (childIdx > 10)
                {
                    this.tex = (Resources.Load("UI/D1/" + RuleConfig.ruleSetContent_7[childIdx - 11]) as Texture);
                }
                else
                {
                    this.tex = (Resources.Load("UI/D1/" + RuleConfig.ruleSetContent_6[childIdx]) as Texture);
                }
                break;
        }
        // Resources.Load is cast with as, so a missing resource leaves tex null and clears the
        // item's texture.
        this.itemObj[parentIdx - 1].transform.Find("SetParamParam_1").GetComponent<UITexture>().mainTexture = this.tex;
    }

    /// <summary>
    /// Direction 0 goes back a page and any other value forward, wrapping across the three pages.
    /// </summary>
    public void OnClickedBigArrow(int direction)
    {
        if (direction == 0)
        {
            this.curActivePageNum--;
            if (this.curActivePageNum < 0)
            {
                this.curActivePageNum = 2;
            }
        }
        else
        {
            this.curActivePageNum++;
            if (this.curActivePageNum > 2)
            {
                this.curActivePageNum = 0;
            }
        }
        this.ChangePageIndexAnimation();
        this.ChangePage();
    }

    /// <summary>
    /// idx is not range-checked; the page loops and pageRootObj expect 0 to 2.
    /// </summary>
    public void OnClickPageIndex(int idx)
    {
        this.curActivePageNum = idx;
        this.ChangePageIndexAnimation();
        this.ChangePage();
    }

    private void ChangePageIndexAnimation()
    {
        for (int i = 0; i < 3; i++)
        {
            if (i == this.curActivePageNum)
            {
                this.pageIndexerObj[i].GetComponent<PageIndexerController>().Selected();
            }
            else
            {
                this.pageIndexerObj[i].GetComponent<PageIndexerController>().Deselected();
            }
        }
    }

    /// <summary>
    /// Only page 0 moves the visual selection, to item 2, matching the keys, which never select
    /// item 1 there; the other pages set the index to their first item, 4 or 7, without calling
    /// SelectSetParm.
    /// </summary>
    private void ChangePage()
    {
        for (int i = 0; i < 3; i++)
        {
            if (i == this.curActivePageNum)
            {
                this.pageRootObj[i].GetComponent<SetParamRootAction>().ActiveRoot(1);
                if (this.curActivePageNum == 0)
                {
                    this.curSelectedItemIdx = this.curActivePageNum * 3 + 2;
                    // Expects children named "Root" plus the page number, each holding "SetParam_"
                    // plus the item number.
                    GameObject itemNum = base.transform.Find("Root" + this.curActivePageNum + "/SetParam_" + this.curSelectedItemIdx).gameObject;
                    base.transform.Find("Root" + this.curActivePageNum).GetComponent<SetParamRootAction>().SelectSetParm(itemNum);
                }
                else
                {
                    this.curSelectedItemIdx = this.curActivePageNum * 3 + 1;
                }
                // Reapplies the forced top-time textures for items 7 to 9, as SetParamTex3 does.
                if (this.nTeaihatsu == 0 && this.n2PHaveTime == 17)
                {
                    this.SetTexture(7, 17);
                    this.SetTexture(8, 7);
                    this.n2PBoyomi = 7;
                    this.SetTexture(9, 11);
                    this.n2PTimeCount = 11;
                }
                else if (this.n2PHaveTime == 17)
                {
                    this.SetTexture(7, 18);
                    this.SetTexture(8, 8);
                    this.n2PBoyomi = 7;
                    this.SetTexture(9, 12);
                    this.n2PTimeCount = 11;
                }
            }
            else
            {
                this.pageRootObj[i].GetComponent<SetParamRootAction>().ActiveRoot(0);
            }
        }
    }

    /// <summary>
    /// focusIndex is an item number minus one, 0 to 9; the text set follows nTeaihatsu the same way
    /// the titles do.
    /// </summary>
    public void ChangeFoucsTexture(int focusIndex)
    {
        if (this.nTeaihatsu == 0)
        {
            base.transform.parent.GetComponent<GameSettingWnd>().SetFocusTexture(this.focusText1[focusIndex]);
        }
        else
        {
            base.transform.parent.GetComponent<GameSettingWnd>().SetFocusTexture(this.focusText2[focusIndex]);
        }
    }

    public void SetCurrentSelectedItemIdx(int idx)
    {
        this.curSelectedItemIdx = idx;
    }

    /// <summary>
    /// Reloads values and redraws without touching the focus text; Initialize also refreshes it
    /// first, using the selection and nTeaihatsu held before the reload.
    /// </summary>
    public void OnInitWindow()
    {
        this.GetparamsFromRuleSetInfo();
        this.Init();
    }

    public void Initialize()
    {
        this.ChangeFoucsTexture(this.curSelectedItemIdx - 1);
        this.GetparamsFromRuleSetInfo();
        this.Init();
    }

    /// <summary>
    /// Keys stay disabled for one second after the fade starts.
    /// </summary>
    public void OnShowWindow()
    {
        this.FadeInAnim();
        base.StartCoroutine(this.ChangeLockState());
    }

    private IEnumerator ChangeLockState()
    {
        yield return new WaitForSeconds(1f);
        this.isEnableKey = true;
        yield break;
    }

    public void EnableKey(bool enable)
    {
        this.isEnableKey = enable;
    }

    private void FadeInAnim()
    {
        // Grows from the 0.875 scale set in Init to full size.
        base.transform.GetComponent<AnimationSolver>().FadeIn(0.3f, 0.5f, 0f, 1f, Vector3.one * 0.875f, Vector3.one);
    }

    private void FadeOutAnim()
    {
        if (!base.gameObject.activeSelf)
        {
            return;
        }
        // Reverses the fade, shrinking to 0.9; skipped while the object is inactive.
        base.transform.GetComponent<AnimationSolver>().FadeIn(0f, 0.3f, 1f, 0f, Vector3.one, Vector3.one * 0.9f);
    }

    /// <summary>
    /// The coroutine is started only when the object is active in the hierarchy, since Unity cannot
    /// run coroutines on an inactive object; in that case the alpha is left as it is.
    /// </summary>
    public void MyDestroy()
    {
        this.isEnableKey = false;
        this.FadeOutAnim();
        if (base.gameObject.activeInHierarchy)
        {
            base.StartCoroutine(this.HidePanel(0.33f));
        }
    }

    /// <summary>
    /// After the delay, zeroes the alpha of this widget and of its first child.
    /// </summary>
    private IEnumerator HidePanel(float delay)
    {
        yield return new WaitForSeconds(delay);
        base.transform.GetComponent<UIWidget>().alpha = 0f;
        base.transform.GetChild(0).GetComponent<UIWidget>().alpha = 0f;
        yield break;
    }

    private void OnCommand(int nCommand)
    {
    }

    /// <summary>
    /// Polls CheckKeyEvent from the KeyEventHandler base only while isEnableKey is set.
    /// </summary>
    private void Update()
    {
        if (!this.isEnableKey)
        {
            return;
        }
        base.CheckKeyEvent();
    }

    public override void OnKeyHold(KEYS key, int nController)
    {
    }

    /// <summary>
    /// LEFT and ALT_LEFT are handled by the outer switch and every other key falls through to the
    /// inner one; keys not listed there do nothing.
    /// </summary>
    public override void OnKeyPress(KEYS key, int nController)
    {
        switch (key)
        {
            default:
                switch (key)
                {
                    case KEYS.RIGHT:
                    case KEYS.ALT_RIGHT:
                        SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_CURSOR);
                        this.PressedLRButton(false);
                        break;
                    case KEYS.UP:
                    case KEYS.ALT_UP:
                        {
                            SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_CURSOR);
                            // Page 0 cycles between items 2 and 3 only; other pages cycle through
                            // their three items, e.g. on page 1 going up from 4 gives 3, which is
                            // at most 3, so the index becomes 6.
                            this.curSelectedItemIdx--;
                            if (this.curActivePageNum == 0)
                            {
                                if (this.curSelectedItemIdx <= 1)
                                {
                                    this.curSelectedItemIdx = 3;
                                }
                            }
                            else if (this.curSelectedItemIdx <= this.curActivePageNum * 3)
                            {
                                this.curSelectedItemIdx += 3;
                            }
                            GameObject itemNum = base.transform.Find("Root" + this.curActivePageNum + "/SetParam_" + this.curSelectedItemIdx).gameObject;
                            base.transform.Find("Root" + this.curActivePageNum).GetComponent<SetParamRootAction>().SelectSetParm(itemNum);
                            break;
                        }
                    case KEYS.DOWN:
                    case KEYS.ALT_DOWN:
                        {
                            SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_CURSOR);
                            // Mirror of UP: page 0 goes from 3 to 2, and on page 2 going down from
                            // 9 gives 10, above 9, so it becomes 7.
                            this.curSelectedItemIdx++;
                            if (this.curActivePageNum == 0)
                            {
                                if (this.curSelectedItemIdx > 3)
                                {
                                    this.curSelectedItemIdx = 2;
                                }
                            }
                            else if (this.curSelectedItemIdx > (this.curActivePageNum + 1) * 3)
                            {
                                this.curSelectedItemIdx -= 3;
                            }
                            GameObject itemNum = base.transform.Find("Root" + this.curActivePageNum + "/SetParam_" + this.curSelectedItemIdx).gameObject;
                            base.transform.Find("Root" + this.curActivePageNum).GetComponent<SetParamRootAction>().SelectSetParm(itemNum);
                            break;
                        }
                    // R and L go through the arrow button objects rather than calling
                    // OnClickedBigArrow directly.
                    case KEYS.R:
                        base.transform.Find("PageArrowR").GetComponent<BigArrowButton>().PressedArrowRight();
                        break;
                    case KEYS.L:
                        base.transform.Find("PageArrowL").GetComponent<BigArrowButton>().PressedArrowLeft();
                        break;
                    // Plays the start button's click animation and then sends its command, as a
                    // click on it would.
                    case KEYS.A:
                    case KEYS.ALT_A:
                        GameSettingWnd.Instance.m_btnStart.GetComponent<AnimationSolver>().ClickCmdButton();
                        GameSettingWnd.Instance.OnCommand("btnStart");
                        break;
                }
                break;
            case KEYS.LEFT:
            case KEYS.ALT_LEFT:
                SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_CURSOR);
                this.PressedLRButton(true);
                break;
        }
    }

    /// <summary>
    /// Left maps to direction 0 and right to 1, the convention of the OnChange methods.
    /// </summary>
    private void PressedLRButton(bool isLeft)
    {
        int direction;
        if (isLeft)
        {
            direction = 0;
        }
        else
        {
            direction = 1;
        }
        // Dimmed items ignore left and right, which keeps forced values such as 0, 7 or 11 from
        // being edited.
        if (!this.itemObj[this.curSelectedItemIdx - 1].transform.GetComponent<IndivSetItemAction>().ishighLight)
        {
            return;
        }
        switch (this.curSelectedItemIdx)
        {
            case 1:
                this.OnChange1(direction);
                break;
            case 2:
                this.OnChange2(direction);
                break;
            case 3:
                this.OnChange3(direction);
                break;
            case 4:
                this.OnChange4(direction);
                break;
            case 5:
                this.OnChange5(direction);
                break;
            case 6:
                this.OnChange6(direction);
                break;
            case 7:
                this.OnChange7(direction);
                break;
            case 8:
                this.OnChange8(direction);
                break;
            case 9:
                this.OnChange9(direction);
                break;
        }
    }
}
