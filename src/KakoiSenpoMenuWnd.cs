/*
 * Runs a menu window that lists 15 entries on three pages of five buttons and, once an entry is
 * chosen, a detail view with its name, comment and one or more board pictures loaded from
 * Resources under UI/DC1/. The static g_nKakoiSenpoSelect switches between list mode (0) and
 * detail mode (1). g_nKakoiID holds the current entry and is saved through Global on every move,
 * so the window reopens on it. Touch commands reach OnCommand and keys reach OnKeyPress, which
 * often forwards to OnCommand; both depend on isEnableKey. OnInitWindow sets start poses and the
 * entry, OnShowWindow plays the entrance, and MyDestroy fades out and hands over to another
 * window.
 */
using UnityEngine;
using System.Collections;

public class KakoiSenpoMenuWnd : KeyEventHandler
{
	/// <summary>
	/// Input gate. It stays false until ChangeLockState runs half a second after OnShowWindow, and
	/// is set false again when leaving for the main menu, so Update and OnCommand drop presses
	/// during the entrance and exit animations.
	/// </summary>
	private bool isEnableKey = false;

	public string[] sz_room_explain = {
		"将棋教室は初めてですね。では、教室の仲間を紹介します。",
		"知りたいことはありますか？ 教室のみんなで説明します。"
	};

	/// <summary>
	/// Buttons per page. Page and slot come from g_nKakoiID by division and remainder, e.g. entry
	/// 12 is page 2, slot 2.
	/// </summary>
	private const int KAKOI_ITEM_COUNT = 5;

	/// <summary>
	/// 0 while the button list is shown, 1 after SelectKakoiSenpo opens the detail view. It is
	/// static, so it persists beyond one instance, and it decides what each key and command does.
	/// </summary>
	public static int g_nKakoiSenpoSelect = 0;

	/// <summary>
	/// Entry index across all pages, kept 0 to 14 by every navigation path here and used to index
	/// each per-entry table below.
	/// </summary>
	public static int g_nKakoiID = 0;
	/// <summary>
	/// Column of szBoardNames_DC1_Wnd shown for the current entry, kept below that entry's count in
	/// nItemCount_DC1_Wnd.
	/// </summary>
	public static int g_nSenpoID = 0;

	public GameObject[] m_btnMenus = new GameObject[KAKOI_ITEM_COUNT];
	public GameObject m_btnPageUp;
	public GameObject m_btnPageDown;
	public GameObject m_btnB;
	public GameObject menuRoot;
	public GameObject dispTitle;
	public GameObject boardObj;

	public GameObject m_btnForward;
	public GameObject m_btnNext;
	public GameObject m_btnNextSample;
	public GameObject menuCommentObj;
	public GameObject Comment_NameObj;
	public GameObject Comment_StrObj;
	public GameObject fadeBlack;

	public int m_nPageCount = 3;
	public int m_nPageIndex = 0;
	public int m_nSelectedItem = 0;
	/// <summary>
	/// Button texture per entry, indexed by page * 5 + slot; the detail view also uses it as the
	/// entry's name image.
	/// </summary>
	private string[] szButtonNames_DC1_Wnd = {
		"DC1_btn_01", "DC1_btn_02", "DC1_btn_03", "DC1_btn_04", "DC1_btn_05", 
		"DC1_btn_06", "DC1_btn_07", "DC1_btn_08", "DC1_btn_09", "DC1_btn_10", 
		"DC1_btn_11", "DC1_btn_12", "DC1_btn_13", "DC1_btn_14", "DC1_btn_15" };

	/// <summary>
	/// Number of board pictures per entry. Each value equals the count of non-empty names in the
	/// same row of szBoardNames_DC1_Wnd, so cycling g_nSenpoID below it never reaches an empty
	/// name; a value of 1 hides the next-sample button.
	/// </summary>
	private int[] nItemCount_DC1_Wnd = {
		1, 1, 1, 2, 3,
		1, 3, 3, 5, 2,
		4, 1, 1, 1, 1 };

	/// <summary>
	/// Board pictures as 15 rows by 6 columns; GetLength(0) gives 15, the wrap and clamp limit for
	/// entry navigation.
	/// </summary>
	private string[,] szBoardNames_DC1_Wnd = { 
		{ "DC1_Koma_pic_01_01", "", "", "", "", "" },
		{ "DC1_Koma_pic_02_01", "", "", "", "", "" },
		{ "DC1_Koma_pic_03_01", "", "", "", "", "" },

		{ "DC1_Koma_pic_04_01", "DC1_Koma_pic_04_02", "", "", "", "" },
		{ "DC1_Koma_pic_05_01", "DC1_Koma_pic_05_02", "DC1_Koma_pic_05_03", "", "", "" },
		{ "DC1_Koma_pic_06_01", "", "", "", "", "" },

		{ "DC1_Koma_pic_07_01", "DC1_Koma_pic_07_02", "DC1_Koma_pic_07_03", "", "", "" },
		{ "DC1_Koma_pic_08_01", "DC1_Koma_pic_08_02", "DC1_Koma_pic_08_03", "", "", "" },
		{ "DC1_Koma_pic_09_01", "DC1_Koma_pic_09_02", "DC1_Koma_pic_09_03", "DC1_Koma_pic_09_04", "DC1_Koma_pic_09_05", "" },
		{ "DC1_Koma_pic_10_01", "DC1_Koma_pic_10_02", "", "", "", "" },

		{ "DC1_Koma_pic_11_01", "DC1_Koma_pic_11_02", "DC1_Koma_pic_11_03", "DC1_Koma_pic_11_04", "", "" },

		{ "DC1_Koma_pic_12_01", "", "", "", "", "" },
		{ "DC1_Koma_pic_13_01", "", "", "", "", "" },
		{ "DC1_Koma_pic_14_01", "", "", "", "", "" },
		{ "DC1_Koma_pic_15_01", "", "", "", "", "" }
		};

	/// <summary>
	/// Comment texture per entry, in the same order as the button names.
	/// </summary>
	private string[] szCommentNames_DC1_Wnd = {
		"DC1_text_01", "DC1_text_02", "DC1_text_03", "DC1_text_04", "DC1_text_05", 
		"DC1_text_06", "DC1_text_07", "DC1_text_08", "DC1_text_09", "DC1_text_10", 
		"DC1_text_11", "DC1_text_12", "DC1_text_13", "DC1_text_14", "DC1_text_15" };

	/// <summary>
	/// Set in Awake to the most recently awakened instance.
	/// </summary>
	public static KakoiSenpoMenuWnd Instance;
	void Awake()
	{
		Instance = this;

		// Each animated object gets an AnimationSolver if it lacks one, so the later SetInit and
		// FadeIn calls always find the component.
		if (dispTitle.GetComponent<AnimationSolver>() == null)
		{
			dispTitle.AddComponent<AnimationSolver>();
		}
		if (m_btnPageUp.GetComponent<AnimationSolver>() == null)
		{
			m_btnPageUp.AddComponent<AnimationSolver>();
		}
		if (m_btnPageDown.GetComponent<AnimationSolver>() == null)
		{
			m_btnPageDown.AddComponent<AnimationSolver>();
		}
		if (boardObj.GetComponent<AnimationSolver>() == null)
		{
			boardObj.AddComponent<AnimationSolver>();
		}
		if (menuRoot.GetComponent<AnimationSolver>() == null)
		{
			menuRoot.AddComponent<AnimationSolver>();
		}

		for (int i = 0; i < KAKOI_ITEM_COUNT; i++)
		{
			if (m_btnMenus[i].GetComponent<AnimationSolver>() == null)
			{
				m_btnMenus[i].AddComponent<AnimationSolver>();
			}
		}

		if (m_btnB.GetComponent<AnimationSolver>() == null)
		{
			m_btnB.AddComponent<AnimationSolver>();
		}
		if (m_btnForward.GetComponent<AnimationSolver>() == null)
		{
			m_btnForward.AddComponent<AnimationSolver>();
		}
		if (m_btnNext.GetComponent<AnimationSolver>() == null)
		{
			m_btnNext.AddComponent<AnimationSolver>();
		}
		if (m_btnNextSample.GetComponent<AnimationSolver>() == null)
		{
			m_btnNextSample.AddComponent<AnimationSolver>();
		}
		if (fadeBlack.GetComponent<AnimationSolver>() == null)
		{
			fadeBlack.AddComponent<AnimationSolver>();
		}

		// With negative task and window ids, HidePanel only deactivates the object after 0.33 s,
		// without switching windows.
		StartCoroutine(HidePanel(0.33f, -1, -1));
	}

	/// <summary>
	/// Removes leftover tweens from every button, from its first child and from that child's first
	/// child (alpha only), so new animations start clean. It then focuses only the button at
	/// m_nSelectedItem. Each button needs those children or GetChild throws.
	/// </summary>
	public void SetBtnInitStatus()
	{
		for (int i = 0; i < KAKOI_ITEM_COUNT; i++)
		{
			if (m_btnMenus[i].GetComponent<TweenPosition>() != null)
			{
				Destroy(m_btnMenus[i].GetComponent<TweenPosition>());
			}
			if (m_btnMenus[i].GetComponent<TweenScale>() != null)
			{
				Destroy(m_btnMenus[i].GetComponent<TweenScale>());
			}
			if (m_btnMenus[i].GetComponent<TweenAlpha>() != null)
			{
				Destroy(m_btnMenus[i].GetComponent<TweenAlpha>());
			}
			
			if (m_btnMenus[i].transform.GetChild(0).gameObject.GetComponent<TweenPosition>() != null)
			{
				Destroy(m_btnMenus[i].transform.GetChild(0).gameObject.GetComponent<TweenPosition>());
			}
			if (m_btnMenus[i].transform.GetChild(0).gameObject.GetComponent<TweenScale>() != null)
			{
				Destroy(m_btnMenus[i].transform.GetChild(0).gameObject.GetComponent<TweenScale>());
			}
			if (m_btnMenus[i].transform.GetChild(0).gameObject.GetComponent<TweenAlpha>() != null)
			{
				Destroy(m_btnMenus[i].transform.GetChild(0).gameObject.GetComponent<TweenAlpha>());
			}
			if (m_btnMenus[i].transform.GetChild(0).gameObject.transform.GetChild(0).gameObject.GetComponent<TweenAlpha>() != null)
			{
				Destroy(m_btnMenus[i].transform.GetChild(0).gameObject.transform.GetChild(0).gameObject.GetComponent<TweenAlpha>());
			}
		}
		for (int i = 0; i < KAKOI_ITEM_COUNT; i++)
		{
			if (i == m_nSelectedItem)
			{
				m_btnMenus[i].GetComponent<KakoiSenpoMenuItem>().SetFocus(true);
			}
			else
			{
				m_btnMenus[i].GetComponent<KakoiSenpoMenuItem>().SetFocus(false);
			}
		}
	}

	/// <summary>
	/// Strips position, alpha and scale tweens from the title and the B button.
	/// </summary>
	public void DestroyBeforeAnimation()
	{
		if (dispTitle.GetComponent<TweenPosition>() != null)
		{
			Destroy(dispTitle.GetComponent<TweenPosition>());
		}
		if (dispTitle.GetComponent<TweenAlpha>() != null)
		{
			Destroy(dispTitle.GetComponent<TweenAlpha>());
		}
		if (dispTitle.GetComponent<TweenScale>() != null)
		{
			Destroy(dispTitle.GetComponent<TweenScale>());
		}
		if (m_btnB.GetComponent<TweenPosition>() != null)
		{
			Destroy(m_btnB.GetComponent<TweenPosition>());
		}
		if (m_btnB.GetComponent<TweenAlpha>() != null)
		{
			Destroy(m_btnB.GetComponent<TweenAlpha>());
		}
		if (m_btnB.GetComponent<TweenScale>() != null)
		{
			Destroy(m_btnB.GetComponent<TweenScale>());
		}
	}

	/// <summary>
	/// Starts the entrance at once and, in a separate coroutine, unlocks input 0.5 s later.
	/// </summary>
	public void OnShowWindow()
	{
		StartCoroutine(FadeInAnim(0.0f));
		StartCoroutine(ChangeLockState());
	}

	/// <summary>
	/// Restores the saved entry and puts the title, board, list root and buttons in their start
	/// poses before the entrance animation runs.
	/// </summary>
	public void OnInitWindow()
	{
		SoundManager.m_pYomiSound.PlayBGM(Game.GameEngine.WSD_BGM_TITLE);
		g_nKakoiSenpoSelect = 0;

		g_nKakoiID = Global.GetKaokoiSenpoItemNo();

		m_nPageIndex = g_nKakoiID / KAKOI_ITEM_COUNT;
		m_nSelectedItem = g_nKakoiID % KAKOI_ITEM_COUNT;

		dispTitle.GetComponent<AnimationSolver>().SetInit(new Vector3(100.0f, 0.0f, 0.0f), 0.0f);
		boardObj.GetComponent<AnimationSolver>().SetInit(new Vector3(457.0f, 0.0f, 0.0f), 0.0f);
		menuRoot.GetComponent<AnimationSolver>().SetInit(new Vector3(-920.0f, 0.0f, 0.0f), 0.0f, Vector3.one);

		// All five buttons start stacked at the first slot's position. FadeInAnim then slides them
		// to y 232, 102, -28, -158 and -288, 130 units apart.
		m_btnMenus[0].GetComponent<AnimationSolver>().SetInit(new Vector3(420.0f, 232.0f, 0.0f), 1.0f, Vector3.one);
		m_btnMenus[1].GetComponent<AnimationSolver>().SetInit(new Vector3(420.0f, 232.0f, 0.0f), 1.0f, Vector3.one);
		m_btnMenus[2].GetComponent<AnimationSolver>().SetInit(new Vector3(420.0f, 232.0f, 0.0f), 1.0f, Vector3.one);
		m_btnMenus[3].GetComponent<AnimationSolver>().SetInit(new Vector3(420.0f, 232.0f, 0.0f), 1.0f, Vector3.one);
		m_btnMenus[4].GetComponent<AnimationSolver>().SetInit(new Vector3(420.0f, 232.0f, 0.0f), 1.0f, Vector3.one);
		
		m_btnB.GetComponent<AnimationSolver>().SetInit(new Vector3(-700.0f, -488.0f, 0.0f), 0.0f, Vector3.one);

		SetBtnInitStatus();
		InitMenu(g_nKakoiID);
	}

	/// <summary>
	/// Derives page and slot from an entry number, moves focus, and refreshes the page's button
	/// images and marks. Example: entry 7 gives page 1, slot 2.
	/// </summary>
	public void InitMenu(int selectedItemNum)
	{
		m_nPageIndex = selectedItemNum / KAKOI_ITEM_COUNT;
		m_nSelectedItem = selectedItemNum % KAKOI_ITEM_COUNT;

		for (int i = 0; i < KAKOI_ITEM_COUNT; i++)
		{
			if (i == m_nSelectedItem)
			{
				m_btnMenus[i].GetComponent<KakoiSenpoMenuItem>().SetFocus(true);
			}
			else
			{
				m_btnMenus[i].GetComponent<KakoiSenpoMenuItem>().SetFocus(false);
			}
		}
		SetPageButtonText(m_nPageIndex);

		// Only in list mode does it reset to the first picture and show the board of g_nKakoiID;
		// in detail mode SelectNewKakoiSenpo and btnNextSample own the board.
		if (g_nKakoiSenpoSelect == 0)
		{
			g_nSenpoID = 0;
			DisplayKakoiSenpoBoard(g_nKakoiID, g_nSenpoID);
		}
	}

	/// <summary>
	/// For each of the five slots, loads the button image for entry pageIndex * 5 + slot. It shows
	/// that button's Mark child only when the user's history value for the entry is non-zero.
	/// </summary>
	public void SetPageButtonText(int pageIndex)
	{
		for (int iBtnIndex = 0; iBtnIndex < KAKOI_ITEM_COUNT; iBtnIndex++)
		{
			m_btnMenus[iBtnIndex].GetComponent<KakoiSenpoMenuItem>().menuBtnText.GetComponent<UITexture>().mainTexture = Resources.Load("UI/DC1/" + szButtonNames_DC1_Wnd[pageIndex * KAKOI_ITEM_COUNT + iBtnIndex]) as Texture;

			int nId = (pageIndex * KAKOI_ITEM_COUNT + iBtnIndex);
			// Type 0 entries are looked up with GetKakoiID and GetKakoiHistory, all others with
			// GetSenpoID and GetSenpoHistory. A negative id skips the lookup, leaving hisVal 0 and
			// the mark hidden.
			int nKakoiSenpoType = GetKakoSenpoType(nId);
			int hisVal = 0;
			int kakoiSenpoId = 0;

			if(nKakoiSenpoType == 0)
			{
				kakoiSenpoId = GetKakoiID(nId);
				if(kakoiSenpoId >= 0)
				{
					hisVal = Global.g_userInfo.GetKakoiHistory(kakoiSenpoId);
				}
			}
			else
			{
				kakoiSenpoId = GetSenpoID(nId);
				if (kakoiSenpoId >= 0)
				{
					hisVal = Global.g_userInfo.GetSenpoHistory(kakoiSenpoId);
				}
			}

			if(hisVal == 0)
			{
				m_btnMenus[iBtnIndex].transform.Find("Mark").gameObject.SetActive(false);
			}
			else
			{
				m_btnMenus[iBtnIndex].transform.Find("Mark").gameObject.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Keeps keys locked while the entrance animation plays.
	/// </summary>
	IEnumerator ChangeLockState()
	{
		yield return new WaitForSeconds(0.5f);
		isEnableKey = true;
	}

	public void MyDestroy(int nTaskID, int nNextWnd)
	{
		FadeoutAnim(nTaskID, nNextWnd);
	}

	/// <summary>
	/// Makes the panel opaque, then fades in the title, board and list root and spreads the buttons
	/// from the top slot. The B button rises 20 units, from y -488 to -468.
	/// </summary>
	IEnumerator FadeInAnim(float delay)
	{
		yield return new WaitForSeconds(delay);

		transform.GetComponent<UIPanel>().alpha = 1;

		dispTitle.GetComponent<AnimationSolver>().FadeIn(0.33f, 0.33f, new Vector3(100.0f, 0.0f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), 0.0f, 1.0f);
		boardObj.GetComponent<AnimationSolver>().FadeIn(0.66f, 0.16f, new Vector3(457.0f, 0.0f, 0.0f), new Vector3(457.0f, 0.0f, 0.0f), 1.0f, 1.0f);
		menuRoot.GetComponent<AnimationSolver>().FadeIn(0.66f, 0.16f, 0.0f, 1.0f);

		m_btnMenus[0].GetComponent<AnimationSolver>().FadeIn(0.0f, 0.66f, new Vector3(420.0f, 232.0f, 0.0f), new Vector3(420.0f, 232.0f, 0.0f), 1.0f, 1.0f);
		m_btnMenus[1].GetComponent<AnimationSolver>().FadeIn(0.0f, 0.66f, new Vector3(420.0f, 232.0f, 0.0f), new Vector3(420.0f, 102.0f, 0.0f), 1.0f, 1.0f);
		m_btnMenus[2].GetComponent<AnimationSolver>().FadeIn(0.0f, 0.66f, new Vector3(420.0f, 232.0f, 0.0f), new Vector3(420.0f, -28.0f, 0.0f), 1.0f, 1.0f);
		m_btnMenus[3].GetComponent<AnimationSolver>().FadeIn(0.0f, 0.66f, new Vector3(420.0f, 232.0f, 0.0f), new Vector3(420.0f, -158.0f, 0.0f), 1.0f, 1.0f);
		m_btnMenus[4].GetComponent<AnimationSolver>().FadeIn(0.0f, 0.66f, new Vector3(420.0f, 232.0f, 0.0f), new Vector3(420.0f, -288.0f, 0.0f), 1.0f, 1.0f);

		m_btnB.GetComponent<AnimationSolver>().FadeIn(0.5f, 0.4f, new Vector3(-700.0f, -488.0f, 0.0f), new Vector3(-700.0f, -468.0f, 0.0f), 0.0f, 1.0f);
	}

	/// <summary>
	/// Fades out the title, board and B button, plus the list root or the detail panel, whichever
	/// matches the current mode, growing it to 1.15 scale. HidePanel then switches windows after
	/// 0.33 s.
	/// </summary>
	void FadeoutAnim(int nTaskID, int nNextWnd)
	{
		dispTitle.GetComponent<AnimationSolver>().FadeIn(0.0f, 0.3f, Vector3.zero, new Vector3(0.0f, 20.0f, 0.0f), 1.0f, 0.0f);
		boardObj.GetComponent<AnimationSolver>().FadeIn(0.0f, 0.3f, new Vector3(457.0f, 0.0f, 0.0f), new Vector3(457.0f, 0.0f, 0.0f), 1.0f, 0.0f);

		if (g_nKakoiSenpoSelect == 0) {
			menuRoot.GetComponent<AnimationSolver> ().FadeIn (0.0f, 0.3f, 1.0f, 0.0f, Vector3.one, Vector3.one * 1.15f);
		} else {
			menuCommentObj.GetComponent<AnimationSolver> ().FadeIn (0.0f, 0.3f, 1.0f, 0.0f, Vector3.one, Vector3.one * 1.15f);
		}

		m_btnB.GetComponent<AnimationSolver>().FadeIn(0.0f, 0.3f, 1.0f, 0.0f);

		StartCoroutine(HidePanel(0.33f, nTaskID, nNextWnd));
	}

	/// <summary>
	/// After the delay, switches windows only when both ids are non-negative, then waits another
	/// 0.2 s. It deactivates this object and resets the panel alpha to 1 so the next showing starts
	/// opaque.
	/// </summary>
	IEnumerator HidePanel(float delay, int nTaskID = -1, int nWnd = -1)
	{
		yield return new WaitForSeconds(delay);
		if (nTaskID >= 0 && nWnd >= 0)
		{
			ShogiWndMgr.Instance.SwitchWindow(nTaskID, nWnd);
			yield return new WaitForSeconds(0.2f);
		}

		gameObject.SetActive(false);
		transform.GetComponent<UIPanel>().alpha = 1;
	}

	/// <summary>
	/// Handles named commands from buttons and from OnKeyPress; does nothing while input is locked.
	/// </summary>
	public void OnCommand(string cmd)
	{
		if(!isEnableKey)
		{
			return;
		}

		switch (cmd)
		{
			case "PageArrowU":
				if (g_nKakoiSenpoSelect == 0)
				{
					SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_CURSOR);
					MenuBtnArrowUAnim();

					// Previous page, wrapping the first page to the last while keeping the slot:
					// entry 2 becomes 12, entry 7 becomes 2.
					if (g_nKakoiID < KAKOI_ITEM_COUNT)
					{
						g_nKakoiID += KAKOI_ITEM_COUNT * 2;
					}
					else
					{
						g_nKakoiID -= KAKOI_ITEM_COUNT;
					}

					Global.SetKaokoiSenpoItemNo(g_nKakoiID);

					InitMenu(g_nKakoiID);
				}
				break;
			case "PageArrowD":
				if (g_nKakoiSenpoSelect == 0)
				{
					SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_CURSOR);
					MenuBtnArrowDAnim();

					// Next page, wrapping back: entry 12 becomes 2, entry 3 becomes 8.
					if (g_nKakoiID >= KAKOI_ITEM_COUNT * 2)
					{
						g_nKakoiID -= KAKOI_ITEM_COUNT * 2;
					}
					else
					{
						g_nKakoiID += KAKOI_ITEM_COUNT;
					}

					Global.SetKaokoiSenpoItemNo(g_nKakoiID);

					InitMenu(g_nKakoiID);
				}
				break;

			case "btnB":
				if (g_nKakoiSenpoSelect == 0)
				{
					SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_CANCEL);
					// Leaves for the main menu. Locking keys keeps further commands from running
					// during the fade-out.
					MyDestroy(1, (int)ShogiWndMgr.APP_WND_ID.APP_WND_MAINMENU);
					isEnableKey = false;
				}
				else
				{
					SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_CANCEL);
					// In detail mode B returns to the list instead of leaving.
					UnSelectKakoiSenpo();
				}
				break;

			case "MenuBtn_1":
			case "MenuBtn_2":
			case "MenuBtn_3":
			case "MenuBtn_4":
			case "MenuBtn_5":
				if (g_nKakoiSenpoSelect == 0)
				{
					SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_SET);
					// The text after the 8-character prefix "MenuBtn_" is the 1-based slot, so
					// "MenuBtn_3" gives slot 2, which on page 1 is entry 7.
					m_nSelectedItem = int.Parse(cmd.Substring(8)) - 1;
					g_nKakoiID = m_nSelectedItem + (m_nPageIndex * KAKOI_ITEM_COUNT);
					Global.SetKaokoiSenpoItemNo(g_nKakoiID);
					SelectKakoiSenpo();
				}
				break;

			case "ForwardArrowU":
				if (g_nKakoiSenpoSelect != 0)
				{
					SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_CURSOR);
					MenuCommentArrowUAnim();

					// Previous entry across all 15, wrapping 0 to 14, unlike the clamped UP key in
					// list mode.
					if (g_nKakoiID <= 0)
					{
						g_nKakoiID = szBoardNames_DC1_Wnd.GetLength(0) - 1;
					}
					else
					{
						g_nKakoiID -= 1;
					}

					Global.SetKaokoiSenpoItemNo(g_nKakoiID);

					SelectNewKakoiSenpo();
				}
				break;

			case "NextArrowD":
				if (g_nKakoiSenpoSelect != 0)
				{
					SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_CURSOR);
					MenuCommentArrowDAnim();

					// Next entry, wrapping 14 back to 0.
					if (g_nKakoiID >= szBoardNames_DC1_Wnd.GetLength(0) - 1)
					{
						g_nKakoiID = 0;
					}
					else
					{
						g_nKakoiID += 1;
					}

					Global.SetKaokoiSenpoItemNo(g_nKakoiID);

					SelectNewKakoiSenpo();
				}
				break;

			case "btnNextSample":
				// Only for entries with several pictures. It cycles the sample index, e.g. entry 8
				// has 5 pictures, so 0, 1, 2, 3, 4, then back to 0.
				if (nItemCount_DC1_Wnd[g_nKakoiID] > 1 && g_nKakoiSenpoSelect != 0)
				{
					SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_SET);
					if (g_nSenpoID >= nItemCount_DC1_Wnd[g_nKakoiID] - 1)
					{
						g_nSenpoID = 0;
					}
					else
					{
						g_nSenpoID += 1;
					}
					DisplayKakoiSenpoBoard(g_nKakoiID, g_nSenpoID);
				}
				break;
		}
	}

	public void EnableKey(bool enable)
	{
		isEnableKey = enable;
	}

	/// <summary>
	/// Polls keys only while input is unlocked and the panel alpha is not 0.
	/// </summary>
	void Update()
	{
		if(!isEnableKey)
		{
			return;
		}

		if(gameObject.GetComponent<UIPanel>().alpha == 0)
		{
			return;
		}

		CheckKeyEvent();
	}

	public override void OnKeyHold(KEYS key, int nController)
	{
	}

	public override void OnKeyPress(KEYS key, int nController)
	{
		switch (key)
		{
			case KEYS.UP:
			case KEYS.ALT_UP:
				if (g_nKakoiSenpoSelect == 0)
				{
					SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_CURSOR);
					// Moves up one entry, clamped at 0 with no wrap. At the top the cursor sound
					// still plays and the entry is saved, but InitMenu is skipped.
					if (g_nKakoiID <= 0)
					{
						g_nKakoiID = 0;
						Global.SetKaokoiSenpoItemNo(g_nKakoiID);
						break;
					}
					else
					{
						g_nKakoiID -= 1;
					}
					Global.SetKaokoiSenpoItemNo(g_nKakoiID);

					InitMenu(g_nKakoiID);
				}
				break;
			case KEYS.DOWN:
			case KEYS.ALT_DOWN:
				if (g_nKakoiSenpoSelect == 0)
				{
					SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_CURSOR);
					// Down one entry, clamped at 14. Crossing a page edge, e.g. 4 to 5, turns the
					// page because InitMenu recomputes page and slot.
					if (g_nKakoiID >= szBoardNames_DC1_Wnd.GetLength(0) - 1)
					{
						g_nKakoiID = szBoardNames_DC1_Wnd.GetLength(0) - 1;
						Global.SetKaokoiSenpoItemNo(g_nKakoiID);
						break;
					}
					else
					{
						g_nKakoiID += 1;
					}

					Global.SetKaokoiSenpoItemNo(g_nKakoiID);
					InitMenu(g_nKakoiID);
				}
				break;
			// L and R turn pages in list mode and step to the previous or next entry in detail
			// mode.
			case KEYS.L:
				if (g_nKakoiSenpoSelect == 0)
				{
					OnCommand("PageArrowU");
				}
				else
				{
					OnCommand("ForwardArrowU");
				}
				break;
			case KEYS.R:
				if (g_nKakoiSenpoSelect == 0)
				{
					OnCommand("PageArrowD");
				}
				else
				{
					OnCommand("NextArrowD");
				}
				break;
			case KEYS.B:
			case KEYS.ALT_B:
				OnCommand("btnB");
				break;
			case KEYS.A:
			case KEYS.ALT_A:
				// Refreshes list state for the focused entry, then switches to the detail view.
				if (g_nKakoiSenpoSelect == 0)
				{
					SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_SET);
					Global.SetKaokoiSenpoItemNo(g_nKakoiID);

					InitMenu(g_nKakoiID);
					SelectKakoiSenpo();
				}
				break;
			// X cycles sample pictures, only in detail mode.
			case KEYS.X:
				if (g_nKakoiSenpoSelect != 0)
				{
					OnCommand("btnNextSample");
				}
				break;

		}
	}

	/// <summary>
	/// Nudges the page-up arrow from y -48 to -32 and back in two 0.083 s steps, the second
	/// starting 0.083 s after the first.
	/// </summary>
	void MenuBtnArrowUAnim()
	{
		m_btnPageUp.GetComponent<AnimationSolver>().FadeIn(0.0f, 0.083333336f, new Vector3(0.0f, -48.0f, 0.0f), new Vector3(0.0f, -32.0f, 0.0f), 1.0f, 1.0f);
		m_btnPageUp.GetComponent<AnimationSolver>().FadeIn(0.083333336f, 0.083333336f, new Vector3(0.0f, -32.0f, 0.0f), new Vector3(0.0f, -48.0f, 0.0f), 1.0f, 1.0f);
	}

	/// <summary>
	/// The same nudge for the page-down arrow, mirrored between y 48 and 32.
	/// </summary>
	void MenuBtnArrowDAnim()
	{
		m_btnPageDown.GetComponent<AnimationSolver>().FadeIn(0.0f, 0.083333336f, new Vector3(0.0f, 48.0f, 0.0f), new Vector3(0.0f, 32.0f, 0.0f), 1.0f, 1.0f);
		m_btnPageDown.GetComponent<AnimationSolver>().FadeIn(0.083333336f, 0.083333336f, new Vector3(0.0f, 32.0f, 0.0f), new Vector3(0.0f, 48.0f, 0.0f), 1.0f, 1.0f);
	}

	/// <summary>
	/// Enters detail mode: hides the list root, shows the comment panel and loads the current
	/// entry.
	/// </summary>
	public void SelectKakoiSenpo()
	{
		g_nKakoiSenpoSelect = 1;

		menuRoot.SetActive(false);
		menuCommentObj.SetActive(true);
		SelectNewKakoiSenpo();
		
	}

	public void UnSelectKakoiSenpo()
	{
		// Does nothing when already in list mode.
		if (g_nKakoiSenpoSelect == 0)
		{
			return;
		}

		g_nKakoiSenpoSelect = 0;

		menuRoot.SetActive(true);
		menuCommentObj.SetActive(false);
		InitMenu(g_nKakoiID);
	}

	/// <summary>
	/// Loads the detail view for g_nKakoiID. It restarts at the first picture and sets the name and
	/// comment images. The history mark uses the same type lookup as SetPageButtonText. The
	/// next-sample button shows only when the entry has more than one picture.
	/// </summary>
	void SelectNewKakoiSenpo()
	{
		g_nSenpoID = 0;
		Comment_NameObj.GetComponent<UITexture>().mainTexture = Resources.Load("UI/DC1/" + szButtonNames_DC1_Wnd[g_nKakoiID]) as Texture;
		Comment_StrObj.GetComponent<UITexture>().mainTexture = Resources.Load("UI/DC1/" + szCommentNames_DC1_Wnd[g_nKakoiID]) as Texture;

		int nKakoiSenpoType = GetKakoSenpoType(g_nKakoiID);
		int hisVal = 0;
		int kakoiSenpoId = 0;

		if (nKakoiSenpoType == 0)
		{
			kakoiSenpoId = GetKakoiID(g_nKakoiID);
			if (kakoiSenpoId >= 0)
			{
				hisVal = Global.g_userInfo.GetKakoiHistory(kakoiSenpoId);
			}
		}
		else
		{
			kakoiSenpoId = GetSenpoID(g_nKakoiID);
			if (kakoiSenpoId >= 0)
			{
				hisVal = Global.g_userInfo.GetSenpoHistory(kakoiSenpoId);
			}
		}

		if (hisVal == 0)
		{
			Comment_NameObj.transform.Find("Mark").gameObject.SetActive(false);
		}
		else
		{
			Comment_NameObj.transform.Find("Mark").gameObject.SetActive(true);
		}

		DisplayKakoiSenpoBoard(g_nKakoiID, g_nSenpoID);

		if (nItemCount_DC1_Wnd[g_nKakoiID] > 1)
		{
			m_btnNextSample.SetActive(true);
		}
		else
		{
			m_btnNextSample.SetActive(false);
		}
	}


	/// <summary>
	/// A negative argument loads the DC1_Koma_pic_00_01 image. Otherwise nKakoiID must be below 15
	/// and nSenpoID below 6, the table's size.
	/// </summary>
	public void DisplayKakoiSenpoBoard(int nKakoiID, int nSenpoID)
	{
		if (nKakoiID < 0 || nSenpoID < 0)
		{
			boardObj.GetComponent<UITexture>().mainTexture = Resources.Load("UI/DC1/DC1_Koma_pic_00_01") as Texture;
		}
		else
		{
			boardObj.GetComponent<UITexture>().mainTexture = Resources.Load("UI/DC1/" + szBoardNames_DC1_Wnd[nKakoiID, nSenpoID]) as Texture;
		}
	}

	/// <summary>
	/// The forward and next arrows get the same bounce as the page arrows.
	/// </summary>
	void MenuCommentArrowUAnim()
	{
		m_btnForward.GetComponent<AnimationSolver>().FadeIn(0.0f, 0.083333336f, new Vector3(0.0f, -48.0f, 0.0f), new Vector3(0.0f, -32.0f, 0.0f), 1.0f, 1.0f);
		m_btnForward.GetComponent<AnimationSolver>().FadeIn(0.083333336f, 0.083333336f, new Vector3(0.0f, -32.0f, 0.0f), new Vector3(0.0f, -48.0f, 0.0f), 1.0f, 1.0f);
	}

	void MenuCommentArrowDAnim()
	{
		m_btnNext.GetComponent<AnimationSolver>().FadeIn(0.0f, 0.083333336f, new Vector3(0.0f, 48.0f, 0.0f), new Vector3(0.0f, 32.0f, 0.0f), 1.0f, 1.0f);
		m_btnNext.GetComponent<AnimationSolver>().FadeIn(0.083333336f, 0.083333336f, new Vector3(0.0f, 32.0f, 0.0f), new Vector3(0.0f, 48.0f, 0.0f), 1.0f, 1.0f);
	}

	/// <summary>
	/// Splits the 15 entries into two groups: 4, 5, 6, 8, 9, 10 and 14 give 0, and the other eight
	/// give 1. Any id outside 0 to 14 falls to the default 0.
	/// </summary>
	int GetKakoSenpoType(int nID)
	{
		int nRetVal = 0;

		if (nID == 4 || nID == 5 || nID == 6 || nID == 8 || nID == 9 || nID == 10 || nID == 14)
		{
			nRetVal = 0;
		}
		else if (nID == 0 || nID == 1 || nID == 2 || nID == 3 || nID == 7 || nID == 11 || nID == 12 || nID == 13)
		{
			nRetVal = 1;
		}

		return nRetVal;
	}

	/// <summary>
	/// Maps the type-0 entries to consecutive history ids 0 to 6, e.g. entry 8 to 3; any other
	/// entry gives -1.
	/// </summary>
	int GetKakoiID(int nID)
	{
		if (nID == 4)
		{
			return 0;
		}
		else if (nID == 5)
		{
			return 1;
		}
		else if (nID == 6)
		{
			return 2;
		}
		else if (nID == 8)
		{
			return 3;
		}
		else if (nID == 9)
		{
			return 4;
		}
		else if (nID == 10)
		{
			return 5;
		}
		else if (nID == 14)
		{
			return 6;
		}

		return -1;
	}

	/// <summary>
	/// Maps the type-1 entries to history ids 0 to 7, e.g. entry 11 to 5; any other entry gives -1.
	/// </summary>
	int GetSenpoID(int nID)
	{
		if (nID == 0)
		{
			return 0;
		}
		else if (nID == 1)
		{
			return 1;
		}
		else if (nID == 2)
		{
			return 2;
		}
		else if (nID == 3)
		{
			return 3;
		}
		else if (nID == 7)
		{
			return 4;
		}
		else if (nID == 11)
		{
			return 5;
		}
		else if (nID == 12)
		{
			return 6;
		}
		else if (nID == 13)
		{
			return 7;
		}

		return -1;
	}
}
