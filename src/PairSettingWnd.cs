/*
 * Runs the pair setting window that hosts PairCharTab. Awake registers the static Instance and
 * hides the panel after 0.33 s. OnShowWindow starts the music, resets and fades in the title and
 * the B, start and story buttons, and shows the tab. Clicks, key presses and the tab all go
 * through OnCommand, which refuses locked characters, defers to the tab's pause check, then leaves
 * for the main menu or the game by way of MyDestroy. isEnableKey gates both clicks and keys, and
 * EnableKey sets it here and on the tab together.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class PairSettingWnd : KeyEventHandler
{
	private bool isEnableKey = false;
	private const string AUTOSAVE_TITLE =
		"このアニメーションの表示中はオートセーブを行っています。\n" +
		"データが破損する可能性がありますので、\n" +
		"電源を切らないようにしてください。";
	/// <summary>
	/// Set in Awake. PairCharTab reaches the window through it to toggle keys and to close it.
	/// </summary>
	public static PairSettingWnd Instance;

	public GameObject pairCharTab;
	public GameObject m_btnStart;
	public GameObject m_btnB;
	public GameObject m_btnStory;
	public GameObject[] dispTitles;
	public GameObject dispTitle_1;
	public GameObject fadeBlack;

	/// <summary>
	/// Adds AnimationSolver where it is missing, because every fade below calls it.
	/// </summary>
	void Awake()
	{
		Instance = this;
		if (m_btnStart.GetComponent<AnimationSolver>() == null)
		{
			m_btnStart.AddComponent<AnimationSolver>();
		}
		if (m_btnB.GetComponent<AnimationSolver>() == null)
		{
			m_btnB.AddComponent<AnimationSolver>();
		}
		if (m_btnStory.GetComponent<AnimationSolver>() == null)
		{
			m_btnStory.AddComponent<AnimationSolver>();
		}
		for (int i = 0; i < dispTitles.Length; i++)
		{
			if (dispTitles[i].GetComponent<AnimationSolver>() == null)
			{
				dispTitles[i].AddComponent<AnimationSolver>();
			}
		}
		if (dispTitle_1.GetComponent<AnimationSolver>() == null)
		{
			dispTitle_1.AddComponent<AnimationSolver>();
		}
		if (fadeBlack.GetComponent<AnimationSolver>() == null)
		{
			fadeBlack.AddComponent<AnimationSolver>();
		}

		// Task and window ids of -1 make HidePanel skip SwitchWindow and just hide and deactivate
		// the panel.
		StartCoroutine(HidePanel (0.33f,-1,-1));
	}

	void Start()
	{
		OnInitWindow();
	}

	/// <summary>
	/// Zero-length fades with equal start and end positions place the buttons and title at their
	/// starting offsets. FadeInAnim then moves them, for example btnB from y -502 to -482.
	/// </summary>
	public void OnInitWindow()
	{
		m_btnB.GetComponent<AnimationSolver>().FadeIn(0f, 0f,
			new Vector3(-700f, -502f, 0f), new Vector3(-700f, -502f, 0f), 0f, 0f);
		m_btnStart.GetComponent<AnimationSolver>().FadeIn(0f, 0f,
			new Vector3(700f, -502f, 0f), new Vector3(700f, -502f, 0f), 0f, 0f);
		m_btnStory.GetComponent<AnimationSolver>().FadeIn(0f, 0f,
			new Vector3(0f, -502f, 0f), new Vector3(0f, -502f, 0f), 0f, 0f);
		dispTitle_1.GetComponent<AnimationSolver>().FadeIn(0f, 0f,
			new Vector3 (100f, 0f, 0f), new Vector3 (100f, 0f, 0f), 0f, 0f);
		pairCharTab.GetComponent<PairCharTab>().OnInitWindow();
	}

	/// <summary>
	/// Removes tween components left on the title. HidePanel calls it before deactivating the
	/// panel.
	/// </summary>
	public void DestroyBeforeAnimation()
	{
		if (dispTitle_1.GetComponent<TweenPosition>() != null) 
		{
			UnityEngine.Object.Destroy (dispTitle_1.GetComponent<TweenPosition> ());
		}
		if (dispTitle_1.GetComponent<TweenAlpha>() != null) 
		{
			UnityEngine.Object.Destroy (dispTitle_1.GetComponent<TweenAlpha> ());
		}
		if (dispTitle_1.GetComponent<TweenScale>() != null) 
		{
			UnityEngine.Object.Destroy(dispTitle_1.GetComponent<TweenScale>());
		}
	}

	/// <summary>
	/// Positions are reset before the tab is shown, and the tab's OnShowWindow may open the pause
	/// box and turn keys off.
	/// </summary>
	public void OnShowWindow()
	{
		SoundManager.m_pYomiSound.PlayBGM(Game.GameEngine.WSD_BGM_SETTING);

		SetTitle();
		OnInitWindow();
		pairCharTab.GetComponent<PairCharTab>().SetBtnInitStatus();
		pairCharTab.GetComponent<PairCharTab>().OnShowWindow();
		transform.GetComponent<UIPanel>().alpha = 1.0f;
		FadeInAnim();
	}
	private IEnumerator ChangeLockState()
	{
		yield return new WaitForSeconds(0.5f);
		isEnableKey = true;
	}
	public bool isAutoSave(){return false;}

	public void SetTitle()
	{
		transform.Find("DispTitle/DispTitleText_2").GetComponent<UITexture>().alpha = 1.0f;
	}
	private void FadeInAnim()
	{
		dispTitle_1.GetComponent<AnimationSolver>().FadeIn(0.33f, 0.33f,
			new Vector3 (100f, 0f, 0f), new Vector3 (0f, 0f, 0f), 0f, 1f);

		m_btnB.GetComponent<AnimationSolver>().FadeIn(0.5f, 0.4f,
			new Vector3(-700f, -502f, 0f), new Vector3(-700f, -482f, 0f), 0f, 1f);
		m_btnStart.GetComponent<AnimationSolver>().FadeIn(0.5f, 0.4f,
			new Vector3(700f, -502f, 0f), new Vector3(700f, -482f, 0f), 0f, 1f);
		m_btnStory.GetComponent<AnimationSolver>().FadeIn(0.5f, 0.4f,
			new Vector3(0f, -502f, 0f), new Vector3(0f, -482f, 0f), 0f, 1f);
	}
	/// <summary>
	/// The fades run for 0.3 s, and HidePanel waits 0.33 s, so it starts after them.
	/// </summary>
	private void FadeOutAnim(int nTaskID,int nNextWnd)
	{
		dispTitle_1.GetComponent<AnimationSolver>().FadeOut(0f, 0.3f,
			new Vector3 (0f, 0f, 0f), new Vector3 (0f, 20f, 0f), 1f, 0f);
		m_btnB.GetComponent<AnimationSolver>().FadeOut(0f, 0.3f, 1f, 0f);
		m_btnStart.GetComponent<AnimationSolver>().FadeOut(0f, 0.3f, 1f, 0f);
		m_btnStory.GetComponent<AnimationSolver>().FadeOut(0f, 0.3f, 1f, 0f);
		StartCoroutine (HidePanel(0.33f,nTaskID,nNextWnd));
	}

	/// <summary>
	/// When both ids are non-negative, it switches windows first and waits another 0.2 s. The
	/// object is deactivated last in every case.
	/// </summary>
	private IEnumerator HidePanel(float delay,int nTaskID = -1,int nWnd=-1)
	{
		yield return new WaitForSeconds(delay);
		if (nTaskID >= 0 && nWnd >= 0) 
		{
			ShogiWndMgr.Instance.SwitchWindow (nTaskID, nWnd);
			yield return new WaitForSeconds (0.2f);
		}
		DestroyBeforeAnimation();
		GetComponent<UIPanel>().alpha = 0f;
		gameObject.SetActive (false);
	}
	public void MyDestroy(int nTaskID,int nNextWnd)
	{
		isEnableKey = false;
		pairCharTab.GetComponent<PairCharTab> ().MyDestroy ();
		FadeOutAnim(nTaskID,nNextWnd);
	}

	/// <summary>
	/// Applies the same formula as PairCharTab.LockedStatus to the tab's current selection; a
	/// negative result means playable.
	/// </summary>
	public int LockedStatus()
	{
		int a = Global.g_userInfo.GetPairLocked();
		if(a < 1) a = 1;
		return pairCharTab.GetComponent<PairCharTab>().m_nPairCharSelect - a;
	}

	private void GotoEventRoot()
	{
		SoundManager.m_pYomiSound.PlaySE (Game.GameEngine.WSD_SE_SYOGI_SET);
		ShogiSaveData.g_shogiSaveData.SaveSysData();

		MyDestroy(9, (int)ShogiWndMgr.APP_WND_ID.APP_WND_GAME);
	}

	/// <summary>
	/// Resets the pair rule set (CPU level 0, first player 2, all time fields 0) and makes it the
	/// active play rule. GotoGame must call this before setting nCpuLevel, since it zeroes that
	/// field.
	/// </summary>
	private void SetparamsToRuleSetInfo()
	{
		Global.g_ruleSetInfo.ruleset_pair.nCpuLevel = 0;
		Global.g_ruleSetInfo.ruleset_pair.nFirstPlayer = 2;
		Global.g_ruleSetInfo.ruleset_pair.nTeaihatsu = 0;
		Global.g_ruleSetInfo.ruleset_pair.n1PHaveTime = 0;
		Global.g_ruleSetInfo.ruleset_pair.n1PBoyomi = 0;
		Global.g_ruleSetInfo.ruleset_pair.n1PTimeCount = 0;
		Global.g_ruleSetInfo.ruleset_pair.n2PHaveTime = 0;
		Global.g_ruleSetInfo.ruleset_pair.n2PBoyomi = 0;
		Global.g_ruleSetInfo.ruleset_pair.n2PTimeCount = 0;
		Global.g_playRule = Global.g_ruleSetInfo.ruleset_pair;
	}

	private void GotoGame()
	{
		Global.g_userInfo.SetGameMode(Global.GAME_MODE.GAME_MODE_PAIR_NEW);
		SetparamsToRuleSetInfo();
		// Clamps the character to 0–5 and reads PAIR_LEVELS slots 1–6; for example, character 2
		// uses PAIR_LEVELS[3].
		int nLevel = Global.g_userInfo.GetPairChara();
		if(nLevel < 0) nLevel = 0;
		if(nLevel >= 6) nLevel = 5;
		Global.g_playRule.nCpuLevel = Global.PAIR_LEVELS[nLevel+1];


		MyDestroy(0, (int)ShogiWndMgr.APP_WND_ID.APP_WND_GAME);
	}
	public void OnCommand(string objName)
	{
		if (!isEnableKey) return;
		switch (objName)
		{
		case "btnB":
			SoundManager.m_pYomiSound.PlaySE (Game.GameEngine.WSD_SE_SYOGI_CANCEL);
			MyDestroy(1, (int)ShogiWndMgr.APP_WND_ID.APP_WND_MAINMENU);
			break;
		case "btnStart":
			// A locked character gets the refusal sound. If pause data exists, the tab's box opens
			// and the command stops here.
			if (LockedStatus() >= 0)
			{
				SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_NO);
				break;
			}
			if (pairCharTab.GetComponent<PairCharTab>().CheckPauseData())
				break;
			SoundManager.m_pYomiSound.PlaySE (Game.GameEngine.WSD_SE_SYOGI_SET);
			int nPairCh = pairCharTab.GetComponent<PairCharTab>().m_nPairCharSelect;
			Global.g_userInfo.SetPairChara(nPairCh);
			// With at least one win against this character the game starts directly; otherwise the
			// start goes through GotoEventRoot.
			if(Global.g_userInfo.GetPairWin(nPairCh) > 0)
			{
				GotoGame();
				break;
			}
			GotoEventRoot();
			break;

		case "btnStory":
			if (LockedStatus() >= 0)
			{
				SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_NO);
				break;
			}
			if (pairCharTab.GetComponent<PairCharTab>().CheckPauseData())
				break;
			Global.g_userInfo.SetPairChara(pairCharTab.GetComponent<PairCharTab>().m_nPairCharSelect);
			// Sets the engine's story flag before taking the GotoEventRoot path.
			Game.GameEngine.m_bPairStoryGame = true;
			GotoEventRoot();
			break;
		}
	}

	/// <summary>
	/// Keeps this window and the tab in step, since the pause box and its answers toggle both.
	/// </summary>
	public void EnableKey(bool enable)
	{
		isEnableKey = enable;
		pairCharTab.GetComponent<PairCharTab>().isEnableKey = enable;
	}
	public bool IsEnableKey()
	{
		return isEnableKey;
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
		switch(key)
		{
		case KEYS.X:
			// The click animation plays only for an unlocked choice. OnCommand still runs and
			// gives the refusal sound when the choice is locked.
			if (LockedStatus() < 0) 
			{
				m_btnStory.GetComponent<AnimationSolver> ().ClickCmdButton ();
			}
			OnCommand("btnStory");
			break;
		case KEYS.B:
		case KEYS.ALT_B:
			// B always animates, because leaving for the main menu has no lock check.
			m_btnB.GetComponent<AnimationSolver> ().ClickCmdButton ();
			OnCommand("btnB");
			break;
		case KEYS.A:
		case KEYS.ALT_A:
			if (LockedStatus() < 0) 
			{
				m_btnStart.GetComponent<AnimationSolver> ().ClickCmdButton ();
			}
			OnCommand("btnStart");
			break;
		}
	}

	public void PlayCursorAudio()
	{
		SoundManager.m_pYomiSound.PlaySE (Game.GameEngine.WSD_SE_SYOGI_CURSOR);
	}
}
