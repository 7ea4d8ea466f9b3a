/*
 * Runs a six-page options screen. It keeps a working copy of every setting from
 * Global.g_optionSetInfo, lets the player cycle choice values or move volume sliders, and writes
 * the copy back to Global only through SetVal or SetValOnlyVolume; Reset instead resets Global and
 * reloads from it. Items are numbered 1–24, four per page, except page 4, which holds only 17–19;
 * itemObj[item-1] is each item's widget, and curActivePageNum and curSelectedItemIdx track the
 * cursor. Choice items change through OnChangeN, which wraps the value and calls SetTexture, while
 * volume items move a slider and set a SoundManager audio source straight away. Awake runs first,
 * OnInitWindow runs Init to load and draw the values, OnShowWindow fades in and enables keys after
 * 0.5 s, and MyDestroy turns keys off before fading out.
 */
using UnityEngine;
using System.Collections;

using Game;

/// <summary>
/// Key input arrives through the KeyEventHandler base: Update calls CheckKeyEvent only while
/// isEnableKey is true, and presses are handled in OnKeyPress.
/// </summary>
public class OptionTab : KeyEventHandler {

    /// <summary>
    /// Set in Awake, so it refers to whichever instance woke last.
    /// </summary>
    public static OptionTab ME;

    /// <summary>
    /// Keys stay ignored until ChangeLockState sets this, 0.5 s after OnShowWindow. MyDestroy
    /// clears it before the fade-out starts.
    /// </summary>
    public bool isEnableKey = false;

	/// <summary>
	/// One root per page, indexed by page number 0–5; ChangePage activates only the root at
	/// curActivePageNum.
	/// </summary>
	public GameObject[]	pageRootObj;
	/// <summary>
	/// Indexed by item number minus one, so item 1 is itemObj[0]. SetTexture, SetSndSlider and
	/// PressedLRButton all rely on this offset, and the slider items 21–24 are itemObj[20] to
	/// itemObj[23].
	/// </summary>
	public GameObject[] itemObj;

    /// <summary>
    /// Six page indicators, indexed like pageRootObj.
    /// </summary>
    public GameObject[] pageIndexerObj;

    public GameObject leftArrow;
    public GameObject rightArrow;

	/// <summary>
	/// Indexed by zero-based item number, as ChangeFoucsTexture receives curSelectedItemIdx - 1;
	/// entry 11 (item 12) gets a suffix appended there.
	/// </summary>
	private string[] focusText = new string[24]{"OP1_FocusElementText_01", "OP1_FocusElementText_02", "OP1_FocusElementText_03", "OP1_FocusElementText_04","OP1_FocusElementText_05",
												"OP1_FocusElementText_06","OP1_FocusElementText_07","OP1_FocusElementText_08","OP1_FocusElementText_09","OP1_FocusElementText_10",
												"OP1_FocusElementText_11", "OP1_FocusElementText_12","OP1_FocusElementText_13","OP1_FocusElementText_14","OP1_FocusElementText_15",
												"OP1_FocusElementText_16", "OP1_FocusElementText_17","OP1_FocusElementText_18","OP1_FocusElementText_19","OP1_FocusElementText_20",
												"OP1_FocusElementText_21", "OP1_FocusElementText_22","OP1_FocusElementText_23","OP1_FocusElementText_24"};

	/// <summary>
	/// SetTexture(N, value) loads opContent_N[value], so each array's length must match the range
	/// OnChangeN wraps over; the five entries here cover nBGM's 0–4.
	/// </summary>
	private string[] opContent_1 = new string[5]{"OP1_Param_Text_01_01","OP1_Param_Text_01_02","OP1_Param_Text_01_03","OP1_Param_Text_01_04","OP1_Param_Text_02_02"};
	private string[] opContent_2 = new string[4]{"OP1_Param_Text_01_01","OP1_Param_Text_01_02","OP1_Param_Text_01_03","OP1_Param_Text_01_04"};
	private string[] opContent_3 = new string[2]{"OP1_Param_Text_02_01","OP1_Param_Text_02_02"};
	private string[] opContent_4 = new string[2]{"OP1_Param_Text_02_01","OP1_Param_Text_02_02"};
	private string[] opContent_5 = new string[3]{"OP1_Param_Text_05_01","OP1_Param_Text_05_02","OP1_Param_Text_05_03"};
	private string[] opContent_6 = new string[3]{"OP1_Param_Text_05_01","OP1_Param_Text_05_02","OP1_Param_Text_05_03"};
	private string[] opContent_7 = new string[2]{"OP1_Param_Text_02_01","OP1_Param_Text_02_02"};
	private string[] opContent_8 = new string[3]{"OP1_Param_Text_03_01","OP1_Param_Text_03_02","OP1_Param_Text_03_03"};
	private string[] opContent_9 = new string[2]{"OP1_Param_Text_02_01","OP1_Param_Text_02_02"};
	private string[] opContent_10 = new string[2]{"OP1_Param_Text_02_01","OP1_Param_Text_02_02"};
	private string[] opContent_11 = new string[2]{"OP1_Param_Text_02_01","OP1_Param_Text_02_02"};
	/// <summary>
	/// Seven entries, matching the 0–6 range that OnChange12 wraps nKomaType over.
	/// </summary>
	private string[] opContent_12 = new string[7]{"OP1_Param_Text_04_01","OP1_Param_Text_04_02","OP1_Param_Text_04_03",
												  "OP1_Param_Text_04_04","OP1_Param_Text_04_05","OP1_Param_Text_04_06","OP1_Param_Text_04_07"};
	private string[] opContent_13 = new string[2]{"OP1_Param_Text_02_01","OP1_Param_Text_02_02"};
	private string[] opContent_14 = new string[2]{"OP1_Param_Text_02_01","OP1_Param_Text_02_02"};
	private string[] opContent_15 = new string[2]{"OP1_Param_Text_02_01","OP1_Param_Text_02_02"};
	private string[] opContent_16 = new string[2]{"OP1_Param_Text_02_01","OP1_Param_Text_02_02"};
	/// <summary>
	/// Five entries, matching nYomiageType's 0–4 range in OnChange17.
	/// </summary>
	private string[] opContent_17 = new string[5]{"OP1_Param_Text_06_01","OP1_Param_Text_06_02","OP1_Param_Text_06_03","OP1_Param_Text_06_04","OP1_Param_Text_02_02"};
	private string[] opContent_18 = new string[2]{"OP1_Param_Text_02_01","OP1_Param_Text_02_02"};
	private string[] opContent_19 = new string[2]{"OP1_Param_Text_02_01","OP1_Param_Text_02_02"};

	/// <summary>
	/// These starting values are replaced by LoadVal during Init before anything is drawn.
	/// </summary>
	[HideInInspector]
	private int nSel2Mode = 1;
	[HideInInspector]
	private int nShowKiki = 1;
	[HideInInspector]
	private int nShowOte1 = 2;
	[HideInInspector]
	private int nShowOteDJ = 2;
	[HideInInspector]
	private int nKifuSpeed = 1;
	[HideInInspector]
	private int bShowBadMove = 1;


	/// <summary>
	/// One-based item number of the cursor across all pages; page p's items start at p*4+1, so
	/// opening page 2 sets it to 9.
	/// </summary>
	private int curSelectedItemIdx = 1;

    [HideInInspector]
    private int nBGM;
    [HideInInspector]
    private int nBgType;
    [HideInInspector]
    private int nShowPosition;
    [HideInInspector]
    private int nShowMoveable;
    [HideInInspector]
    private int bShowLastMove;
    [HideInInspector]
    private int nKomaAni;
    [HideInInspector]
    private int nKomaType;
    [HideInInspector]
    private int nUseJoseki;
    [HideInInspector]
    private int nUseRandom;
    [HideInInspector]
    private int nShowJoseki;
    [HideInInspector]
    private int nYomiageType;
    [HideInInspector]
    private int nBoyomiSE;
    [HideInInspector]
    private int nKakoiSenpo;
    [HideInInspector]
    private int nBGMValue;
    [HideInInspector]
    private int nSEValue;
    [HideInInspector]
    private int nKomaotoValue;
    [HideInInspector]
    private int nZahyouValue;

    /// <summary>
    /// Page 4 has three items (17–19), and page 5 holds the four volume sliders (21–24).
    /// </summary>
    public int curActivePageNum = 0;

	/// <summary>
	/// Adds an AnimationSolver if one is missing, because FadeInAnim and FadeOutAnim fetch it
	/// without a null check. Clearing bShowOption keeps the OnChangeManual handlers inert until
	/// Init finishes.
	/// </summary>
	void Awake () {

        ME = this;

        if(transform.GetComponent<AnimationSolver>() == null)
        {
            gameObject.AddComponent<AnimationSolver>();
        }
       
        bShowOption = false;
    }

	// Use this for initialization
	void Init () {

        // Puts the cursor back on page 0, item 1, then sets scale 0.875 and alpha 0 as the
        // starting state for the fade-in. bShowOption is set last, after SetAllTextures has
        // positioned the sliders, so any OnChangeManual call made during that positioning returns
        // early.
        curActivePageNum = 0;

        curSelectedItemIdx = 1;

        ChangePageIndexAnimation();
        ChangePage();

        this.transform.localScale = Vector3.one * 0.875f;
        this.transform.GetComponent<UIWidget>().alpha = 0.0f;

        LoadVal();
        SetAllTextures();

        bShowOption = true;
    }

	// Setting value or Change option value.
    public void SetVal()
    {
        // Until this runs, choice changes made on the screen exist only in this component's
        // fields.
        Global.g_optionSetInfo.nBGM = nBGM;
        Global.g_optionSetInfo.nBgType = nBgType;
        Global.g_optionSetInfo.nSel2Mode = nSel2Mode;
        Global.g_optionSetInfo.nShowKiki = nShowKiki;
        Global.g_optionSetInfo.nShowOte1 = nShowOte1;
        Global.g_optionSetInfo.nShowOteDJ = nShowOteDJ;
        Global.g_optionSetInfo.nShowPosition = nShowPosition;
        Global.g_optionSetInfo.nKifuSpeed = nKifuSpeed;
        Global.g_optionSetInfo.nShowMoveable = nShowMoveable;
        Global.g_optionSetInfo.bShowLastMove = bShowLastMove;
        Global.g_optionSetInfo.nKomaAni = nKomaAni;
        Global.g_optionSetInfo.nKomaType = nKomaType;
        Global.g_optionSetInfo.nUseJoseki = nUseJoseki;
        Global.g_optionSetInfo.nUseRandom = nUseRandom;
        Global.g_optionSetInfo.nShowJoseki = nShowJoseki;
        Global.g_optionSetInfo.bShowBadMove = bShowBadMove;
        Global.g_optionSetInfo.nYomiageType = nYomiageType;
        Global.g_optionSetInfo.nBoyomiSE = nBoyomiSE;
        Global.g_optionSetInfo.nKakoiSenpo = nKakoiSenpo;
        Global.g_optionSetInfo.nBGMValue = nBGMValue;
        Global.g_optionSetInfo.nSEValue = nSEValue;
        Global.g_optionSetInfo.nKomaotoValue = nKomaotoValue;
        Global.g_optionSetInfo.nZahyouValue = nZahyouValue;

        UpdateUIToSettingValue();
    }


    /// <summary>
    /// Saves only the four volume values and leaves the other settings in Global as they were.
    /// </summary>
    public void SetValOnlyVolume()
    {
        Global.g_optionSetInfo.nBGMValue = nBGMValue;
        Global.g_optionSetInfo.nSEValue = nSEValue;
        Global.g_optionSetInfo.nKomaotoValue = nKomaotoValue;
        Global.g_optionSetInfo.nZahyouValue = nZahyouValue;

        UpdateUIToSettingValue();
    }

    public void UpdateUIToSettingValue(bool isGame = false)
    {
    }

	// Loading option value from the global settings.
	public void LoadVal()
	{
		nBGM = Global.g_optionSetInfo.nBGM;
		nBgType = Global.g_optionSetInfo.nBgType;
		nSel2Mode = Global.g_optionSetInfo.nSel2Mode;
		nShowKiki = Global.g_optionSetInfo.nShowKiki;	
		nShowOte1 = Global.g_optionSetInfo.nShowOte1;
		nShowOteDJ = Global.g_optionSetInfo.nShowOteDJ;
		nShowPosition = Global.g_optionSetInfo.nShowPosition;
		nKifuSpeed = Global.g_optionSetInfo.nKifuSpeed;
		nShowMoveable = Global.g_optionSetInfo.nShowMoveable;
		bShowLastMove = Global.g_optionSetInfo.bShowLastMove;
		nKomaAni = Global.g_optionSetInfo.nKomaAni;
		nKomaType = Global.g_optionSetInfo.nKomaType;
		nUseJoseki = Global.g_optionSetInfo.nUseJoseki;
		nUseRandom = Global.g_optionSetInfo.nUseRandom;
		nShowJoseki = Global.g_optionSetInfo.nShowJoseki;
		bShowBadMove = Global.g_optionSetInfo.bShowBadMove;
		nYomiageType = Global.g_optionSetInfo.nYomiageType;
		nBoyomiSE = Global.g_optionSetInfo.nBoyomiSE;
		nKakoiSenpo = Global.g_optionSetInfo.nKakoiSenpo;
		nBGMValue = Global.g_optionSetInfo.nBGMValue;
		nSEValue = Global.g_optionSetInfo.nSEValue;
		nKomaotoValue = Global.g_optionSetInfo.nKomaotoValue;
		nZahyouValue = Global.g_optionSetInfo.nZahyouValue;

        UpdateUIToSettingValue();
	}



	/// <summary>
	/// Resets the global settings first, then reloads them here and redraws every item with the
	/// same calls SetAllTextures makes. It sets no SoundManager volume itself.
	/// </summary>
	public void Reset()
	{
		Global.g_optionSetInfo.Reset ();

		LoadVal ();

		SetTexture (1,nBGM);
		SetTexture (2,nBgType);
		SetTexture (3,nSel2Mode);
		SetTexture (4,nShowKiki);
		SetTexture (5,nShowOte1);
		SetTexture (6,nShowOteDJ);
		SetTexture (7,nShowPosition);
		SetTexture (8,nKifuSpeed);
		SetTexture (9,nShowMoveable);
		SetTexture (10,bShowLastMove);
		SetTexture (11,nKomaAni);
		SetTexture (12,nKomaType);
		SetTexture (13,nUseJoseki);
		SetTexture (14,nUseRandom);
		SetTexture (15,nShowJoseki);
		SetTexture (16,bShowBadMove);
		SetTexture (17,nYomiageType);
		SetTexture (18,nBoyomiSE);
		SetTexture (19,nKakoiSenpo);

		SetSndSlider (21,nBGMValue);
		SetSndSlider (22,nSEValue);
		SetSndSlider (23,nKomaotoValue);
		SetSndSlider (24,nZahyouValue);
	
	}

	/// <summary>
	/// Shared between SetTexture calls; because it persists, a parentIdx outside 1–19 assigns
	/// whatever texture was loaded last.
	/// </summary>
	private Texture tex;

	//Setting buttons' texture
    private void SetAllTextures()
    {
		// Item 20 has no setting. The slider items 21–24 get SetSndSlider instead of a texture.
		SetTexture (1,nBGM);
		SetTexture (2,nBgType);
		SetTexture (3,nSel2Mode);
		SetTexture (4,nShowKiki);
		SetTexture (5,nShowOte1);
		SetTexture (6,nShowOteDJ);
		SetTexture (7,nShowPosition);
		SetTexture (8,nKifuSpeed);
		SetTexture (9,nShowMoveable);
		SetTexture (10,bShowLastMove);
		SetTexture (11,nKomaAni);
		SetTexture (12,nKomaType);
		SetTexture (13,nUseJoseki);
		SetTexture (14,nUseRandom);
		SetTexture (15,nShowJoseki);
		SetTexture (16,bShowBadMove);
		SetTexture (17,nYomiageType);
		SetTexture (18,nBoyomiSE);
		SetTexture (19,nKakoiSenpo);

		SetSndSlider (21,nBGMValue);
		SetSndSlider (22,nSEValue);
		SetSndSlider (23,nKomaotoValue);
		SetSndSlider (24,nZahyouValue);
    }

	public void SetParamTitle(int kind)
	{
	}


	/// <summary>
	/// Each OnChangeN follows this pattern: direction 0 steps down and 1 steps up, wrapping at both
	/// ends (here 0 goes to 4 and 4 goes to 0). Any other direction leaves the value as it is but
	/// still redraws it.
	/// </summary>
	public void OnChange1(int direction)
	{

		if (direction == 0) 
		{
			nBGM --;
			if(nBGM < 0 ){ nBGM = 4;}
		}
		else if (direction == 1) 
		{
			nBGM ++;
			if(nBGM > 4 ){ nBGM = 0;}
		}

		SetTexture (1,nBGM);
	}

	/// <summary>
	/// Cycles over 0–3, the four entries of opContent_2.
	/// </summary>
	public void OnChange2(int direction)
	{
		if (direction == 0) 
		{
			nBgType --;
			if(nBgType < 0 ){ nBgType = 3;}
		}
		else if (direction == 1) 
		{
			nBgType ++;
			if(nBgType > 3 ){ nBgType = 0;}
		}

		SetTexture (2,nBgType);
	}
	

	/// <summary>
	/// For a two-value item, either direction flips between 0 and 1, because every step wraps.
	/// </summary>
	public void OnChange3(int direction)
	{
		if (direction == 0) 
		{
			nSel2Mode --;
			if(nSel2Mode < 0 ){ nSel2Mode = 1;}
		}
		else if (direction == 1) 
		{
			nSel2Mode ++;
			if(nSel2Mode > 1 ){ nSel2Mode = 0;}
		}

		SetTexture (3,nSel2Mode);
	}

	public void OnChange4(int direction)
	{
		if (direction == 0) 
		{
			nShowKiki --;
			if(nShowKiki < 0 ){ nShowKiki = 1;}
		}
		else if (direction == 1) 
		{
			nShowKiki ++;
			if(nShowKiki > 1 ){ nShowKiki = 0;}
		}

		SetTexture (4,nShowKiki);
	}

	/// <summary>
	/// Three values, 0–2; from 0, a left press wraps to 2.
	/// </summary>
	public void OnChange5(int direction)
	{
		if (direction == 0) 
		{
			nShowOte1 --;
			if(nShowOte1 < 0 ){ nShowOte1 = 2;}
		}
		else if (direction == 1) 
		{
			nShowOte1 ++;
			if(nShowOte1 > 2 ){ nShowOte1 = 0;}
		}

		SetTexture (5,nShowOte1);
	}

	public void OnChange6(int direction)
	{
		if (direction == 0) 
		{
			nShowOteDJ --;
			if(nShowOteDJ < 0 ){ nShowOteDJ = 2;}
		}
		else if (direction == 1) 
		{
			nShowOteDJ ++;
			if(nShowOteDJ > 2 ){ nShowOteDJ = 0;}
		}

		SetTexture (6,nShowOteDJ);
	}

	public void OnChange7(int direction)
	{
		if (direction == 0) 
		{
			nShowPosition --;
			if(nShowPosition < 0 ){ nShowPosition = 1;}
		}
		else if (direction == 1) 
		{
			nShowPosition ++;
			if(nShowPosition > 1 ){ nShowPosition = 0;}
		}

		SetTexture (7,nShowPosition);
	}

	/// <summary>
	/// Cycles over 0–2, matching opContent_8's three textures.
	/// </summary>
	public void OnChange8(int direction)
	{
		if (direction == 0) 
		{
			nKifuSpeed --;
			if(nKifuSpeed < 0 ){ nKifuSpeed = 2;}
		}
		else if (direction == 1) 
		{
			nKifuSpeed ++;
			if(nKifuSpeed > 2 ){ nKifuSpeed = 0;}
		}

		SetTexture (8,nKifuSpeed);
	}

	public void OnChange9(int direction)
	{
		if (direction == 0) 
		{
			nShowMoveable --;
			if(nShowMoveable < 0 ){ nShowMoveable = 1;}
		}
		else if (direction == 1) 
		{
			nShowMoveable ++;
			if(nShowMoveable > 1 ){ nShowMoveable = 0;}
		}

		SetTexture (9,nShowMoveable);
	}

	public void OnChange10(int direction)
	{
		if (direction == 0) 
		{
			bShowLastMove --;
			if(bShowLastMove < 0 ){ bShowLastMove = 1;}
		}
		else if (direction == 1) 
		{
			bShowLastMove ++;
			if(bShowLastMove > 1 ){ bShowLastMove = 0;}
		}

		SetTexture (10,bShowLastMove);
	}

	public void OnChange11(int direction)
	{
		if (direction == 0) 
		{
			nKomaAni --;
			if(nKomaAni < 0 ){ nKomaAni = 1;}
		}
		else if (direction == 1) 
		{
			nKomaAni ++;
			if(nKomaAni > 1 ){ nKomaAni = 0;}
		}

		SetTexture (11,nKomaAni);
	}

	/// <summary>
	/// Wraps over 0–6; ChangeFoucsTexture also reads this value when it builds item 12's focus
	/// text.
	/// </summary>
	public void OnChange12(int direction)
	{
		if (direction == 0) 
		{
			nKomaType --;
			if(nKomaType < 0 ){ nKomaType = 6;}
		}
		else if (direction == 1) 
		{
			nKomaType ++;
			if(nKomaType > 6 ){ nKomaType = 0;}
		}

		SetTexture (12,nKomaType);
	}

	public void OnChange13(int direction)
	{
		if (direction == 0) 
		{
			nUseJoseki --;
			if(nUseJoseki < 0 ){ nUseJoseki = 1;}
		}
		else if (direction == 1) 
		{
			nUseJoseki ++;
			if(nUseJoseki > 1 ){ nUseJoseki = 0;}
		}

		SetTexture (13,nUseJoseki);
	}

	public void OnChange14(int direction)
	{
		if (direction == 0) 
		{
			nUseRandom --;
			if(nUseRandom < 0 ){ nUseRandom = 1;}
		}
		else if (direction == 1) 
		{
			nUseRandom ++;
			if(nUseRandom > 1 ){ nUseRandom = 0;}
		}

		SetTexture (14,nUseRandom);
	}

	public void OnChange15(int direction)
	{
		if (direction == 0) 
		{
			nShowJoseki --;
			if(nShowJoseki < 0 ){ nShowJoseki = 1;}
		}
		else if (direction == 1) 
		{
			nShowJoseki ++;
			if(nShowJoseki > 1 ){ nShowJoseki = 0;}
		}

		SetTexture (15,nShowJoseki);
	}

	public void OnChange16(int direction)
	{
		if (direction == 0) 
		{
			bShowBadMove --;
			if(bShowBadMove < 0 ){ bShowBadMove = 1;}
		}
		else if (direction == 1) 
		{
			bShowBadMove ++;
			if(bShowBadMove > 1 ){ bShowBadMove = 0;}
		}

		SetTexture (16,bShowBadMove);
	}

	/// <summary>
	/// Cycles over 0–4; opContent_17 has five textures.
	/// </summary>
	public void OnChange17(int direction)
	{
		if (direction == 0) 
		{
			nYomiageType --;
			if(nYomiageType < 0 ){ nYomiageType = 4;}
		}
		else if (direction == 1) 
		{
			nYomiageType ++;
			if(nYomiageType > 4 ){ nYomiageType = 0;}
		}

		SetTexture (17,nYomiageType);
	}

	public void OnChange18(int direction)
	{
		if (direction == 0) 
		{
			nBoyomiSE --;
			if(nBoyomiSE < 0 ){ nBoyomiSE = 1;}
		}
		else if (direction == 1) 
		{
			nBoyomiSE ++;
			if(nBoyomiSE > 1 ){ nBoyomiSE = 0;}
		}

		SetTexture (18,nBoyomiSE);
	}

	public void OnChange19(int direction)
	{
		if (direction == 0) 
		{
			nKakoiSenpo --;
			if(nKakoiSenpo < 0 ){ nKakoiSenpo = 1;}
		}
		else if (direction == 1) 
		{
			nKakoiSenpo ++;
			if(nKakoiSenpo > 1 ){ nKakoiSenpo = 0;}
		}

		SetTexture (19,nKakoiSenpo);
	}







    // 音声関連
	public void OnChange21(int direction)
	{
        // Moves the BGM slider (itemObj[20], item 21) by 0.1. The stored value is then read back
        // from the slider as a truncated percentage, so 0.456 gives 45, while the audio source
        // receives curSlideVol directly.
        float curSlideVol = itemObj[20].transform.Find("SetSlider_1").GetComponent<UISlider>().value;
		if (direction == 0) 
		{
            curSlideVol -= 0.1f;
            itemObj[20].transform.Find("SetSlider_1").GetComponent<UISlider>().value = curSlideVol;
		}
		else if (direction == 1) 
		{
            curSlideVol += 0.1f;
            itemObj[20].transform.Find("SetSlider_1").GetComponent<UISlider>().value = curSlideVol;
		}

        nBGMValue = (int)(itemObj[20].transform.Find("SetSlider_1").GetComponent<UISlider>().value * 100);
        SoundManager.Me.bgmAudioSource.volume = curSlideVol;
	}

    /// <summary>
    /// Counterpart of OnChange21 driven by the slider itself. It returns early before Init has
    /// finished or when another page is showing, since the sliders are on page 5; otherwise it
    /// copies the slider value into nBGMValue and the BGM source volume.
    /// </summary>
    public void OnChangeManual21()
    {
        if (bShowOption == false)
            return;
        if (curActivePageNum != 5)
            return;

        nBGMValue = (int)(itemObj[20].transform.Find("SetSlider_1").GetComponent<UISlider>().value * 100);
        SoundManager.Me.bgmAudioSource.volume = itemObj[20].transform.Find("SetSlider_1").GetComponent<UISlider>().value;
    }


	/// <summary>
	/// Same steps as OnChange21 for item 22, driving nSEValue and the sound-effect source.
	/// </summary>
	public void OnChange22(int direction)
	{
        float curSlideVol = itemObj[21].transform.Find("SetSlider_1").GetComponent<UISlider>().value;
		if (direction == 0) 
		{
            curSlideVol -= 0.1f;
            itemObj[21].transform.Find("SetSlider_1").GetComponent<UISlider>().value = curSlideVol;
		}
		else if (direction == 1) 
		{
            curSlideVol += 0.1f;
            itemObj[21].transform.Find("SetSlider_1").GetComponent<UISlider>().value = curSlideVol;
		}

        nSEValue = (int)(itemObj[21].transform.Find("SetSlider_1").GetComponent<UISlider>().value * 100);
        SoundManager.Me.seAudioSource.volume = curSlideVol;
	}

    /// <summary>
    /// Same two guards as OnChangeManual21.
    /// </summary>
    public void OnChangeManual22()
    {
        if (bShowOption == false)
            return;
        if (curActivePageNum != 5)
            return;

        nSEValue = (int)(itemObj[21].transform.Find("SetSlider_1").GetComponent<UISlider>().value * 100);
        SoundManager.Me.seAudioSource.volume = itemObj[21].transform.Find("SetSlider_1").GetComponent<UISlider>().value;
    }

	/// <summary>
	/// Item 23's slider, stored in nKomaotoValue and applied to komaAudioSource.
	/// </summary>
	public void OnChange23(int direction)
	{
        float curSlideVol = itemObj[22].transform.Find("SetSlider_1").GetComponent<UISlider>().value;
		if (direction == 0) 
		{
            curSlideVol -= 0.1f;
            itemObj[22].transform.Find("SetSlider_1").GetComponent<UISlider>().value = curSlideVol;
		}
		else if (direction == 1) 
		{
            curSlideVol += 0.1f;
            itemObj[22].transform.Find("SetSlider_1").GetComponent<UISlider>().value = curSlideVol;
		}

        nKomaotoValue = (int)(itemObj[22].transform.Find("SetSlider_1").GetComponent<UISlider>().value * 100);
        SoundManager.Me.komaAudioSource.volume = curSlideVol;
	}

    public void OnChangeManual23()
    {
        if (bShowOption == false)
            return;
        if (curActivePageNum != 5)
            return;

        nKomaotoValue = (int)(itemObj[22].transform.Find("SetSlider_1").GetComponent<UISlider>().value * 100);
        SoundManager.Me.komaAudioSource.volume = itemObj[22].transform.Find("SetSlider_1").GetComponent<UISlider>().value;
    }


	/// <summary>
	/// Item 24's slider, stored in nZahyouValue and applied to yomiageAudioSource.
	/// </summary>
	public void OnChange24(int direction)
	{
        float curSlideVol = itemObj[23].transform.Find("SetSlider_1").GetComponent<UISlider>().value;
		if (direction == 0) 
		{
            curSlideVol -= 0.1f;
            itemObj[23].transform.Find("SetSlider_1").GetComponent<UISlider>().value = curSlideVol;
		}
		else if (direction == 1) 
		{
            curSlideVol += 0.1f;
            itemObj[23].transform.Find("SetSlider_1").GetComponent<UISlider>().value = curSlideVol;
		}

        nZahyouValue = (int)(itemObj[23].transform.Find("SetSlider_1").GetComponent<UISlider>().value * 100);
        SoundManager.Me.yomiageAudioSource.volume = curSlideVol;
	}

    public void OnChangeManual24()
    {
        if (bShowOption == false)
            return;
        if (curActivePageNum != 5)
            return;

        nZahyouValue = (int)(itemObj[23].transform.Find("SetSlider_1").GetComponent<UISlider>().value * 100);
        SoundManager.Me.yomiageAudioSource.volume = itemObj[23].transform.Find("SetSlider_1").GetComponent<UISlider>().value;
    }



	/// <summary>
	/// Loads Resources path UI/OP1/ plus the name for the chosen value and puts it on the item's
	/// SetParamParam_1 child. childIdx must fall within that item's opContent array or the indexer
	/// throws; for example, SetTexture(12, 6) reads opContent_12[6], the last of seven. The as-cast
	/// yields null when the asset is missing or is not a texture.
	/// </summary>
	public void SetTexture(int parentIdx,int childIdx)
	{
		switch(parentIdx){
		case 1:
				tex = Resources.Load("UI/OP1/" + opContent_1[childIdx]) as Texture;
			break;
		case 2:
				tex = Resources.Load("UI/OP1/" + opContent_2[childIdx]) as Texture;
			break;
		case 3:
				tex = Resources.Load("UI/OP1/" + opContent_3[childIdx]) as Texture;
			break;
		case 4:
				tex = Resources.Load("UI/OP1/" + opContent_4[childIdx]) as Texture;
			break;
		case 5:
				tex = Resources.Load("UI/OP1/" + opContent_5[childIdx]) as Texture;
			break;
		case 6:
				tex = Resources.Load("UI/OP1/" + opContent_6[childIdx]) as Texture;
			break;
		case 7:
				tex = Resources.Load("UI/OP1/" + opContent_7[childIdx]) as Texture;
			break;
		case 8:
				tex = Resources.Load("UI/OP1/" + opContent_8[childIdx]) as Texture;
			break;
		case 9:
				tex = Resources.Load("UI/OP1/" + opContent_9[childIdx]) as Texture;
			break;
		case 10:
				tex = Resources.Load("UI/OP1/" + opContent_10[childIdx]) as Texture;
			break;
		case 11:
				tex = Resources.Load("UI/OP1/" + opContent_11[childIdx]) as Texture;
			break;
		case 12:
				tex = Resources.Load("UI/OP1/" + opContent_12[childIdx]) as Texture;
			break;
		case 13:
				tex = Resources.Load("UI/OP1/" + opContent_13[childIdx]) as Texture;
			break;
		case 14:
				tex = Resources.Load("UI/OP1/" + opContent_14[childIdx]) as Texture;
			break;
		case 15:
				tex = Resources.Load("UI/OP1/" + opContent_15[childIdx]) as Texture;
			break;
		case 16:
				tex = Resources.Load("UI/OP1/" + opContent_16[childIdx]) as Texture;
			break;
		case 17:
				tex = Resources.Load("UI/OP1/" + opContent_17[childIdx]) as Texture;
			break;
		case 18:
				tex = Resources.Load("UI/OP1/" + opContent_18[childIdx]) as Texture;
			break;
		case 19:
				tex = Resources.Load("UI/OP1/" + opContent_19[childIdx]) as Texture;
			break;
		}

		itemObj[parentIdx -1 ].transform.Find("SetParamParam_1").GetComponent<UITexture>().mainTexture
			= tex;
	}

	/// <summary>
	/// Turns a stored 0–100 value into the slider's fraction, so 75 becomes 0.75; dividing by
	/// 100.0f keeps the result from truncating to 0.
	/// </summary>
	public void SetSndSlider(int parentIdx,int value)
	{
		itemObj[parentIdx -1 ].transform.Find("SetSlider_1").GetComponent<UISlider>().value
			= value/100.0f;
	}


    /// <summary>
    /// Big arrow button clicked action, direction left 0, right 1
    /// </summary>
    public void OnClickedBigArrow(int direction)
    {
        // Wraps the page over 0–5, and any direction other than 0 counts as right. Changing page
        // also moves the cursor to the new page's first item, through ChangePage.
        if (direction == 0)
        {
            curActivePageNum--;
            if (curActivePageNum < 0)
            {
                curActivePageNum = 5;
            }
        }
        else
        {
            curActivePageNum++;
            if (curActivePageNum > 5)
            {
                curActivePageNum = 0;
            }
        }

        ChangePageIndexAnimation();
        ChangePage();
    }

    /// <summary>
    /// Uses idx as given, with no wrapping or range check.
    /// </summary>
    public void OnClickPageIndex(int idx){

        curActivePageNum = idx;
        
        ChangePageIndexAnimation();
        ChangePage();

    }

    /// <summary>
    /// Highlights the indicator at curActivePageNum and dims the other five.
    /// </summary>
    private void ChangePageIndexAnimation()
    {
         for(int i=0;i<6;i++)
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

    /// <summary>
    /// curSelectedItemIdx is set inside the loop to the active page's first item, so page 5 gives
    /// 21.
    /// </summary>
    private void ChangePage()
    {
        for (int i = 0; i < 6; i++)
        {
            if (i == curActivePageNum)
            {
                pageRootObj[i].GetComponent<SetParamRootAction>().ActiveRoot(1);
                curSelectedItemIdx = curActivePageNum * 4 + 1;
            }
            else
            {
                pageRootObj[i].GetComponent<SetParamRootAction>().ActiveRoot(0);
            }
        }
    }

    /// <summary>
    /// focusIndex is zero-based. For index 11 it appends _0 and nKomaType+1: with nKomaType 3 the
    /// suffix is _04, and at 6 the modulo gives 0, which the ternary turns back into 7 for _07. The
    /// finished key goes to the parent's SettingWnd, so this component must sit directly under one.
    /// </summary>
    public void ChangeFoucsTexture(int focusIndex){
        string focusString;
        if (focusIndex == 11) {

            int komaType = (nKomaType+ 1) % 7 == 0 ? 7: (nKomaType+ 1) % 7;
            focusString = focusText [focusIndex] + "_0" + komaType.ToString () ;
        } else {
            focusString = focusText [focusIndex];
        }
		transform.parent.GetComponent<SettingWnd>().SetFocusTexture(focusString);
	}

	/// <summary>
	/// The index is stored as given; PressedLRButton later uses it to index itemObj.
	/// </summary>
	public void SetCurrentSelectedItemIdx(int idx){
		curSelectedItemIdx = idx;
	}

	/// <summary>
	/// PUBLIC CALLING METHODS
	/// </summary>

	 public void OnInitWindow(){
        // Public entry point for setting up the screen; it runs Init.
        Init();
    }

    public void Initialize()
    {

        // Shows the focus text for the current item, which is item 1 right after Init.
        ChangeFoucsTexture(curSelectedItemIdx - 1);
    }

   
    public void OnShowWindow()
    {
        // The fade-in and the key-enabling delay start together, so input stays off while the
        // window animates in.
        FadeInAnim();
        StartCoroutine(ChangeLockState());
    }

    /// <summary>
    /// Waits 0.5 s before accepting keys.
    /// </summary>
    private IEnumerator ChangeLockState(){

        yield return new WaitForSeconds(0.5f);
        isEnableKey = true;
    }

    void FadeInAnim()
    {


        // The 0.875 scale passed here matches the scale Init sets.
        this.transform.GetComponent<AnimationSolver>().FadeIn(0.5f, 0.5f, 0f, 1f, Vector3.one * 0.875f, Vector3.one);
    }

    private void FadeOutAnim()
    {
        // Calls FadeIn with the alpha pair reversed, 1 then 0, and with scales from one down to
        // 0.9.
        this.transform.GetComponent<AnimationSolver>().FadeIn(0f, 0.3f, 1f, 0f, Vector3.one, Vector3.one * 0.9f);
    }

    /// <summary>
    /// Cleared in Awake and set at the end of Init; only the OnChangeManual handlers read it.
    /// </summary>
    private bool bShowOption = false;

    // Call this function when close window.
    public void MyDestroy()
    {
        // Keys are turned off before the fade-out so no setting changes while the window closes.
        isEnableKey = false;
        FadeOutAnim();
        StartCoroutine(HidePanel(0.33f));
    }

    IEnumerator HidePanel(float delay)
    {
        yield return new WaitForSeconds(delay);
        // Forces alpha to 0 once the delay ends, whatever state the fade left it in.
        transform.GetComponent<UIWidget>().alpha = 0.0f;
    }

    private void OnCommand( int nCommand ) {
    }
	
    // Update is called once per frame
    void Update()
    {
        // Key events are polled only while isEnableKey is true.
        if (isEnableKey == false)
            return;

        CheckKeyEvent();
    }

    public override void OnKeyHold(KEYS key, int nController ) {

    }

    /// <summary>
    /// LEFT/RIGHT change the selected item's value, UP/DOWN move the cursor within the current page
    /// and wrap at its ends, and R/L press the page arrow buttons, which are found by child name.
    /// </summary>
    public override void OnKeyPress(KEYS key, int nController) {
        switch (key) {
        case KEYS.LEFT:
        case KEYS.ALT_LEFT:
            SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_CURSOR);
            PressedLRButton(true);
            // The focus is refreshed after the change because item 12's focus text depends on
            // nKomaType.
            ChangeFoucsTexture (curSelectedItemIdx - 1);
            break;
        case KEYS.RIGHT:
        case KEYS.ALT_RIGHT:
            SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_CURSOR);
            PressedLRButton(false);
			ChangeFoucsTexture (curSelectedItemIdx - 1);
            break;
        case KEYS.UP:
        case KEYS.ALT_UP:
            SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_CURSOR);
			// If the cursor drops to or below the page's base p*4, it wraps to the page's last
			// item: +4 normally, +3 on page 4. For example, on page 1 item 5 goes to 4 and then 8,
			// and on page 4 item 17 goes to 16 and then 19.
			curSelectedItemIdx--;
            if(curActivePageNum != 4){
                if (curSelectedItemIdx <= curActivePageNum * 4)
                {
                    curSelectedItemIdx += 4;
                }
            }else{
                if (curSelectedItemIdx <= curActivePageNum * 4)
                {
                    curSelectedItemIdx += 3;
                }
            }

            // Clamps to the last real item: 24 overall, or 19 on page 4.
            if(curSelectedItemIdx > 24)
            curSelectedItemIdx = 24;

            if (curSelectedItemIdx > 19 && curActivePageNum == 4)
                curSelectedItemIdx = 19;
            // The focused widget is looked up by name as Root<page>/SetParam_<item>, so the
            // hierarchy's names must follow that scheme.
            GameObject focusObj = transform.Find("Root" + curActivePageNum.ToString() +"/SetParam_" + curSelectedItemIdx.ToString()).gameObject;
            transform.Find("Root"+ curActivePageNum.ToString()).GetComponent<SetParamRootAction>().SelectSetParm(focusObj);
            break;
        case KEYS.DOWN:
        case KEYS.ALT_DOWN:
            SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_CURSOR);
            // Past the page's last item the cursor returns to p*4+1; on page 5, 24 becomes 25 and
            // then 21. On page 4 the last item is 19, so 19 becomes 20 and then 17.
            curSelectedItemIdx++;
            if (curActivePageNum != 4) {
                if (curSelectedItemIdx > (curActivePageNum + 1) * 4)
                {
                    curSelectedItemIdx = curActivePageNum * 4 + 1;
                }

                if(curSelectedItemIdx > 24)
                    curSelectedItemIdx = 24;
            }else{
                if (curSelectedItemIdx > (curActivePageNum + 1) * 4 -1)
                {
                    curSelectedItemIdx = curActivePageNum * 4 + 1;
                }

                if(curSelectedItemIdx > 19)
                    curSelectedItemIdx = 19;
            }


            GameObject focusObj2 = transform.Find("Root" + curActivePageNum.ToString() +"/SetParam_" + curSelectedItemIdx.ToString()).gameObject;
            transform.Find("Root"+ curActivePageNum.ToString()).GetComponent<SetParamRootAction>().SelectSetParm(focusObj2);
            break;
        case KEYS.R:
            // Page changes from keys go through the arrow buttons named PageArrowR and PageArrowL
            // rather than calling OnClickedBigArrow here.
            transform.Find("PageArrowR").GetComponent<BigArrowButton>().PressedArrowRight();
            break;
        case KEYS.L:
            transform.Find("PageArrowL").GetComponent<BigArrowButton>().PressedArrowLeft();
            break;
        default:
            break;
        }
    }


	/// <summary>
	/// Plays the same cursor sound effect the key handlers use.
	/// </summary>
	public void PlayCursorAudio(){
		SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_CURSOR);
	}

    private void PressedLRButton(bool isLeft){
        int direction;
        // Left maps to 0 and right to 1, the direction codes every OnChangeN expects.
        if (isLeft) {direction = 0;}else{direction = 1;}

        // A press over an item whose IndivSetItemAction is not highlighted is dropped before
        // dispatch.
        if (itemObj[curSelectedItemIdx - 1].transform.GetComponent<IndivSetItemAction>().ishighLight == false)
            return;
        
        switch(curSelectedItemIdx){
		case 1:
			OnChange1(direction);
			break;
		case 2:
			OnChange2(direction);
			break;
		case 3:
			OnChange3(direction);
			break;
		case 4:
			OnChange4(direction);
			break;
		case 5:
			OnChange5(direction);
			break;
		case 6:
			OnChange6(direction);
			break;
		case 7:
			OnChange7(direction);
			break;
		case 8:
			OnChange8(direction);
			break;
		case 9:
			OnChange9(direction);
			break;
		case 10:
			OnChange10(direction);
			break;
		case 11:
			OnChange11(direction);
			break;
		case 12:
			OnChange12(direction);
			break;
		case 13:
			OnChange13(direction);
			break;
		case 14:
			OnChange14(direction);
			break;
		case 15:
			OnChange15(direction);
			break;
		case 16:
			OnChange16(direction);
			break;
		case 17:
			OnChange17(direction);
			break;
		case 18:
			OnChange18(direction);
			break;
		case 19:
			OnChange19(direction);
			break;
		case 21:
			OnChange21(direction);
			break;
		case 22:
			OnChange22(direction);
			break;
		case 23:
			OnChange23(direction);
			break;
		case 24:
			OnChange24(direction);
			break;
		// Item 20 has no case and lands here, so it changes nothing.
		default:
			break;
		}
    }
}
