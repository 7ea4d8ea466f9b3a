/*
 * Lets the player edit nine dojo rule values laid out on three pages of three items, loading them
 * from Global.g_ruleSetInfo.ruleset_dojo and writing them back into it. Each OnChangeN steps its
 * value with wraparound and calls SetParamTexN, which shows the value through SetTexture and may
 * dim dependent items through Active3, Active56 or Active89. Keys are read in Update only after
 * isEnableKey turns on, a second after OnShowWindow. Up and down move curSelectedItemIdx within
 * the current page, and left and right go to the selected item's OnChange. The tmpParam fields
 * keep the last byoyomi and time count so they can be restored when a time value leaves its
 * unlimited setting.
 */
using UnityEngine;
using System.Collections;

public class DojoRuleTab : KeyEventHandler
{
	public static DojoRuleTab Instance;
	/// <summary>
	/// Gates Update: set true by ChangeLockState a second after OnShowWindow, false again in
	/// MyDestroy.
	/// </summary>
	public bool isEnableKey = false;
	public GameObject[] pageRootObj;
	/// <summary>
	/// Item N of the nine settings lives at itemObj[N - 1]; pageRootObj and pageIndexerObj are
	/// indexed by page 0..2.
	/// </summary>
	public GameObject[] itemObj;
	public GameObject[] pageIndexerObj;
	public GameObject leftArrow;
	public GameObject rightArrow;

	#region 각 종 파라메터들

	[HideInInspector]
	public int nCpuLevel = 0;
	/// <summary>
	/// Ten focus texts chosen by item index; this set is used when nTeaihatsu is 0, focusText2
	/// otherwise.
	/// </summary>
	private string[] focusText1 = new string[]
	    {
	        "D4_FocusElementText_01_01",
	        "D4_FocusElementText_02_01",
	        "D4_FocusElementText_03_01",
	        "D4_FocusElementText_04_01",
	        "D4_FocusElementText_05_01",
	        "D4_FocusElementText_06_01",
	        "D4_FocusElementText_07_01",
	        "D4_FocusElementText_08_01",
	        "D4_FocusElementText_09_01",
	        "D4_FocusElementText_10_01"
	    };
	private string[] focusText2 = new string[]
	    {
	        "D4_FocusElementText_01_01",
	        "D4_FocusElementText_02_02",
	        "D4_FocusElementText_03_01",
	        "D4_FocusElementText_04_02",
	        "D4_FocusElementText_05_02",
	        "D4_FocusElementText_06_02",
	        "D4_FocusElementText_07_02",
	        "D4_FocusElementText_08_02",
	        "D4_FocusElementText_09_02",
	        "D4_FocusElementText_10_01"
	    };

	/// <summary>
	/// Cycles 0..2; value 2 dims item 3, and 2 is skipped while nTeaihatsu is nonzero.
	/// </summary>
	[HideInInspector]
	public int nFirstPlayer = 2;        // default 2인.
	/// <summary>
	/// Cycles 0..7; 0 picks title set 1 and focusText1, any other value picks set 2 and focusText2.
	/// </summary>
	[HideInInspector]
	public int nTeaihatsu = 0;
	/// <summary>
	/// Cycles 0..16; 0 is the unlimited setting that dims items 5 and 6 and forces their values to
	/// 0.
	/// </summary>
	[HideInInspector]
	public int n1PHaveTime = 0;
	/// <summary>
	/// Cycles 1..6 through OnChange5, but is 0 while n1PHaveTime is 0.
	/// </summary>
	[HideInInspector]
	public int n1PBoyomi = 0;
	[HideInInspector]
	public int n1PTimeCount = 0;

	/// <summary>
	/// Cycles 0..17; both 0 and 17 dim items 8 and 9.
	/// </summary>
	[HideInInspector]
	public int n2PHaveTime = 17;        // default 17, 무제한
	/// <summary>
	/// Cycles 1..6 through OnChange8; held at 0 when n2PHaveTime is 0 and at 7 when it is 17.
	/// </summary>
	[HideInInspector]
	public int n2PBoyomi = 7;           // default 7, 3
	/// <summary>
	/// Cycles 0..10 through OnChange9; held at 0 when n2PHaveTime is 0 and at 11 when it is 17.
	/// </summary>
	[HideInInspector]
	public int n2PTimeCount = 11;        // default 11, 10

	////////////////////////////////////////////////////////
	// Temp Values

	private int tmpParam1 = 0;
	private int tmpParam2 = 2;

	private int tmpParam3 = 0;
	private int tmpParam4 = 0;
	/// <summary>
	/// tmpParam5 and tmpParam6 keep the first player's last byoyomi and time count, restored when
	/// n1PHaveTime leaves 0.
	/// </summary>
	private int tmpParam5 = 3;
	private int tmpParam6 = 10;

	private int tmpParam7 = 0;
	/// <summary>
	/// tmpParam8 and tmpParam9 do the same for the second player when n2PHaveTime leaves 0 or 17.
	/// </summary>
	private int tmpParam8 = 3;
	private int tmpParam9 = 10;

	#endregion 각 종 파라메터들


	//////////////////////////////////////////////////////////////////////////
	public int curActivePageNum = 0;
	/// <summary>
	/// One-based item number 1..9; page p holds items 3p+1 to 3p+3, but key navigation on page 0
	/// only reaches items 2 and 3.
	/// </summary>
	private int curSelectedItemIdx = 2;
	private bool state2 = true;
	/// <summary>
	/// state4 and state7 are true while their time value sits in an unlimited setting, so the first
	/// step out restores the saved values.
	/// </summary>
	private bool state4 = true;
	private bool state7 = true;




	#region Init And Etc
	public static Global.StRuleSetInfo rule_dojo;

	/// <summary>
	/// Sets Instance and makes sure an AnimationSolver exists, because FadeInAnim and FadeOutAnim
	/// call it.
	/// </summary>
	private void Awake()
	{
		Instance = this;

		// animation solver 붙이기.
		if (transform.GetComponent<AnimationSolver>() == null)
		{
			this.gameObject.AddComponent<AnimationSolver>();
		}

	}


	void Start()
	{
		if (transform.GetComponent<AnimationSolver>() == null)
		{
			this.gameObject.AddComponent<AnimationSolver>();
		}
	}


	//그냥 강제로 초기화 시키기 위한 함수
	private void Init()
	{
		// 초기 공개룰 setting들 fr 텍스쳐 및 버튼 달기
		curActivePageNum = 0;	//첫 페이지 규칙


		// ChangePage below resets this to 2 for page 0, so the focus text at the end uses index 1.
		curSelectedItemIdx = 1;
		/////////////////////////////// 텍스쳐 로드 및 조작하기.
		SetParamTex1();
		SetParamTex2();
		SetParamTex3();
		// Clearing state4 first makes a loaded n1PHaveTime of 1 or 16 keep its loaded byoyomi and
		// time count instead of the tmpParam values; state7 below does the same for player two.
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

		// 스케일을 작게 만들어 놓는다.(FadeOutAnim)
		this.transform.localScale = Vector3.one * 0.875f;
		((UIWidget)transform.GetComponent(typeof(UIWidget))).alpha = 0.0f;


		ChangeFoucsTexture(curSelectedItemIdx - 1);
	}

	/// <summary>
	/// Reads the dojo ruleset, including nCpuLevel, from Global.g_ruleSetInfo into the editable
	/// fields.
	/// </summary>
	public void GetparamsFromRuleSetInfo()
	{
		rule_dojo = Global.g_ruleSetInfo.ruleset_dojo;

		nCpuLevel = rule_dojo.nCpuLevel; ;
		nFirstPlayer = rule_dojo.nFirstPlayer;
		nTeaihatsu = rule_dojo.nTeaihatsu;
		n1PHaveTime = rule_dojo.n1PHaveTime;
		n1PBoyomi = rule_dojo.n1PBoyomi;
		n1PTimeCount = rule_dojo.n1PTimeCount;
		n2PHaveTime = rule_dojo.n2PHaveTime;
		n2PBoyomi = rule_dojo.n2PBoyomi;
		n2PTimeCount = rule_dojo.n2PTimeCount;
	}

	public void SetparamsToRuleSetInfo()
	{
		// Writes every edited field except nCpuLevel back to rule_dojo.
		rule_dojo = Global.g_ruleSetInfo.ruleset_dojo;

		rule_dojo.nFirstPlayer = nFirstPlayer;
		rule_dojo.nTeaihatsu = nTeaihatsu;
		rule_dojo.n1PHaveTime = n1PHaveTime;
		rule_dojo.n1PBoyomi = n1PBoyomi;
		rule_dojo.n1PTimeCount = n1PTimeCount;
		rule_dojo.n2PHaveTime = n2PHaveTime;
		rule_dojo.n2PBoyomi = n2PBoyomi;
		rule_dojo.n2PTimeCount = n2PTimeCount;
	}

	/// <summary>
	/// SetParamTitle의 Param.
	/// </summary>
	/// <param name="kind">타이틀 종류</param>
	public void SetParamTitle(int kind)
	{
		// kind 1 takes titles from ruleSetTitle_1 and kind 2 from ruleSetTitle_2, on the
		// "SetParamSet_1" child of all nine items; any other kind changes nothing.
		var iter = 0;
		if (kind == 1)
		{
			for (iter = 0; iter < 9; iter++)
			{
				itemObj[iter].transform.Find("SetParamSet_1").GetComponent<UITexture>().mainTexture = Resources.Load("UI/D1/" + RuleConfig.ruleSetTitle_1[iter]) as Texture;
			}
		}
		else if (kind == 2)
		{
			for (iter = 0; iter < 9; iter++)
			{
				itemObj[iter].transform.Find("SetParamSet_1").GetComponent<UITexture>().mainTexture = Resources.Load("UI/D1/" + RuleConfig.ruleSetTitle_2[iter]) as Texture;
			}
		}
	}

	public void Active3(bool active)
	{
		// Dimming an item also locks it, because PressedLRButton ignores items that are not
		// highlighted.
		itemObj[2].GetComponent<IndivSetItemAction>().HighLight(active);
	}

	public void Active56(bool active)
	{
		itemObj[4].GetComponent<IndivSetItemAction>().HighLight(active);
		itemObj[5].GetComponent<IndivSetItemAction>().HighLight(active);
	}

	public void Active89(bool active)
	{
		itemObj[7].GetComponent<IndivSetItemAction>().HighLight(active);
		itemObj[8].GetComponent<IndivSetItemAction>().HighLight(active);
	}
	#endregion

	#region ParamSetItem에 연결되어 각 아이템에서 버튼클릭시 호출 되는 함수.
	// UP & DOWN  시 0이 UP, 1이 DOWN 임.
	public void OnChange1(int direction)
	{
		// Direction 0 decrements and 1 increments, wrapping over 0..17; for example, 0 down
		// becomes 17.
		if (direction == 0)
		{
			nCpuLevel--;
			if (nCpuLevel < 0)
			{
				nCpuLevel = 17;
			}
		}
		else if (direction == 1)
		{
			nCpuLevel++;
			if (nCpuLevel > 17)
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


	public void OnChange2(int direction)
	{
		// Wraps over 0..2, but while nTeaihatsu is nonzero the value 2 is skipped in the step's
		// direction: 0 down gives 2, then 1; 1 up gives 2, then 0.
		if (direction == 0)
		{
			nFirstPlayer--;
			if (nFirstPlayer < 0)
			{
				nFirstPlayer = 2;
			}

			if (nTeaihatsu != 0)
			{
				//무대인 혹은 지도가 아닐 때.
				if (nFirstPlayer == 2)
				{	//입회의견을 2로 했을 때		=> 이하 음영이 되면서 turn on, off 
					nFirstPlayer = 1;
				}
			}

		}
		else if (direction == 1)
		{
			nFirstPlayer++;
			if (nFirstPlayer > 2)
			{
				nFirstPlayer = 0;
			}

			if (nTeaihatsu != 0)
			{
				if (nFirstPlayer == 2)
				{	//입회의견을 2로 했을 때		=> 이하 음영이 되면서 turn on, off 
					nFirstPlayer = 0;
				}
			}
		}
		tmpParam2 = nFirstPlayer;
		SetParamTex2();
	}

	private void SetParamTex2()
	{
		// First player 2 dims item 3, the handicap setting.
		if (nFirstPlayer == 2)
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
		// Wraps over 0..7; the change also swaps all titles and the player-two time textures in
		// SetParamTex3.
		if (direction == 0)
		{
			nTeaihatsu--;
			if (nTeaihatsu < 0)
			{
				nTeaihatsu = 7;
			}

		}
		else if (direction == 1)
		{
			nTeaihatsu++;
			if (nTeaihatsu > 7)
			{
				nTeaihatsu = 0;
			}
		}
		tmpParam3 = nTeaihatsu;
		SetParamTex3();
	}

	private void SetParamTex3()
	{
		//새로 바뀌어야 하는 거.
		if (nTeaihatsu == 0)
		{
			// When player two's time is 17, items 7 to 9 are redrawn with index 17, 7, 11 for no
			// handicap or 18, 8, 12 otherwise, while the stored values stay 7 and 11. SetTexture
			// maps these to the first or second entry of ruleSetContent_7.
			SetParamTitle(1);
			if (n2PHaveTime == 17)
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

			if (n2PHaveTime == 17)
			{
				SetTexture(7, 18);
				SetTexture(8, 8);
				n2PBoyomi = 7;
				SetTexture(9, 12);
				n2PTimeCount = 11;
			}
		}

		if (nFirstPlayer == 2)
		{
			Active3(false);
		}
		else
		{
			Active3(true);
		}
		SetTexture(3, nTeaihatsu);
	}

	public void OnChange4(int direction)
	{
		// Wraps over 0..16; does not touch tmpParam, since leaving or entering 0 is handled in
		// SetParamTex4.
		if (direction == 0)
		{
			n1PHaveTime--;
			if (n1PHaveTime < 0)
			{
				n1PHaveTime = 16;
			}

		}
		else if (direction == 1)
		{
			n1PHaveTime++;
			if (n1PHaveTime > 16)
			{
				n1PHaveTime = 0;
			}
		}

		SetParamTex4();
	}

	private void SetParamTex4()
	{
		// At 0, a nonzero byoyomi or time count is saved to tmpParam5 or tmpParam6 before being
		// zeroed. Stepping to 1 or 16 while state4 is true means the value just left 0 by either
		// direction, so the saved values return: byoyomi 4, then 0, then 1 brings back 4.
		if (n1PHaveTime == 0)
		{	//무한인 경우.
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
		else
		{	//무한이 아닌 다른 값들
			if ((n1PHaveTime == 1 || n1PHaveTime == 16) && state4)
			{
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
				state4 = false;
				Active56(true);
				SetTexture(4, n1PHaveTime);
				SetTexture(5, n1PBoyomi);
				SetTexture(6, n1PTimeCount);
			}
		}
	}

	public void OnChange5(int direction)
	{
		//보이옴 여기 변경되는 곳. 3,4,5
		if (direction == 0)
		{	// up
			n1PBoyomi--;
			// Byoyomi wraps over 1..6, so it never reaches 0 here; the latest value is kept in
			// tmpParam5 for later restoring.
			if (n1PBoyomi < 1)
			{
				n1PBoyomi = 6;
			}
		}
		else if (direction == 1)
		{	// dw
			n1PBoyomi++;
			if (n1PBoyomi > 6)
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

	public void OnChange6(int direction)
	{
		//차시간 여기 변경되는 곳.
		if (direction == 0)
		{	// up
			// Wraps over 0..10 and records the value in tmpParam6.
			n1PTimeCount--;
			if (n1PTimeCount < 0)
			{
				n1PTimeCount = 10;
			}
		}
		else if (direction == 1)
		{	// dw
			n1PTimeCount++;
			if (n1PTimeCount > 10)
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

	public void OnChange7(int direction)
	{
		if (direction == 0)
		{	// up
			// Wraps over 0..17; SetParamTex7 handles the special values 0 and 17.
			n2PHaveTime--;
			if (n2PHaveTime < 0)
			{
				n2PHaveTime = 17;
			}
		}
		else if (direction == 1)
		{	// dw
			n2PHaveTime++;
			if (n2PHaveTime > 17)
			{
				n2PHaveTime = 0;
			}
		}
		SetParamTex7();
	}

	private void SetParamTex7()
	{
		// At 0 the byoyomi and time count are saved and zeroed, except that the 7 and 11 used at
		// 17 are not saved, and a 0 is saved as the defaults 3 and 10. At 17 they are forced to 7
		// and 11, with textures chosen by nTeaihatsu. Stepping to 1 or 16 while state7 is true
		// restores tmpParam8 and tmpParam9.
		if (n2PHaveTime == 0 || n2PHaveTime == 17)
		{	// 무한인 경우.
			state7 = true;
			Active89(false);
			if (n2PHaveTime == 0)
			{
				SetTexture(7, 0);
				SetTexture(8, 0);
				//for Tmp Values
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
			else
			{
				if (nTeaihatsu == 0)
				{	// n = 7;
					SetTexture(7, 17);
					SetTexture(8, 7);
					if (n2PBoyomi != 7)
					{
						n2PBoyomi = 7;
					}
					SetTexture(9, 11);
					if (n2PTimeCount != 11)
					{
						n2PTimeCount = 11;
					}
				}
				else
				{	// n = 8;
					SetTexture(7, 18);
					SetTexture(8, 8);
					if (n2PBoyomi != 7)
					{
						n2PBoyomi = 7;
					}
					SetTexture(9, 12);
					if (n2PTimeCount != 11)
					{
						n2PTimeCount = 11;
					}
				}
			}
		}
		else
		{	// [1] or [2~16]
			if ((n2PHaveTime == 1 || n2PHaveTime == 16) && state7)
			{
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
	}

	public void OnChange8(int direction)
	{
		//보이옴 여기 변경되는 곳. 7, 8, 9
		if (direction == 0)
		{	// up
			// Wraps over 1..6, so the 0 and 7 used by the unlimited settings are never reached by
			// stepping.
			n2PBoyomi--;
			if (n2PBoyomi < 1)
			{
				n2PBoyomi = 6;
			}
		}
		else if (direction == 1)
		{	// dw
			n2PBoyomi++;
			if (n2PBoyomi > 6)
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

	public void OnChange9(int direction)
	{
		//차시간 여기 변경되는 곳.
		if (direction == 0)
		{	// up
			// Wraps over 0..10, so 11 only appears while n2PHaveTime is 17.
			n2PTimeCount--;
			if (n2PTimeCount < 0)
			{
				n2PTimeCount = 10;
			}
		}
		else if (direction == 1)
		{	// dw
			n2PTimeCount++;
			if (n2PTimeCount > 10)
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
	/// Scratch texture shared by every SetTexture call; an unmatched parentIdx leaves the previous
	/// texture in place.
	/// </summary>
	Texture tex;

	/// <summary>
	/// Sets the texture.
	/// </summary>
	/// <param name="parentIdx">아이템 카테고리</param>
	/// <param name="childIdx">아이템 서브</param>
	public void SetTexture(int parentIdx, int childIdx)
	{
		// Items 1 to 6 index their own RuleConfig content list. Items 7 to 9 reuse lists 4 to 6
		// for ordinary values and switch to ruleSetContent_7 beyond those ranges, subtracting 17,
		// 7 or 11, so 17, 7 and 11 map to entry 0 and 18, 8 and 12 to entry 1.
		switch (parentIdx)
		{
			case 1:
				tex = Resources.Load("UI/D1/" + RuleConfig.ruleSetContent_1[childIdx]) as Texture;
				break;
			case 2:
				tex = Resources.Load("UI/D1/" + RuleConfig.ruleSetContent_2[childIdx]) as Texture;
				break;
			case 3:
				tex = Resources.Load("UI/D1/" + RuleConfig.ruleSetContent_3[childIdx]) as Texture;
				break;
			case 4:
				tex = Resources.Load("UI/D1/" + RuleConfig.ruleSetContent_4[childIdx]) as Texture;
				break;
			case 5:
				tex = Resources.Load("UI/D1/" + RuleConfig.ruleSetContent_5[childIdx]) as Texture;
				break;
			case 6:
				tex = Resources.Load("UI/D1/" + RuleConfig.ruleSetContent_6[childIdx]) as Texture;
				break;
			case 7:
				if (childIdx > 16)
				{
					tex = Resources.Load("UI/D1/" + RuleConfig.ruleSetContent_7[childIdx - 17]) as Texture;
				}
				else
				{
					tex = Resources.Load("UI/D1/" + RuleConfig.ruleSetContent_4[childIdx]) as Texture;
				}
				break;
			case 8:
				if (childIdx > 6)
				{
					tex = Resources.Load("UI/D1/" + RuleConfig.ruleSetContent_7[childIdx - 7]) as Texture;
				}
				else
				{
					tex = Resources.Load("UI/D1/" + RuleConfig.ruleSetContent_5[childIdx]) as Texture;
				}
				break;
			case 9:
				if (childIdx > 10)
				{
					tex = Resources.Load("UI/D1/" + RuleConfig.ruleSetContent_7[childIdx - 11]) as Texture;
				}
				else
				{
					tex = Resources.Load("UI/D1/" + RuleConfig.ruleSetContent_6[childIdx]) as Texture;
				}
				break;
		}
		itemObj[parentIdx - 1].transform.Find("SetParamParam_1").GetComponent<UITexture>().mainTexture = tex;
	}

	public void OnClickedBigArrow(int direction)
	{
		// Direction 0 moves left and any other value moves right, wrapping over pages 0..2.
		if (direction == 0)
		{	//left
			curActivePageNum--;
			if (curActivePageNum < 0)
			{
				curActivePageNum = 2;
			}
		}
		else
		{	//right
			curActivePageNum++;
			if (curActivePageNum > 2)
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


	private void ChangePageIndexAnimation()
	{
		// Marks the indexer of the current page as selected and the other two as deselected.
		for (int i = 0; i < 3; i++)
		{
			if (i == curActivePageNum)
			{
				pageIndexerObj[i].GetComponent<PageIndexerController>().Selected();
			}
			else
			{
				pageIndexerObj[i].GetComponent<PageIndexerController>().Deselected();
			}
		}
	}

	private void ChangePage()
	{
		// Activates only the current page root and moves the selection to its first usable item: 2
		// on page 0, where item 1 is skipped, 4 on page 1 and 7 on page 2. It also reapplies the
		// time-17 textures for player two.
		for (int i = 0; i < 3; i++)
		{
			if (i == curActivePageNum)
			{
				pageRootObj[i].GetComponent<SetParamRootAction>().ActiveRoot(1);
				if (curActivePageNum == 0)
				{
					curSelectedItemIdx = curActivePageNum * 3 + 2;

				}
				else
				{
					curSelectedItemIdx = curActivePageNum * 3 + 1;
				}

				if (nTeaihatsu == 0)
				{
					if (n2PHaveTime == 17)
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
					if (n2PHaveTime == 17)
					{
						SetTexture(7, 18);
						SetTexture(8, 8);
						n2PBoyomi = 7;
						SetTexture(9, 12);
						n2PTimeCount = 11;
					}
				}
			}
			else
			{
				pageRootObj[i].GetComponent<SetParamRootAction>().ActiveRoot(0);
			}
		}
	}

	public void ChangeFoucsTexture(int focusIndex)
	{
		// Picks the text set by handicap; focusIndex is the zero-based item index 0..9.
		if (nTeaihatsu == 0)
		{
			transform.parent.GetComponent<DojoSettingWnd>().SetFocusTexture_Rule(focusText1[focusIndex]);
		}
		else
		{
			transform.parent.GetComponent<DojoSettingWnd>().SetFocusTexture_Rule(focusText2[focusIndex]);
		}
	}
	#endregion




	#region Function for MessageBox
	// 현재 선택되고 있는 아이템이 무엇인지 넘겨주는 함수.
	public void SetCurrentSelectedItemIdx(int idx)
	{
		curSelectedItemIdx = idx;
	}

	public void OnInitWindow()
	{
		GetparamsFromRuleSetInfo();
		Init();
	}


	public void Initialize1()
	{

	}

	public void Initialize2()
	{

	}

	/// <summary>
	/// Resets Global.g_ruleSetInfo from the system data before reading it, then Init redraws every
	/// item; keys stay locked for a second through ChangeLockState.
	/// </summary>
	public void OnShowWindow()
	{
		FadeInAnim();
		Initialize2();
		StartCoroutine(ChangeLockState());

		Global.g_ruleSetInfo = Game.GameEngine.m_sysData.m_InfoRule;

		GetparamsFromRuleSetInfo();
		Init();
	}

	IEnumerator ChangeLockState()
	{
		yield return new WaitForSeconds(1f);
		isEnableKey = true;
	}

	private void FadeInAnim()
	{
		transform.GetComponent<AnimationSolver>().FadeIn(0.5f, 0.5f, 0.0f, 1.0f, Vector3.one * 0.875f, Vector3.one);
	}

	private void FadeOutAnim()
	{
		// Reverses the fade: alpha from 1 to 0 and scale from 1 to 0.9 over 0.33 seconds, skipped
		// if the object is inactive.
		if (!this.gameObject.activeSelf)
			return;
		transform.GetComponent<AnimationSolver>().FadeIn(0.0f, 0.33f, 1.0f, 0.0f, Vector3.one, Vector3.one * 0.9f);
	}

	public void MyDestroy()
	{
		isEnableKey = false;
		FadeOutAnim();
		// The 0.33-second delay matches the fade-out time, so the panel alpha is zeroed once the
		// animation ends.
		StartCoroutine(HidePanel(0.33f));

	}

	IEnumerator HidePanel(float delay)
	{
		yield return new WaitForSeconds(delay);
		transform.GetComponent<UIWidget>().alpha = 0;
		// Also hides the first child, since its widget has its own alpha.
		transform.GetChild(0).GetComponent<UIWidget>().alpha = 0;
	}

	private void OnCommand(int nCommand)
	{
	}

	#endregion

	#region InputKey Listener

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
				// On page 0 the selection cycles between 2 and 3; on page p it wraps within
				// 3p+1..3p+3, so on page 1, up from 4 gives 3, which becomes 6.
				curSelectedItemIdx--;
				if (curActivePageNum == 0)
				{
					if (curSelectedItemIdx <= 1)
					{
						curSelectedItemIdx = 3;
					}
				}
				else
				{
					if (curSelectedItemIdx <= curActivePageNum * 3)
					{
						curSelectedItemIdx += 3;
					}
				}
				// Looks up the item by the path "Root{page}/SetParam_{item}", which must exist for
				// every reachable index.
				GameObject prevItemObj = transform.Find("Root" + curActivePageNum.ToString() + "/SetParam_" + (curSelectedItemIdx).ToString()).gameObject;
				transform.Find("Root" + curActivePageNum.ToString()).GetComponent<SetParamRootAction>().SelectSetParm(prevItemObj);
				break;
			case KEYS.DOWN:
			case KEYS.ALT_DOWN:
				SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_CURSOR);
				// Down on page 0 wraps from 3 to 2; on page p it wraps from 3p+4 back to 3p+1.
				curSelectedItemIdx++;
				if (curActivePageNum == 0)
				{
					if (curSelectedItemIdx > 3)
					{
						curSelectedItemIdx = 2;
					}
				}
				else
				{
					if (curSelectedItemIdx > (curActivePageNum + 1) * 3)
					{
						curSelectedItemIdx -= 3;
					}
				}

				GameObject nextItemObj = transform.Find("Root" + curActivePageNum.ToString() + "/SetParam_" + (curSelectedItemIdx).ToString()).gameObject;
				transform.Find("Root" + curActivePageNum.ToString()).GetComponent<SetParamRootAction>().SelectSetParm(nextItemObj);
				break;
			case KEYS.R:
				// R and L press the big page arrows, which handle the page change themselves.
				transform.Find("PageArrowR").GetComponent<BigArrowButton>().PressedArrowRight();
				break;
			case KEYS.L:
				transform.Find("PageArrowL").GetComponent<BigArrowButton>().PressedArrowLeft();
				break;

		}
	}

	private void PressedLRButton(bool isLeft)
	{
		int dir;
		if (isLeft)
		{
			dir = 0;
		}
		else
		{
			dir = 1;	// 오른쪽
		}

		// Dimmed items are ignored, which keeps dependent values from changing while their
		// controlling setting disables them.
		if (!itemObj[curSelectedItemIdx - 1].transform.GetComponent<IndivSetItemAction>().ishighLight
			)
		{	// highlight되어 있지 않은 바를 움직일 때. -> 의미가 없다.
			return;
		}

		switch (curSelectedItemIdx)
		{
			case 1:
				OnChange1(dir);
				break;
			case 2:
				OnChange2(dir);
				break;
			case 3:
				OnChange3(dir);
				break;
			case 4:
				OnChange4(dir);
				break;
			case 5:
				OnChange5(dir);
				break;
			case 6:
				OnChange6(dir);
				break;
			case 7:
				OnChange7(dir);
				break;
			case 8:
				OnChange8(dir);
				break;
			case 9:
				OnChange9(dir);
				break;
		}

	}
	#endregion
}
