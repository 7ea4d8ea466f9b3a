/*
 * Drives a three-page panel of nine rule items for a game against the CPU. Each rule is held as an
 * int field, cycled with left and right input, and shown by loading a texture named in RuleConfig.
 * GetparamsFromRuleSetInfo fills the fields from global rule data, Init redraws every item and the
 * page, and SetparamsToRuleSetInfo writes the fields back. Keys reach OnKeyPress only while
 * isEnableKey is set: up and down move the 1-based curSelectedItemIdx within the active page, and
 * left and right go through PressedLRButton to the matching OnChange method. Items depend on each
 * other: nFirstPlayer and nTeaihatsu enable or disable item 3, a zero time disables items 5-6 or
 * 8-9, and 2P time 17 forces fixed values on items 8 and 9.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RuleSetTabPVC : KeyEventHandler
{
    /// <summary>
    /// Focus texture names for the ten focus indices ChangeFoucsTexture accepts; this set is used
    /// while nTeaihatsu is 0.
    /// </summary>
    private string[] focusText1 = {"D4_FocusElementText_01_01", "D4_FocusElementText_02_01", "D4_FocusElementText_03_01",
                                  "D4_FocusElementText_04_01", "D4_FocusElementText_05_01", "D4_FocusElementText_06_01",
                                  "D4_FocusElementText_07_01", "D4_FocusElementText_08_01", "D4_FocusElementText_09_01",
                                  "D4_FocusElementText_10_01"};

    /// <summary>
    /// Used instead of focusText1 whenever nTeaihatsu is nonzero.
    /// </summary>
    private string[] focusText2 = {"D4_FocusElementText_01_01", "D4_FocusElementText_02_02", "D4_FocusElementText_03_01",
                                  "D4_FocusElementText_04_02", "D4_FocusElementText_05_02", "D4_FocusElementText_06_02",
                                  "D4_FocusElementText_07_02", "D4_FocusElementText_08_02", "D4_FocusElementText_09_02",
                                  "D4_FocusElementText_10_01"};

    /// <summary>
    /// Update polls keys only while this is true; it is set one second after OnShowWindow and
    /// cleared by MyDestroy.
    /// </summary>
    public bool isEnableKey;
    public static RuleSetTabPVC Instance;
    /// <summary>
    /// One root per page; ChangePage activates the root at curActivePageNum and deactivates the
    /// other two.
    /// </summary>
    public GameObject[] pageRootObj;
    /// <summary>
    /// The nine rule items in order, indexed by item number minus 1 in SetTexture, SetParamTitle,
    /// the Active methods and PressedLRButton.
    /// </summary>
    public GameObject[] itemObj;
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
	/// <summary>
	/// 17 is the top of the 2P time range; at this value SetParamTex7 forces n2PBoyomi to 7 and
	/// n2PTimeCount to 11, matching these defaults.
	/// </summary>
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
	private bool state2 = true;
	/// <summary>
	/// tmpParam5 and tmpParam6 keep the last nonzero 1P boyomi and time count, so they can be
	/// restored when 1P time leaves 0.
	/// </summary>
	private int tmpParam5 = 3;
	private int tmpParam6 = 10;
	/// <summary>
	/// True after 1P time was shown as 0, so that the next step onto 1 or 16 restores tmpParam5 and
	/// tmpParam6.
	/// </summary>
	private bool state4 = true;
	private int tmpParam7;
	/// <summary>
	/// tmpParam8 and tmpParam9 do the same for 2P, with defaults 3 and 10.
	/// </summary>
	private int tmpParam8 = 3;
	private int tmpParam9 = 10;
	/// <summary>
	/// True after 2P time was shown as 0 or 17.
	/// </summary>
	private bool state7 = true;

	public int curActivePageNum;
	/// <summary>
	/// 1-based item number from 1 to 9; page p holds items 3p+1 to 3p+3.
	/// </summary>
	private int curSelectedItemIdx = 1;

	/// <summary>
	/// Static, so it is shared by all instances; it refers to whichever rule set the last load or
	/// save used.
	/// </summary>
	public static Global.StRuleSetInfo rule_cpu;
	private Texture tex;

    void Awake()
    {
        Instance = this;

        // FadeInAnim and FadeOutAnim need this component.
        if(transform.GetComponent<AnimationSolver>() == null)
        {
            gameObject.AddComponent<AnimationSolver>();
        }
    }

    void Start()
    {
    }

	/// <summary>
	/// Resets to page 0 and item 1, redraws all nine items from the current fields, and leaves the
	/// panel at scale 0.875 and alpha 0, the start values FadeInAnim passes.
	/// </summary>
	void Init()
	{
		curActivePageNum = 0;
		curSelectedItemIdx = 1;


		// SetParamTex3 runs after SetParamTex2, so its rule for enabling item 3 is the one that
		// stands.
		SetParamTex1();
		SetParamTex2();
		SetParamTex3();
		// Clearing state4 here makes SetParamTex4 show the loaded 1P boyomi and time count instead
		// of restoring tmpParam5 and tmpParam6 when 1P time is 1 or 16; state7 does the same for
		// items 8 and 9.
		state4 = false;
		SetParamTex4();
		SetParamTex5();
		SetParamTex6();
		state7 = false;
		SetParamTex7();
		SetParamTex8();
		SetParamTex9();


		ChangePageIndexAnimation();
		ChangePage();

		transform.localScale = Vector3.one * 0.875f;
		transform.GetComponent<UIWidget>().alpha = 0;
	}

	/// <summary>
	/// A new game reads from g_ruleSetInfo.ruleSet_cpu, otherwise from Global.g_playRule; Init must
	/// follow to redraw the items, as Initialize does.
	/// </summary>
	public void GetparamsFromRuleSetInfo()
	{

       if (Global.IsNewGame())
       {
            rule_cpu = Global.g_ruleSetInfo.ruleSet_cpu;
			Debug.Log("TabPVC new game :" + rule_cpu.nTeaihatsu);
       }

       else
       {
            rule_cpu = Global.g_playRule;
			Debug.Log("TabPVC continue game :" + rule_cpu.nTeaihatsu);
       }

		nCpuLevel = rule_cpu.nCpuLevel;
		nFirstPlayer = rule_cpu.nFirstPlayer;
		nTeaihatsu = rule_cpu.nTeaihatsu;
		n1PHaveTime = rule_cpu.n1PHaveTime;
		n1PBoyomi = rule_cpu.n1PBoyomi;
		n1PTimeCount = rule_cpu.n1PTimeCount;
		n2PHaveTime = rule_cpu.n2PHaveTime;
		n2PBoyomi = rule_cpu.n2PBoyomi;
		n2PTimeCount = rule_cpu.n2PTimeCount;

	}

	/// <summary>
	/// Points rule_cpu at g_ruleSetInfo.ruleSet_cpu no matter which set GetparamsFromRuleSetInfo
	/// read, then copies the nine fields into it.
	/// </summary>
	public void SetparamsToRuleSetInfo()
	{

        rule_cpu = Global.g_ruleSetInfo.ruleSet_cpu;

        rule_cpu.nCpuLevel = nCpuLevel;
        rule_cpu.nFirstPlayer = nFirstPlayer;
        rule_cpu.nTeaihatsu = nTeaihatsu;
        rule_cpu.n1PHaveTime = n1PHaveTime;
        rule_cpu.n1PBoyomi = n1PBoyomi;
        rule_cpu.n1PTimeCount = n1PTimeCount;
        rule_cpu.n2PHaveTime = n2PHaveTime;
        rule_cpu.n2PBoyomi = n2PBoyomi;
        rule_cpu.n2PTimeCount = n2PTimeCount;

	}

	/// <summary>
	/// Sets the title texture of all nine items from ruleSetTitle_1 for kind 1 or ruleSetTitle_2
	/// for kind 2; any other kind changes nothing.
	/// </summary>
	public void SetParamTitle(int kind)
	{
		//普通型
		if(kind == 1)
		{
			for(int i = 0; i < 9; i++)
			itemObj[i].transform.Find("SetParamSet_1").GetComponent<UITexture>().mainTexture = Resources.Load("UI/D1/" + RuleConfig.ruleSetTitle_1[i]) as Texture;
		}
		//局面设定型
		else if(kind == 2)
		{
			for(int i = 0; i < 9; i++)
			itemObj[i].transform.Find("SetParamSet_1").GetComponent<UITexture>().mainTexture = Resources.Load("UI/D1/" + RuleConfig.ruleSetTitle_2[i]) as Texture;
		}
	}



	/// <summary>
	/// Toggles the highlight of item 3; PressedLRButton only changes items whose ishighLight is
	/// set.
	/// </summary>
	public void Active3(bool flag)
	{
		itemObj[2].GetComponent<IndivSetItemAction>().HighLight(flag);
	}

	/// <summary>
	/// Items 5 and 6 are the 1P boyomi and time count.
	/// </summary>
	public void Active56(bool flag)
	{
		itemObj[4].GetComponent<IndivSetItemAction>().HighLight(flag);
		itemObj[5].GetComponent<IndivSetItemAction>().HighLight(flag);
	}

	/// <summary>
	/// Items 8 and 9 are the 2P boyomi and time count.
	/// </summary>
	public void Active89(bool flag)
	{
		itemObj[7].GetComponent<IndivSetItemAction>().HighLight(flag);
		itemObj[8].GetComponent<IndivSetItemAction>().HighLight(flag);
	}
	//CPU
	public void OnChange1(int direction)
	{
		// Direction 0 steps down, 1 steps up, and any other value only redraws; the level wraps
		// within 0 to RULE_MAX[0]-1.
		if(direction == 0)
		{
			nCpuLevel--;
			if(nCpuLevel < 0)
			{
				nCpuLevel = RuleConfig.RULE_MAX[0] - 1;
			}
		}
		else if(direction == 1)
		{
			nCpuLevel++;
			if(nCpuLevel >= RuleConfig.RULE_MAX[0])
			{
				nCpuLevel = 0;
			}

		}

		tmpParam1 = nCpuLevel;

		SetParamTex1();
	}

	private void SetParamTex1()
	{
		SetTexture(1, nCpuLevel);
	}

	//先后手
	public void OnChange2(int direction)
    {
		// Values wrap within 0 to 2, but 2 is skipped while nTeaihatsu is nonzero: stepping down
		// from 0 goes 2 then 1, and stepping up from 1 goes 2 then 0.
		if(direction == 0)
		{
			nFirstPlayer--;
			if(nFirstPlayer < 0)
			{
				nFirstPlayer = 2;
			}

			if(nTeaihatsu != 0 && nFirstPlayer == 2)
			{
				nFirstPlayer = 1;
			}
		}
		else if(direction == 1)
		{
			nFirstPlayer++;
			if(nFirstPlayer > 2)
			{
				nFirstPlayer = 0;
			}
			if(nTeaihatsu != 0 && nFirstPlayer == 2)
			{
				nFirstPlayer = 0;
			}
		}

		tmpParam2 = nFirstPlayer;

		SetParamTex2();
	}

	private void SetParamTex2()
	{
		// Item 3 is disabled while nFirstPlayer is 2 or a game is being continued.
		if(nFirstPlayer == 2 || (Game.GameEngine.isContinueGame == true))
		{
			Active3(false);

		}
		else
		{
			Active3(true);
		}
		SetTexture(2, nFirstPlayer);
	}

	public void OnChange3(int direction)
	{
		// nTeaihatsu wraps within 0 to 7.
		if(direction == 0)
		{
			nTeaihatsu--;
			if(nTeaihatsu < 0)
			{
				nTeaihatsu = 7;
			}

		}
		else if(direction == 1)
		{
			nTeaihatsu++;
			if(nTeaihatsu > 7)
			{
				nTeaihatsu = 0;
			}

		}

		tmpParam3 = nTeaihatsu;


		SetParamTex3();
	}

	private void SetParamTex3()
	{
		// Zero and nonzero nTeaihatsu use different item titles and, when 2P time is 17, different
		// variants of items 7 to 9: 17/7/11 for zero, 18/8/12 otherwise, which SetTexture maps to
		// ruleSetContent_7 index 0 or 1. The stored n2PBoyomi and n2PTimeCount stay 7 and 11
		// either way.
		if(nTeaihatsu == 0)
		{
			SetParamTitle(1);
			if(n2PHaveTime == 17)
			{
				SetTexture(7, 17);
				SetTexture(8, 7);
				n2PBoyomi = 7;
				SetTexture(9, 11);
				n2PTimeCount = 11;
			}
		}
		else
		{
			SetParamTitle(2);
			if(n2PHaveTime == 17)
			{
				SetTexture(7, 18);
				SetTexture(8, 8);
				n2PBoyomi = 7;
				SetTexture(9, 12);
				n2PTimeCount = 11;
			}
		}
		// Unlike SetParamTex2, this also disables item 3 when GameMenuTab's main menu selection is
		// 1 or 2.
		if(nFirstPlayer == 2 || GameMenuTab.ME.g_nMainMenuSelect == 1 ||
                GameMenuTab.ME.g_nMainMenuSelect == 2)
		{
			Active3(false);
		}
		else
		{
			Active3(true);
		}
		SetTexture(3, nTeaihatsu);
	}
	//1P时间
	public void OnChange4(int direction)
	{
		// 1P time wraps within 0 to 16; SetParamTex4 then updates the dependent items.
		if(direction == 0)
		{
			n1PHaveTime--;
			if(n1PHaveTime < 0)
			{
				n1PHaveTime = 16;
			}

		}
		else if(direction == 1)
		{
			n1PHaveTime++;
			if(n1PHaveTime > 16)
			{
				n1PHaveTime = 0;
			}

		}


		SetParamTex4();
	}

	private void SetParamTex4()
	{
		//不限时
		if(n1PHaveTime == 0)
		{
			// Zero time disables items 5 and 6 and shows them as 0; a nonzero boyomi or time count
			// is saved to tmpParam5 or tmpParam6 before being cleared.
			state4 = true;
			Active56(false);

			SetTexture(4, 0);
			SetTexture(5, 0);

            if (n1PBoyomi != 0)
            {
                tmpParam5 = n1PBoyomi;
            }
			n1PBoyomi = 0;
			SetTexture(6, 0);
            if (n1PTimeCount != 0)
            {
                tmpParam6 = n1PTimeCount;
            }
			n1PTimeCount = 0;
		}
		//超强读秒、加秒读秒
		else if(((n1PHaveTime == 1) || (n1PHaveTime == 16)) && state4)
		{
			// One step from 0 lands on 1 or 16, so this restores the saved values. Example: with
			// boyomi 4 and time count 2, stepping time from 1 to 0 saves 4 and 2 and shows 0;
			// stepping back to 1 restores 4 and 2.
			state4 = false;
			Active56(true);

			SetTexture(4, n1PHaveTime);
			SetTexture(5, tmpParam5);
            n1PBoyomi = tmpParam5;
			SetTexture(6, tmpParam6);
            n1PTimeCount = tmpParam6;

		}
		else
		{
			// Any other time keeps the current boyomi and time count.
			state4 = false;
			{
				Active56(true);

				SetTexture(4, n1PHaveTime);
				SetTexture(5, n1PBoyomi);
				SetTexture(6, n1PTimeCount);
			}
		}
	}
	//读秒次数
	public void OnChange5(int direction)
	{
		// 1P boyomi wraps within 1 to 6; 0 only comes from zero time.
		if(direction == 0)
		{
			n1PBoyomi--;
			if(n1PBoyomi < 1)
			{
				n1PBoyomi = 6;
			}

		}
		else if(direction == 1)
		{
			n1PBoyomi++;
			if(n1PBoyomi > 6)
			{
				n1PBoyomi = 1;
			}

		}

		tmpParam5 = n1PBoyomi;

		SetParamTex5();
	}

	private void SetParamTex5()
	{
		SetTexture(5, n1PBoyomi);
	}

	//读秒时间
	public void OnChange6(int direction)
	{
		// Time count wraps within 0 to 10.
		if(direction == 0)
		{
			n1PTimeCount--;
			if(n1PTimeCount < 0)
			{
				n1PTimeCount = 10;
			}

		}
		else if(direction == 1)
		{
			n1PTimeCount++;
			if(n1PTimeCount > 10)
			{
				n1PTimeCount = 0;
			}

		}

        tmpParam6 = n1PTimeCount;

		SetParamTex6();
	}

	private void SetParamTex6()
	{
		SetTexture(6, n1PTimeCount);
	}

	//2P时间
	public void OnChange7(int direction)
	{
		// 2P time wraps within 0 to 17, one value more than 1P.
		if(direction == 0)
		{
			n2PHaveTime--;
			if(n2PHaveTime < 0)
			{
				n2PHaveTime = 17;
			}

		}
		else if(direction == 1)
		{
			n2PHaveTime++;
			if(n2PHaveTime > 17)
			{
				n2PHaveTime = 0;
			}

		}


		SetParamTex7();
	}

	private void SetParamTex7()
	{
		if(n2PHaveTime == 0)
		{
			// Works like 1P zero time, except that a boyomi of 7 or a time count of 11 left over
			// from time 17 is not saved, and a 0 saves the defaults 3 or 10 instead.
			state7 = true;
			Active89(false);

			SetTexture(7, 0);
			SetTexture(8, 0);

            if (n2PBoyomi != 7)
            {
                if (n2PBoyomi == 0)
                {
                    tmpParam8 = 3;
                }
                else
                {
                    tmpParam8 = n2PBoyomi;
                }
            }
			n2PBoyomi = 0;
			SetTexture(9, 0);

            if (n2PTimeCount != 11)
            {
                if (n2PTimeCount == 0)
                {
                    tmpParam9 = 10;
                }
                else
                {
                    tmpParam9 = n2PTimeCount;
                }
            }
			n2PTimeCount = 0;
		}
		else if(n2PHaveTime == 17)
		{
			// Time 17 disables items 8 and 9, forces boyomi 7 and time count 11, and shows the
			// variant chosen by nTeaihatsu; state7 is set so that stepping down to 16 restores
			// tmpParam8 and tmpParam9.
			state7 = true;
			Active89(false);

			if(nTeaihatsu == 0)
			{
				SetTexture(7, 17);
				SetTexture(8, 7);
				if(n2PBoyomi != 7)
				{
					n2PBoyomi = 7;
				}
				SetTexture(9, 11);
				if(n2PTimeCount != 11)
				{
					n2PTimeCount = 11;
				}
			}
			else
			{
				SetTexture(7, 18);
				SetTexture(8, 8);
				if(n2PBoyomi != 7)
				{
					n2PBoyomi = 7;
				}
				SetTexture(9, 12);
				if(n2PTimeCount != 11)
				{
					n2PTimeCount = 11;
				}
			}

		}
		//超强读秒、加秒读秒
		else if(((n2PHaveTime == 1) || (n2PHaveTime == 16)) && state7)
		{
			// Reached when stepping from 0 or 17 onto 1 or 16.
			state7 = false;
			Active89(true);
			SetTexture(7, n2PHaveTime);
			SetTexture(8, tmpParam8);
			n2PBoyomi = tmpParam8;
			SetTexture(9, tmpParam9);
			n2PTimeCount = tmpParam9;

		}
		else
		{
			state7 = false;
			Active89(true);
			SetTexture(7, n2PHaveTime);
			SetTexture(8, n2PBoyomi);
			SetTexture(9, n2PTimeCount);
		}

	}
	//读秒次数
	public void OnChange8(int direction)
	{
		// 2P boyomi wraps within 1 to 6.
		if(direction == 0)
		{
			n2PBoyomi--;
			if(n2PBoyomi < 1)
			{
				n2PBoyomi = 6;
			}

		}
		else if(direction == 1)
		{
			n2PBoyomi++;
			if(n2PBoyomi > 6)
			{
				n2PBoyomi = 1;
			}

		}

		tmpParam8 = n2PBoyomi;

		SetParamTex8();
	}

	private void SetParamTex8()
	{
		SetTexture(8, n2PBoyomi);
	}

	//读秒时间
	public void OnChange9(int direction)
	{
		// 2P time count wraps within 0 to 10.
		if(direction == 0)
		{
			n2PTimeCount--;
			if(n2PTimeCount < 0)
			{
				n2PTimeCount = 10;
			}

		}
		else if(direction == 1)
		{
			n2PTimeCount++;
			if(n2PTimeCount > 10)
			{
				n2PTimeCount = 0;
			}

		}

        tmpParam9 = n2PTimeCount;

		SetParamTex9();
	}

	private void SetParamTex9()
	{
		SetTexture(9, n2PTimeCount);
	}

	/// <summary>
	/// Loads a texture from UI/D1/ plus a RuleConfig name and puts it on the SetParamParam_1 child
	/// of item parentIdx, counted from 1. Items 7 to 9 reuse tables 4 to 6 and switch to
	/// ruleSetContent_7 above 16, 6 and 10, so SetTexture(9, 12) loads ruleSetContent_7[1] and
	/// SetTexture(9, 5) loads ruleSetContent_6[5]. An unmatched parentIdx reuses the texture left
	/// in tex.
	/// </summary>
	public void SetTexture(int parentIdx, int childIdx)
	{
		switch(parentIdx)
		{
			case 1:
			{
				tex = Resources.Load("UI/D1/" + RuleConfig.ruleSetContent_1[childIdx]) as Texture;
				break;
			}
			case 2:
			{
				tex = Resources.Load("UI/D1/" + RuleConfig.ruleSetContent_2[childIdx]) as Texture;
				break;
			}
			case 3:
			{
				tex = Resources.Load("UI/D1/" + RuleConfig.ruleSetContent_3[childIdx]) as Texture;
				break;
			}
			case 4:
			{
				tex = Resources.Load("UI/D1/" + RuleConfig.ruleSetContent_4[childIdx]) as Texture;
				break;
			}
			case 5:
			{
				tex = Resources.Load("UI/D1/" + RuleConfig.ruleSetContent_5[childIdx]) as Texture;
				break;
			}
			case 6:
			{
				tex = Resources.Load("UI/D1/" + RuleConfig.ruleSetContent_6[childIdx]) as Texture;
				break;
			}
			case 7:
			{
				if(childIdx > 16)
				{
					tex = Resources.Load("UI/D1/" + RuleConfig.ruleSetContent_7[childIdx - 17]) as Texture;
				}
				else
				{
					tex = Resources.Load("UI/D1/" + RuleConfig.ruleSetContent_4[childIdx]) as Texture;
				}
				break;
			}
			case 8:
			{
				if(childIdx > 6)
				{
					tex = Resources.Load("UI/D1/" + RuleConfig.ruleSetContent_7[childIdx - 7]) as Texture;
				}
				else
				{
					tex = Resources.Load("UI/D1/" + RuleConfig.ruleSetContent_5[childIdx]) as Texture;
				}
				break;
			}
			case 9:
			{
				if(childIdx > 10)
				{
					tex = Resources.Load("UI/D1/" + RuleConfig.ruleSetContent_7[childIdx - 11]) as Texture;
				}
				else
				{
					tex = Resources.Load("UI/D1/" + RuleConfig.ruleSetContent_6[childIdx]) as Texture;
				}
				break;
			}
			default:
			break;

		}

		itemObj[parentIdx - 1].transform.Find("SetParamParam_1").GetComponent<UITexture>().mainTexture = tex;
	}

	//大箭头
	public void OnClickedBigArrow(int direction)
	{
		// Direction 0 goes back and any other value goes forward, wrapping over the three pages.
		if(direction == 0)
		{
			curActivePageNum--;
			if(curActivePageNum < 0)
			{
				curActivePageNum = 2;
			}
		}
		else
		{
			curActivePageNum++;
			if(curActivePageNum > 2)
			{
				curActivePageNum = 0;
			}
		}

		ChangePageIndexAnimation();
		ChangePage();
	}

	public void OnClickPageIndex(int idx)
	{
		curActivePageNum = idx;
		ChangePageIndexAnimation();
		ChangePage();

	}

	/// <summary>
	/// Selects the indicator of the active page and deselects the other two.
	/// </summary>
	private void ChangePageIndexAnimation()
	{
		for(int i = 0; i < 3; i++)
		{
			if(i == curActivePageNum)
			{
				pageIndexerObj[i].GetComponent<PageIndexerController>().Selected();
			}
			else
			{
				pageIndexerObj[i].GetComponent<PageIndexerController>().Deselected();
			}
		}
	}


	/// <summary>
	/// Activates the active page's root and deactivates the others, moves the selection to that
	/// page's first item (page 2 gives item 7), and reapplies the time-17 display of items 7 to 9.
	/// </summary>
	void ChangePage()
	{
		for(int i = 0; i < 3; i++)
		{
			if(i == curActivePageNum)
			{
				pageRootObj[i].GetComponent<SetParamRootAction>().ActiveRoot(1);

                curSelectedItemIdx = curActivePageNum * 3 + 1;


				if(nTeaihatsu == 0 && n2PHaveTime == 17)
				{
					SetTexture(7, 17);
					SetTexture(8, 7);
					n2PBoyomi = 7;
					SetTexture(9, 11);
					n2PTimeCount = 11;
				}
				else if(n2PHaveTime == 17)
				{
					SetTexture(7, 18);
					SetTexture(8, 8);
					n2PBoyomi = 7;
					SetTexture(9, 12);
					n2PTimeCount = 11;
				}
			}
			else
			{
				pageRootObj[i].GetComponent<SetParamRootAction>().ActiveRoot(0);
			}
    }
		}



	/// <summary>
	/// focusIndex indexes a ten-entry array, so it must be 0 to 9.
	/// </summary>
	public void ChangeFoucsTexture(int focusIndex)
	{
		if(nTeaihatsu == 0)
		{
			transform.parent.GetComponent<GameSettingWnd>().SetFocusTexture(focusText1[focusIndex]);
		}
		else
		{
			transform.parent.GetComponent<GameSettingWnd>().SetFocusTexture(focusText2[focusIndex]);
		}
	}

	public void SetCurrentSelectedItemIdx(int idx)
	{
		curSelectedItemIdx = idx;
	}

	public void OnInitWindow() //用于在游戏设定窗口显示之前的初始化操作
	{
		// Takes the rule data from the system data before Init draws; unlike Initialize, it does
		// not reload the fields.
		Global.g_ruleSetInfo = (Game.GameEngine.m_sysData.m_InfoRule);
		Init();
	}

	/// <summary>
	/// ChangeFoucsTexture runs first, using the item number and nTeaihatsu left from before; the
	/// fields are then loaded and Init redraws.
	/// </summary>
	public void Initialize()
	{
		ChangeFoucsTexture(curSelectedItemIdx - 1);
		GetparamsFromRuleSetInfo();
		Init();
	}

	public void OnShowWindow()
	{
		FadeInAnim();
		StartCoroutine(ChangeLockState());
	}

	/// <summary>
	/// Holds back key input for one second after the panel is shown.
	/// </summary>
	IEnumerator ChangeLockState()
	{
		yield return new WaitForSeconds(1);
		isEnableKey = true;
	}

	public void EnableKey(bool enable)
	{
		isEnableKey = enable;
	}

	void FadeInAnim()
	{
		transform.GetComponent<AnimationSolver>().FadeIn(0.3f, 0.5f, 0, 1, Vector3.one * 0.875f, Vector3.one);
	}

	void FadeOutAnim()
	{
		if(!gameObject.activeSelf)
		return;
		transform.GetComponent<AnimationSolver>().FadeIn(0.0f, 0.3f, 1, 0, Vector3.one, Vector3.one * 0.9f);
	}

	/// <summary>
	/// Keys stop at once; after 0.33 seconds the panel and its first child are made fully
	/// transparent.
	/// </summary>
	public void MyDestroy()
	{
		isEnableKey = false;
		FadeOutAnim();
		StartCoroutine(HidePanel(0.33f - 0));
	}

	IEnumerator HidePanel(float delay)
	{
yield return new WaitForSeconds(delay);
transform.GetComponent<UIWidget>().alpha = 0;
transform.GetChild(0).GetComponent<UIWidget>().alpha = 0;
	}

    void Update()
    {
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
                SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_CURSOR);
                PressedLRButton(true);
                break;
            case KEYS.RIGHT:
            case KEYS.ALT_RIGHT:
                SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_CURSOR);
                PressedLRButton(false);
                break;
            case KEYS.UP:
            case KEYS.ALT_UP:
                SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_CURSOR);
                curSelectedItemIdx--;
                // Wraps within the page: on page 1 (items 4 to 6), up from 4 gives 3, which is not
                // above 3, so the selection becomes 6.
                if (curSelectedItemIdx <= curActivePageNum * 3)
                {
                    curSelectedItemIdx += 3;
                }
                // The selectable object is found by the path Root<page>/SetParam_<item>.
                var targetObj = transform.Find("Root" + curActivePageNum + "/SetParam_" + curSelectedItemIdx).gameObject;
                transform.Find("Root" + curActivePageNum).GetComponent<SetParamRootAction>().SelectSetParm(targetObj);
                break;
            case KEYS.DOWN:
            case KEYS.ALT_DOWN:
                SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_CURSOR);
                curSelectedItemIdx++;
                // On page 1, down from 6 gives 7, which is above 6, so the selection becomes 4.
                if (curSelectedItemIdx > (curActivePageNum + 1) * 3)
                {
                    curSelectedItemIdx -= 3;
                }
                targetObj = transform.Find("Root" + curActivePageNum + "/SetParam_" + curSelectedItemIdx).gameObject;
                transform.Find("Root" + curActivePageNum).GetComponent<SetParamRootAction>().SelectSetParm(targetObj);
                break;
            // R and L press the page arrow buttons found under PageArrowR and PageArrowL.
            case KEYS.R:
                transform.Find("PageArrowR").GetComponent<BigArrowButton>().PressedArrowRight();
                break;
            case KEYS.L:
                transform.Find("PageArrowL").GetComponent<BigArrowButton>().PressedArrowLeft();
                break;
            // A plays the start button's click animation and then sends btnStart to
            // GameSettingWnd.
            case KEYS.A:
            case KEYS.ALT_A:
                GameSettingWnd.Instance.m_btnStart.GetComponent<AnimationSolver>().ClickCmdButton();
                GameSettingWnd.Instance.OnCommand("btnStart");
                break;
            default:
                break;
        }
    }

    private void PressedLRButton(bool isLeft)
    {
        // Left maps to direction 0 and right to 1, the values the OnChange methods expect.
        int isLeftInt = isLeft ? 0 : 1;
        bool isHighLight = itemObj[curSelectedItemIdx - 1].transform.GetComponent<IndivSetItemAction>().ishighLight;
        // Items whose highlight is off, such as item 3 after Active3(false), ignore left and
        // right.
        if (!isHighLight) return;

        switch (curSelectedItemIdx)
        {
            case 1: OnChange1(isLeftInt); break;
            case 2: OnChange2(isLeftInt); break;
            case 3: OnChange3(isLeftInt); break;
            case 4: OnChange4(isLeftInt); break;
            case 5: OnChange5(isLeftInt); break;
            case 6: OnChange6(isLeftInt); break;
            case 7: OnChange7(isLeftInt); break;
            case 8: OnChange8(isLeftInt); break;
            case 9: OnChange9(isLeftInt); break;
        }
    }
}
