/*
 * Drives the pair character tab: it holds the selected character index, which the click and key
 * handlers keep in 0–5. It redraws the button strip, portrait, lock mark, name, stars, strategy
 * labels and win/loss/draw counts from Global.g_userInfo, and saves each new choice with
 * SetPairChara. Update checks keys only while isEnableKey is true, and OnCommand ignores clicks
 * then. LockedStatus decides which choices may start, and a confirmed start is passed to
 * PairSettingWnd.OnCommand. When GameEngine reports pause data, CheckPauseData turns keys off and
 * opens a yes/no box whose answer returns in OnClick_MessageControl.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using Game;
public class PairCharTab : KeyEventHandler, MessageControlEvent
{
	/// <summary>
	/// Text of the yes/no box that CheckPauseData opens when GameEngine.IsPauseData(0) returns 1.
	/// </summary>
	private const string IDS_MSG_PAUSE_PAIR =
		"中断データがあります。対局を再開しますか？\n"
		+ "（再開後、中断データは破棄されます）\n"
		+ "（新規対局を行うには中断している対局を終わらせる必要があります）";
	/// <summary>
	/// Number of character buttons. pairButton[CHARA_BTN_COUNT], index 7, is the focus marker that
	/// SetFocus moves, not a character button.
	/// </summary>
	private const int CHARA_BTN_COUNT = 7;

	public enum PairChar_BTN_LIST
	{
		IDC_BTN_CHAR_1 = 0,
		IDC_BTN_CHAR_2,
		IDC_BTN_CHAR_3,
		IDC_BTN_CHAR_4,
		IDC_BTN_CHAR_5,
		IDC_BTN_CHAR_6,
		IDC_BTN_CHAR_7
	}
	public GameObject chracterObj;
	public GameObject lockObj;
	public GameObject ChtPrm;
	public GameObject E2_chSn;
	public GameObject normalRoot;
	private GameObject m_pBtnMenu;
	private int m_nSelCount;
	/// <summary>
	/// Slots 0–6 are character buttons and slot 7 is the focus marker. Each of the six selectable
	/// characters sits between two neighbouring buttons, so character k spans buttons k and k+1.
	/// </summary>
	public GameObject[] pairButton = new GameObject[8];

	public bool isEnableKey = false;

	public static string[] g_Char_UnLocked =
	{
		"E2_chSn01",
		"E2_chSn02",
		"E2_chSn03",
		"E2_chSn04",
		"E2_chSn05",
		"E2_chSn06",
		"E2_chSn07"
	};

	/// <summary>
	/// Entries 0 and 1 stay empty because UpdateButtons clamps the lock count to at least 1, so its
	/// locked loop starts at index 2.
	/// </summary>
	public static string[] g_Char_Locked =
	{
		"",
		"",
		"E2_chSn03_s",
		"E2_chSn04_s",
		"E2_chSn05_s",
		"E2_chSn06_s",
		"E2_chSn07_s"
	};

	public static string[] g_Pair_UnLocked =
	{
		"E4_chSn01_b",
		"E4_chSn02_b",
		"E4_chSn03_b",
		"E4_chSn04_b",
		"E4_chSn05_b",
		"E4_chSn06_b"
	};

	/// <summary>
	/// A full lock needs LockedStatus above 0, which means an index above a count of at least 1, so
	/// entries 0 and 1 are never loaded.
	/// </summary>
	public static string[] g_Pair_FullLocked =
	{
		"",
		"",
		"E4_chSn03_bs01",
		"E4_chSn04_bs01",
		"E4_chSn05_bs01",
		"E4_chSn06_bs01"
	};

	/// <summary>
	/// A half lock is LockedStatus equal to 0, which index 0 can never reach; that is why its entry
	/// is empty.
	/// </summary>
	public static string[] g_Pair_HalfLocked =
	{
		"",
		"E4_chSn02_bs02",
		"E4_chSn03_bs02",
		"E4_chSn04_bs02",
		"E4_chSn05_bs02",
		"E4_chSn06_bs02"
	};

	/// <summary>
	/// Loaded only for a half or full lock, so index 0 is never used.
	/// </summary>
	public static string[] g_Mark_Locked =
	{
		"",
		"E4_Lock01",
		"E4_Lock02",
		"E4_Lock03",
		"E4_Lock04",
		"E4_Lock05"
	};

	public static string[] g_Name_UnLocked =
	{
		"E4_Msch01",
		"E4_Msch02",
		"E4_Msch03",
		"E4_Msch04",
		"E4_Msch05",
		"E4_Msch06"
	};

	public static string[] g_Name_HalfLocked =
	{
		"",
		"E4_Msch12",
		"E4_Msch13",
		"E4_Msch14",
		"E4_Msch15",
		"E4_Msch16"
	};

	public static string g_Name_FullLocked = "E4_Msch99";

	/// <summary>
	/// Row 0 fills ChtPrmSt_text_1 and row 1 fills ChtPrmSt_text_2, with one column per character
	/// index.
	/// </summary>
	public static string[,] g_Senpou =
	{
		{ "横歩取り","角換わり","四間飛車","ひねり飛車","矢倉","中飛車" },
		{ "森下システム","藤井システム","相掛かり","居飛車穴熊","居飛車","三間飛車" }
	};

	public int m_nPairCharSelect;
	/// <summary>
	/// Adds AnimationSolver where it is missing, because Initialize and the fade methods call it.
	/// The focus marker also gets SetFocus1, but only when it is first added.
	/// </summary>
	void Start()
	{
		if (transform.GetComponent<AnimationSolver>() == null)
		{
			gameObject.AddComponent<AnimationSolver>();
		}
		if (ChtPrm.GetComponent<AnimationSolver>() == null)
		{
			ChtPrm.AddComponent<AnimationSolver>();
		}
		if (E2_chSn.GetComponent<AnimationSolver>() == null)
		{
			E2_chSn.AddComponent<AnimationSolver>();
		}
		if (pairButton[CHARA_BTN_COUNT].GetComponent<AnimationSolver>() == null)
		{
			pairButton[CHARA_BTN_COUNT].AddComponent<AnimationSolver>();
			pairButton[CHARA_BTN_COUNT].GetComponent<AnimationSolver>().SetFocus1();
		}
	}

	public void OnInitWindow()
	{
		UpdateButtons();
	}

	private void UpdateButtons()
	{
		// Example: a stored value of 3 makes buttons 0–3 use unlocked images and buttons 4–6
		// locked ones. A value of 0 or below is treated as 1, so buttons 0 and 1 are always
		// unlocked.
		int nLocked = Global.g_userInfo.GetPairLocked();
		if(nLocked < 1) nLocked = 1;
		for(int i = 0; i < nLocked + 1; i++)
		{
			pairButton[i].GetComponent<UITexture>().mainTexture = Resources.Load("UI/E1/" + g_Char_UnLocked[i]) as Texture;
		}
		for(int i = nLocked + 1; i < CHARA_BTN_COUNT; i++)
		{
			pairButton[i].GetComponent<UITexture>().mainTexture = Resources.Load("UI/E1/" + g_Char_Locked[i]) as Texture;
		}
	}

	/// <summary>
	/// Loads the stored choice and redraws everything, then sets alpha to 0 and runs zero-length
	/// fades so the tab starts hidden before FadeInAnim runs.
	/// </summary>
	public void Initialize()
	{
		m_nPairCharSelect = Global.g_userInfo.GetPairChara();
		normalRoot.GetComponent<UIWidget>().alpha = 1;
		SetFocus();
		UpdateButtons();
		ShowSelectedPlayerInfo();
		ShowMyInfo();
		transform.GetComponent<UIWidget>().alpha = 0f;
		transform.GetComponent<AnimationSolver>().FadeIn(0f, 0f, 0f, 0f);
		ChtPrm.GetComponent<AnimationSolver>().FadeIn(0f, 0f, 1f, 1f, Vector3.one * 0.8f, Vector3.one * 0.8f);
		E2_chSn.GetComponent<AnimationSolver>().FadeIn(0f, 0f, 1f, 1f, Vector3.one * 0.8f, Vector3.one * 0.8f);

	}
	public void SetFocus()
	{
		// Moves the marker to the midpoint of buttons sel and sel+1. For example, sel 5 averages
		// buttons 5 and 6, the last pair, which is why the selection stops at 5.
		Vector3 pos = pairButton [m_nPairCharSelect].transform.position + pairButton [m_nPairCharSelect+1].transform.position;
		pos /= 2;
		Debug.Log ("Character Pos :" + pos);
		pairButton [CHARA_BTN_COUNT].transform.position = pos;
	}

	public void ShowSelectedPlayerInfo()
	{
		// A negative value means playable. A value of 0 means the next character to unlock, shown
		// with half-locked art and the lock mark. A positive value means fully locked and uses the
		// shared name image.
		int locked = LockedStatus(m_nPairCharSelect);
		if(locked < 0)
		{
			chracterObj.GetComponent<UITexture>().mainTexture =
				Resources.Load("UI/E1/" + g_Pair_UnLocked[m_nPairCharSelect]) as Texture;
			lockObj.GetComponent<UIWidget>().alpha = 0;
			ChtPrm.transform.Find("ChtPrm_1/Ch_Name").GetComponent<UITexture>().mainTexture
				= Resources.Load("UI/E1/" + g_Name_UnLocked[m_nPairCharSelect]) as Texture;
		}
		else if(locked == 0)
		{
			chracterObj.GetComponent<UITexture>().mainTexture =
				Resources.Load("UI/E1/" + g_Pair_HalfLocked[m_nPairCharSelect]) as Texture;
			lockObj.GetComponent<UITexture>().mainTexture =
				Resources.Load("UI/E1/" + g_Mark_Locked[m_nPairCharSelect]) as Texture;
			lockObj.GetComponent<UIWidget>().alpha = 1;
			ChtPrm.transform.Find("ChtPrm_1/Ch_Name").GetComponent<UITexture>().mainTexture
				= Resources.Load("UI/E1/" + g_Name_HalfLocked[m_nPairCharSelect]) as Texture;
		}
		else
		{
			chracterObj.GetComponent<UITexture>().mainTexture =
				Resources.Load("UI/E1/" + g_Pair_FullLocked[m_nPairCharSelect]) as Texture;
			lockObj.GetComponent<UITexture>().mainTexture =
				Resources.Load("UI/E1/" + g_Mark_Locked[m_nPairCharSelect]) as Texture;
			lockObj.GetComponent<UIWidget>().alpha = 1;
			ChtPrm.transform.Find("ChtPrm_1/Ch_Name").GetComponent<UITexture>().mainTexture
				= Resources.Load("UI/E1/" + g_Name_FullLocked) as Texture;
		}
		// Shows stars 1 through sel+1: selecting index 2 enables stars 1–3 and hides stars 4–6.
		for(int i = 0; i < 6; i++)
		{
			if(i <= m_nPairCharSelect)
			{
				ChtPrm.transform.Find("ChtPrm_1/ChtPrmStar_" + (i+1).ToString()).GetComponent<UITexture>().enabled = true;
			}
			else
			{
				ChtPrm.transform.Find("ChtPrm_1/ChtPrmStar_" + (i+1).ToString()).GetComponent<UITexture>().enabled = false;
			}
		}
		ChtPrm.transform.Find("ChtPrm_1/ChtPrmSt_text_1").GetComponent<UILabel>().text = g_Senpou[0, m_nPairCharSelect];
		ChtPrm.transform.Find("ChtPrm_1/ChtPrmSt_text_2").GetComponent<UILabel>().text = g_Senpou[1, m_nPairCharSelect];
	}

	public void ShowMyInfo()
	{
		// {0:D4} zero-pads the count to four digits, so 7 becomes 0007.
		ChtPrm.transform.Find("ChtPrm_2/ChtScoreWin_text").GetComponent<UILabel>().text =
			string.Format("{0:D4}", Global.g_userInfo.GetPairWin(m_nPairCharSelect));
		ChtPrm.transform.Find("ChtPrm_2/ChtScoreLose_text").GetComponent<UILabel>().text =
			string.Format("{0:D4}", Global.g_userInfo.GetPairLose(m_nPairCharSelect));
		ChtPrm.transform.Find("ChtPrm_2/ChtScoreDw_text").GetComponent<UILabel>().text =
			string.Format("{0:D4}", Global.g_userInfo.GetPairDraw(m_nPairCharSelect));
	}

	/// <summary>
	/// Returns true when the yes/no box was opened, so callers stop. Keys on both this tab and
	/// PairSettingWnd stay off until OnClick_MessageControl receives an answer for message 1001.
	/// </summary>
	public bool CheckPauseData()
	{
		if (GameEngine.IsPauseData(0) == 1)
		{
			isEnableKey = false;
			PairSettingWnd.Instance.EnableKey(false);
			MessageControl.OnShowWindow(IDS_MSG_PAUSE_PAIR,
				(int)MessageControl.PRESET_INDEX.YESNO, 1001, this, -1, false);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Keys come on after a 0.5 s coroutine delay only when no pause box opened; otherwise the
	/// box's answer turns them back on.
	/// </summary>
	public void OnShowWindow()
	{
		Initialize();
		FadeInAnim();
		if (!CheckPauseData())
		{
			PairSettingWnd.Instance.EnableKey(true);
			StartCoroutine(ChangeLockState());
		}
	}

	private IEnumerator ChangeLockState()
	{
		yield return new WaitForSeconds(0.5f);
		isEnableKey = true;
	}

	/// <summary>
	/// Turns keys off at once; after 0.33 s, HidePanel sets the alpha of this widget and of its
	/// first child to 0.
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

	private void FadeInAnim()
	{
		transform.GetComponent<AnimationSolver>().FadeIn(0.5f, 0.5f, 0f, 1f);
		ChtPrm.GetComponent<AnimationSolver>().FadeIn(0f, 1f, 1f, 1f, Vector3.one * 0.8f, Vector3.one);
		E2_chSn.GetComponent<AnimationSolver>().FadeIn(0f, 1f, 1f, 1f, Vector3.one * 0.8f, Vector3.one);
	}
	private void FadeOutAnim()
	{
		// Skips the fades while this object is inactive.
		if (!gameObject.activeSelf)
		{
			return;
		}
		// Starts the fade from the current alpha, so a partly shown panel does not jump to full
		// before fading out.
		float falpha = transform.GetComponent<UIWidget>().alpha;
		transform.GetComponent<AnimationSolver>().FadeOut(0f, 0.3f, falpha, 0f);
		ChtPrm.GetComponent<AnimationSolver>().FadeOut(0f, 0.3f, 1f, 1f, Vector3.one, Vector3.one * 0.8f);
		E2_chSn.GetComponent<AnimationSolver>().FadeOut(0f, 0.3f, 1f, 1f, Vector3.one, Vector3.one * 0.8f);
	}

	private IEnumerator HidePanel (float delay)
	{
		yield return new WaitForSeconds(delay);
		transform.GetComponent<UIWidget>().alpha = 0;
		transform.GetChild (0).GetComponent<UIWidget>().alpha = 0;
	}

	/// <summary>
	/// Returns the index minus the stored lock count, with the count clamped to at least 1. Example
	/// with a count of 3: index 2 gives -1 (open), 3 gives 0 (half), and 4 gives 1 (full).
	/// </summary>
	public int LockedStatus( int nChara )
	{
		int nLocked = Global.g_userInfo.GetPairLocked();
		if(nLocked < 1) nLocked = 1;
		return nChara - nLocked;
	}

	/// <summary>
	/// Maps button names to indices. An unmatched name keeps the current index but still plays the
	/// sound, refreshes the view and saves.
	/// </summary>
	public void OnCommand(string objName)
	{
		if (!isEnableKey) return;
		switch (objName)
		{
		case "chSn01_Pair":
			m_nPairCharSelect = 0;
			break;
		case "chSn02_Pair":
			m_nPairCharSelect = 1;
			break;
		case "chSn03_Pair":
			m_nPairCharSelect = 2;
			break;
		case "chSn04_Pair":
			m_nPairCharSelect = 3;
			break;
		case "chSn05_Pair":
			m_nPairCharSelect = 4;
			break;
		case "chSn06_Pair":
			m_nPairCharSelect = 5;
			break;
		case "chSn07_Pair":
			m_nPairCharSelect = 5;
			break;
		}
		SoundManager.m_pYomiSound.PlaySE (Game.GameEngine.WSD_SE_SYOGI_SET);
		SetFocus();
		ShowSelectedPlayerInfo();
		ShowMyInfo();
		Global.g_userInfo.SetPairChara(m_nPairCharSelect);
	}

	void Update()
	{
		if (!isEnableKey) return;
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
			// Left wraps from 0 to 5 and right wraps from 5 to 0, so the cursor cycles through the
			// six characters. Each move is saved at once.
			if(m_nPairCharSelect <= 0)
			{
				m_nPairCharSelect = 5;
			}
			else m_nPairCharSelect--;
			Global.g_userInfo.SetPairChara(m_nPairCharSelect);
			SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_CURSOR);

			SetFocus();
			ShowSelectedPlayerInfo();
			ShowMyInfo();
			break;
		case KEYS.RIGHT:
		case KEYS.ALT_RIGHT:
			if(m_nPairCharSelect >= 5)
			{
				m_nPairCharSelect = 0;
			}
			else m_nPairCharSelect++;
			Global.g_userInfo.SetPairChara(m_nPairCharSelect);
			SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_CURSOR);

			SetFocus();
			ShowSelectedPlayerInfo();
			ShowMyInfo();
			break;
		case KEYS.A:
		case KEYS.ALT_A:
			// A locked choice only plays the refusal sound. PairSettingWnd.OnCommand repeats the
			// lock and pause checks before starting.
			if (LockedStatus(m_nPairCharSelect) >= 0)
			{
				SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_NO);
				break;
			}
			SoundManager.m_pYomiSound.PlaySE (Game.GameEngine.WSD_SE_SYOGI_SET);
			if (!CheckPauseData())
			{
				SetFocus();
				ShowSelectedPlayerInfo();
				ShowMyInfo();
				Global.g_userInfo.SetPairChara(m_nPairCharSelect);
				// Keys are turned off after handing over the start command.
				transform.parent.GetComponent<PairSettingWnd>().OnCommand("btnStart");
				isEnableKey = false;
			}
			break;
		}
	}

	/// <summary>
	/// Inverse of GotoGame's PAIR_LEVELS[index + 1] mapping: searches slots 1–6 and returns the
	/// slot minus 1, or 0 when no slot matches.
	/// </summary>
	int getCharaFromCpuLevel(int nLevel)
	{
		int ret = 0;
		for (int i = 1; i <= 6; i++ )
		{
			if(Global.PAIR_LEVELS[i] == nLevel)
			{
				ret = i - 1;
				break;
			}
		}
		return ret;
	}

	public void OnClick_MessageControl(int messageID, int btnIndex)
	{
		if (messageID == 1001)
		{
			switch (btnIndex)
			{
			// Yes restores the paused game and sets continue mode. It then re-derives the selected
			// character from the restored CPU level, saves, refreshes the option and player views,
			// and closes this window while switching to the game window.
			case 0:
				// OKボタンをクリック.
				GameEngine.ImportPauseData(0);
				GameEngine.ExportGlobalInfos();
				SoundManager.m_pYomiSound.StopBGM();
				Global.g_userInfo.SetGameMode(Global.GAME_MODE.GAME_MODE_PAIR_CONT);
				int nLevel = getCharaFromCpuLevel(Global.g_playRule.GetCpuLevel());
				Global.g_userInfo.SetPairChara(nLevel);
				ShogiSaveData.g_shogiSaveData.SaveSysData();
				OptionTab.ME.UpdateUIToSettingValue (true);
				PlayerInfoRootControl.ME.UpdateValueToSetting ();
				PairSettingWnd.Instance.MyDestroy (0, (int)ShogiWndMgr.APP_WND_ID.APP_WND_GAME);
				GameRes.g_GameRes.StartCoroutine (GameRes.g_GameRes.CloseGameObjectWithoutWatch (PairSettingWnd.Instance.gameObject));
				break;
			// Cancel only restores input on the tab and on the window; nothing else changes.
			case 1:
				// キャンセルボタンをクリック.
				isEnableKey = true;
				PairSettingWnd.Instance.EnableKey(true);
				break;
			}
		}
	}
}
