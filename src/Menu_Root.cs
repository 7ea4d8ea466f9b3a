/*
 * Runs an in-game pause menu with six buttons, which can be clicked or driven by keys; OnCommand
 * tells them apart by object name. One of three OnInitWindow variants resets the panel, sets
 * menuType, picks textures for buttons 1 and 2, and unlocks keys after 0.3 s. OnCommand locks
 * input, records the index, plays the click animation and calls a Proc method. That method sets
 * needEnableKey and starts a HidePanel coroutine, which fades the panel, strips its animation
 * components, and then either deactivates the menu or opens a confirmation dialog. The dialog
 * answer comes back through OnClick_MessageControl, keyed by message IDs 1001 to 1007.
 */
using System.Collections;
using Game;
using UnityEngine;

public class Menu_Root : KeyEventHandler, MessageControlEvent
{
	/// <summary>
	/// Gates key polling in Update. ChangeLockState sets it true after the opening delay; it is set
	/// false while a command or dialog is pending.
	/// </summary>
	public bool isEnableKey;

	/// <summary>
	/// Index into menuBtns of the focused button. UP/DOWN wrap it within 0..5, and OnCommand sets
	/// it to the index of the activated button.
	/// </summary>
	private int idx;

	public GameObject[] menuBtns;

	/// <summary>
	/// Read by DeActiveMenu to decide whether global key input is handed back to GameRes. OnCommand
	/// defaults it to true, and the Proc methods override it before the hide coroutine finishes.
	/// </summary>
	private bool needEnableKey = true;

	private string _path;

	/// <summary>
	/// Set to 1, 2 or 3 by OnInitWindow, OnInitWindowForKifuInput or OnInitWindowForDojo; the
	/// Surrender and SaveKifu paths branch on it.
	/// </summary>
	private int menuType;

	public GameObject dojoObj;

	public GameObject pairObj;

	public GameObject ratingObj;

	/// <summary>
	/// Blocks a second OnCommand until the menu is initialised again; only Awake and the
	/// OnInitWindow variants clear it.
	/// </summary>
	private bool buttonPressed;

	private void Awake()
	{
		AddCompnent();
		SetButtonPressed(false);
	}

	public void StopYomiage()
	{
		int pStatus = 0;
		// The spoken move reading is stopped only when the library status is 1.
		if (GameExtern.ShogiDXLib.DoSS_GetStatus(ref pStatus) == 1)
		{
			ShogiYomiage.Instance.YomiAgeSoundStop();
		}
	}

	public void OnInitWindow()
	{
		AddCompnent();
		StopYomiage();
		base.gameObject.GetComponent<AnimationSolver>().SetInit(1f);
		GameObject[] array = menuBtns;
		foreach (GameObject gameObject in array)
		{
			gameObject.GetComponent<AnimationSolver>().SetInit(1f);
		}
		UpdateBtnFocus();
		// Keys stay locked for 0.3 s; ChangeLockState then enables menu keys and disables GameRes
		// keys, so only the menu reacts.
		StartCoroutine(ChangeLockState());
		menuType = 1;
		SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_MENUOPEN);
		int pStatus = 0;
		// Status 2 and status 1 give button 1 different textures; any other status leaves its
		// previous texture. The texture name later selects the surrender behaviour, so these loads
		// drive logic as well as looks.
		switch (GameExtern.ShogiDXLib.DoSS_GetStatus(ref pStatus))
		{
		case 2:
			menuBtns[1].GetComponent<UITexture>().mainTexture = Resources.Load<Texture>("UI/I1/I1_menuBtn_2");
			break;
		case 1:
			menuBtns[1].GetComponent<UITexture>().mainTexture = Resources.Load<Texture>("UI/I1/I1_menuBtn_8");
			break;
		}
		menuBtns[2].GetComponent<UITexture>().mainTexture = Resources.Load<Texture>("UI/I1/I1_menuBtn_3");
		GameRes.g_GameRes.SetGameWndId(GameRes.GAME_WND_ID.GAME_WND_MENU);
		SetButtonPressed(false);
	}

	/// <summary>
	/// Same sequence as OnInitWindow, but with menuType 2 and the _10/_9 textures for button 1,
	/// which route Surrender to ending or restarting record input.
	/// </summary>
	public void OnInitWindowForKifuInput()
	{
		AddCompnent();
		StopYomiage();
		base.gameObject.GetComponent<AnimationSolver>().SetInit(1f);
		GameObject[] array = menuBtns;
		foreach (GameObject gameObject in array)
		{
			gameObject.GetComponent<AnimationSolver>().SetInit(1f);
		}
		UpdateBtnFocus();
		StartCoroutine(ChangeLockState());
		menuType = 2;
		SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_MENUOPEN);
		int pStatus = 0;
		switch (GameExtern.ShogiDXLib.DoSS_GetStatus(ref pStatus))
		{
		case 2:
			menuBtns[1].GetComponent<UITexture>().mainTexture = Resources.Load<Texture>("UI/I1/I1_menuBtn_10");
			break;
		case 1:
			menuBtns[1].GetComponent<UITexture>().mainTexture = Resources.Load<Texture>("UI/I1/I1_menuBtn_9");
			break;
		}
		menuBtns[2].GetComponent<UITexture>().mainTexture = Resources.Load<Texture>("UI/I1/I1_menuBtn_3");
		GameRes.g_GameRes.SetGameWndId(GameRes.GAME_WND_ID.GAME_WND_MENU);
		SetButtonPressed(false);
	}

	/// <summary>
	/// Dojo variant: menuType 3 with no status check, so button 1 always gets _2 (surrender
	/// confirmation). Button 2 gets _7, and menuType 3 makes SaveKifu ask to suspend the game
	/// instead of saving.
	/// </summary>
	public void OnInitWindowForDojo()
	{
		AddCompnent();
		StopYomiage();
		base.gameObject.GetComponent<AnimationSolver>().SetInit(1f);
		GameObject[] array = menuBtns;
		foreach (GameObject gameObject in array)
		{
			gameObject.GetComponent<AnimationSolver>().SetInit(1f);
		}
		UpdateBtnFocus();
		StartCoroutine(ChangeLockState());
		menuType = 3;
		SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_MENUOPEN);
		menuBtns[1].GetComponent<UITexture>().mainTexture = Resources.Load<Texture>("UI/I1/I1_menuBtn_2");
		menuBtns[2].GetComponent<UITexture>().mainTexture = Resources.Load<Texture>("UI/I1/I1_menuBtn_7");
		GameRes.g_GameRes.SetGameWndId(GameRes.GAME_WND_ID.GAME_WND_MENU);
		SetButtonPressed(false);
	}

	/// <summary>
	/// Gives focus to exactly the button at idx and removes it from every other button.
	/// </summary>
	private void UpdateBtnFocus()
	{
		for (int i = 0; i < menuBtns.Length; i++)
		{
			if (i == idx)
			{
				menuBtns[i].GetComponent<AnimationSolver>().SetFocus();
			}
			else
			{
				menuBtns[i].GetComponent<AnimationSolver>().LooseFocus();
			}
		}
	}

	private void EnableKey(bool enable)
	{
		isEnableKey = enable;
	}

	private void SetButtonPressed(bool bPress)
	{
		buttonPressed = bPress;
	}

	/// <summary>
	/// Runs after the 0.3 s delay; see the OnInitWindow variants.
	/// </summary>
	private IEnumerator ChangeLockState()
	{
		yield return new WaitForSeconds(0.3f);
		EnableKey(true);
		GameRes.g_GameRes.EnableKey(false);
	}

	public void ShowReplayComfirmWnd()
	{
		EnableKey(false);
		GameRes.g_GameRes.EnableKey(false);
		// The reply arrives in OnClick_MessageControl as message 1007, with three possible button
		// indices.
		MessageControl.OnShowWindow("対局を再開します。対局設定を変更しますか？", (int)MessageControl.PRESET_INDEX.YESNOCANCEL, 1007, this);
	}

	private void ClickObj(GameObject obj, bool removeMenu = true)
	{
		// Clears focus on every button first, so only the clicked button's animation shows.
		for (int i = 0; i < menuBtns.Length; i++)
		{
			menuBtns[i].GetComponent<AnimationSolver>().LooseFocus();
		}
		obj.GetComponent<AnimationSolver>().On_Click();
	}

	/// <summary>
	/// Adds AnimationSolver only where it is missing, so repeated calls from Awake and each init
	/// are harmless. Every later GetComponent&lt;AnimationSolver&gt; call depends on this.
	/// </summary>
	private void AddCompnent()
	{
		if (base.gameObject.GetComponent<AnimationSolver>() == null)
		{
			base.gameObject.AddComponent<AnimationSolver>();
		}
		GameObject[] array = menuBtns;
		foreach (GameObject gameObject in array)
		{
			if (gameObject.GetComponent<AnimationSolver>() == null)
			{
				gameObject.AddComponent<AnimationSolver>();
			}
		}
	}

	/// <summary>
	/// Destroys tween and AnimationSolver components on the panel and on every button. The next
	/// init's AddCompnent recreates the AnimationSolvers.
	/// </summary>
	private void RemoveComponent(GameObject obj)
	{
		if (base.gameObject.GetComponent<TweenPosition>() != null)
		{
			UnityEngine.Object.Destroy(base.gameObject.GetComponent<TweenPosition>());
		}
		if (base.gameObject.GetComponent<TweenAlpha>() != null)
		{
			UnityEngine.Object.Destroy(base.gameObject.GetComponent<TweenAlpha>());
		}
		if (base.gameObject.GetComponent<TweenScale>() != null)
		{
			UnityEngine.Object.Destroy(base.gameObject.GetComponent<TweenScale>());
		}
		if (base.gameObject.GetComponent<AnimationSolver>() != null)
		{
			UnityEngine.Object.Destroy(base.gameObject.GetComponent<AnimationSolver>());
		}
		GameObject[] array = menuBtns;
		foreach (GameObject gameObject in array)
		{
			if (gameObject.GetComponent<TweenPosition>() != null)
			{
				UnityEngine.Object.Destroy(gameObject.GetComponent<TweenPosition>());
			}
			if (gameObject.GetComponent<TweenAlpha>() != null)
			{
				UnityEngine.Object.Destroy(gameObject.GetComponent<TweenAlpha>());
			}
			if (gameObject.GetComponent<TweenScale>() != null)
			{
				UnityEngine.Object.Destroy(gameObject.GetComponent<TweenScale>());
			}
			if (gameObject.GetComponent<AnimationSolver>() != null)
			{
				UnityEngine.Object.Destroy(gameObject.GetComponent<AnimationSolver>());
			}
		}
	}

	private void DeActiveMenu()
	{
		// The object is hidden first. GameRes keys come back only if needEnableKey is still true,
		// and the window id is cleared either way.
		base.gameObject.SetActive(value: false);
		if (needEnableKey)
		{
			GameRes.g_GameRes.EnableKey(true);
		}
		GameRes.g_GameRes.SetGameWndId(GameRes.GAME_WND_ID.GAME_WND_NONE);
	}

	/// <summary>
	/// Timeline shared by every HidePanel coroutine: wait delay (0.3 s from the Proc methods), fade
	/// for 0.2 s, wait 0.25 s, stop animations and strip components. It then sets panel alpha to 0
	/// but button alphas to 1, so the next opening starts with visible buttons. yield return 0
	/// waits one frame before the final action, about 0.55 s after the click.
	/// </summary>
	private IEnumerator HidePanel_MenuBtn_Resume(float delay)
	{
		yield return new WaitForSeconds(delay);
		base.gameObject.GetComponent<AnimationSolver>().FadeIn(0f, 0.2f, 1f, 0f);
		yield return new WaitForSeconds(0.25f);
		base.gameObject.GetComponent<AnimationSolver>().StopAllAnims();
		RemoveComponent(menuBtns[0]);
		base.transform.GetComponent<UIPanel>().alpha = 0f;
		for (int i = 0; i < menuBtns.Length; i++)
		{
			menuBtns[i].GetComponent<UITexture>().alpha = 1f;
		}
		yield return 0;
		DeActiveMenu();
	}

	private void Proc_MenuBtn_Resume()
	{
		needEnableKey = true;
		StartCoroutine(HidePanel_MenuBtn_Resume(0.3f));
	}

	private IEnumerator HidePanel_MenuBtn_Surrender(float delay)
	{
		yield return new WaitForSeconds(delay);
		base.gameObject.GetComponent<AnimationSolver>().FadeIn(0f, 0.2f, 1f, 0f);
		yield return new WaitForSeconds(0.25f);
		base.gameObject.GetComponent<AnimationSolver>().StopAllAnims();
		RemoveComponent(menuBtns[1]);
		base.transform.GetComponent<UIPanel>().alpha = 0f;
		for (int i = 0; i < menuBtns.Length; i++)
		{
			menuBtns[i].GetComponent<UITexture>().alpha = 1f;
		}
		yield return 0;
		// Mirrors the branch in Proc_MenuBtn_Surrender. In input mode, _10 asks to finish input
		// (1003) and _9 restarts with the INPUT button set. Otherwise, _2 asks to resign (1002)
		// and _8 restarts directly.
		if (menuType == 2)
		{
			if (menuBtns[1].GetComponent<UITexture>().mainTexture.name.Equals("I1_menuBtn_10"))
			{
				MessageControl.OnShowWindow("棋譜入力を完了します。\nよろしいですか？", (int)MessageControl.PRESET_INDEX.YESNO, 1003, this);
			}
			else if (menuBtns[1].GetComponent<UITexture>().mainTexture.name.Equals("I1_menuBtn_9"))
			{
				DeActiveMenu();
				ControlButton_Root.Instance.ShowSelctedButtonRoot(ControlButton_Root.BUTTON_ROOT.INPUT);
				Game.GameEngine.OnRestart();
			}
		}
		else if (menuBtns[1].GetComponent<UITexture>().mainTexture.name.Equals("I1_menuBtn_2"))
		{
			MessageControl.OnShowWindow(Game.GameEngine.IDS_CONFIRM_TORYO_GAME, (int)MessageControl.PRESET_INDEX.YESNO, 1002, this, -1, true);
		}
		else if (menuBtns[1].GetComponent<UITexture>().mainTexture.name.Equals("I1_menuBtn_8"))
		{
			DeActiveMenu();
			Game.GameEngine.OnRestart();
		}
	}

	/// <summary>
	/// Picks needEnableKey from the button-1 texture name. The _10 and _2 paths lead to a dialog,
	/// so both menu and GameRes keys stay off. _9 lets DeActiveMenu restore GameRes keys. _8 keeps
	/// them off through the restart.
	/// </summary>
	private void Proc_MenuBtn_Surrender()
	{
		if (menuType == 2)
		{
			if (menuBtns[1].GetComponent<UITexture>().mainTexture.name.Equals("I1_menuBtn_10"))
			{
				EnableKey(false);
				GameRes.g_GameRes.EnableKey(false);
				needEnableKey = false;
			}
			else if (menuBtns[1].GetComponent<UITexture>().mainTexture.name.Equals("I1_menuBtn_9"))
			{
				GameRes.g_GameRes.EnableKey(false);
				needEnableKey = true;
			}
		}
		else if (menuBtns[1].GetComponent<UITexture>().mainTexture.name.Equals("I1_menuBtn_2"))
		{
			EnableKey(false);
			GameRes.g_GameRes.EnableKey(false);
			needEnableKey = false;
		}
		else if (menuBtns[1].GetComponent<UITexture>().mainTexture.name.Equals("I1_menuBtn_8"))
		{
			needEnableKey = false;
			GameRes.g_GameRes.EnableKey(false);
		}
		StartCoroutine(HidePanel_MenuBtn_Surrender(0.3f));
	}

	private IEnumerator HidePanel_MenuBtn_SaveKifu(float delay)
	{
		yield return new WaitForSeconds(delay);
		base.gameObject.GetComponent<AnimationSolver>().FadeIn(0f, 0.2f, 1f, 0f);
		yield return new WaitForSeconds(0.25f);
		base.gameObject.GetComponent<AnimationSolver>().StopAllAnims();
		RemoveComponent(menuBtns[2]);
		base.transform.GetComponent<UIPanel>().alpha = 0f;
		for (int i = 0; i < menuBtns.Length; i++)
		{
			menuBtns[i].GetComponent<UITexture>().alpha = 1f;
		}
		yield return 0;
		// Dojo mode asks to suspend (1005) and leaves the menu active until the answer; other
		// modes open the save window and deactivate immediately.
		if (menuType == 3)
		{
			MessageControl.OnShowWindow("対局を中断します。\nよろしいですか？", (int)MessageControl.PRESET_INDEX.YESNO, 1005, this);
			yield break;
		}
		Game.GameEngine.m_nOpenSaveKifu = 0;
		SaveDialog();
		DeActiveMenu();
	}

	private void Proc_MenuBtn_SaveKifu()
	{
		// needEnableKey is false on both paths, so closing the menu does not restore GameRes keys
		// while the follow-up window is open.
		if (menuType == 3)
		{
			needEnableKey = false;
			GameRes.g_GameRes.EnableKey(false);
		}
		else
		{
			needEnableKey = false;
			Game.GameEngine.m_nOpenSaveKifu = 0;
		}
		StartCoroutine(HidePanel_MenuBtn_SaveKifu(0.3f));
	}

	private IEnumerator HidePanel_MenuBtn_Setting(float delay)
	{
		yield return new WaitForSeconds(delay);
		base.gameObject.GetComponent<AnimationSolver>().FadeIn(0f, 0.2f, 1f, 0f);
		yield return new WaitForSeconds(0.25f);
		base.gameObject.GetComponent<AnimationSolver>().StopAllAnims();
		RemoveComponent(menuBtns[3]);
		base.transform.GetComponent<UIPanel>().alpha = 0f;
		for (int i = 0; i < menuBtns.Length; i++)
		{
			menuBtns[i].GetComponent<UITexture>().alpha = 1f;
		}
		yield return 0;
		SettingWnd.Instance.OnShowWindow(false);
		DeActiveMenu();
	}

	private void Proc_MenuBtn_Setting()
	{
		needEnableKey = false;
		GameRes.g_GameRes.EnableKey(false);
		// Option values are backed up before SettingWnd opens, and only then does the hide
		// sequence start.
		Game.GameEngine.MenuOptionBackup();
		StartCoroutine(HidePanel_MenuBtn_Setting(0.3f));
	}

	private IEnumerator HidePanel_MenuBtn_RotateBoard(float delay)
	{
		yield return new WaitForSeconds(delay);
		base.gameObject.GetComponent<AnimationSolver>().FadeIn(0f, 0.2f, 1f, 0f);
		yield return new WaitForSeconds(0.25f);
		base.gameObject.GetComponent<AnimationSolver>().StopAllAnims();
		RemoveComponent(menuBtns[4]);
		base.transform.GetComponent<UIPanel>().alpha = 0f;
		for (int i = 0; i < menuBtns.Length; i++)
		{
			menuBtns[i].GetComponent<UITexture>().alpha = 1f;
		}
		yield return 0;
		Game.GameEngine.OnMenu_Rotate(bRotateForAI: false);
		DeActiveMenu();
	}

	private void Proc_MenuBtn_RotateBoard()
	{
		// The board rotates and the menu closes with GameRes keys restored.
		needEnableKey = true;
		StartCoroutine(HidePanel_MenuBtn_RotateBoard(0.3f));
	}

	private IEnumerator HidePanel_MenuBtn_Exit(float delay)
	{
		yield return new WaitForSeconds(delay);
		base.gameObject.GetComponent<AnimationSolver>().FadeIn(0f, 0.2f, 1f, 0f);
		yield return new WaitForSeconds(0.25f);
		base.gameObject.GetComponent<AnimationSolver>().StopAllAnims();
		RemoveComponent(menuBtns[5]);
		base.transform.GetComponent<UIPanel>().alpha = 0f;
		for (int i = 0; i < menuBtns.Length; i++)
		{
			menuBtns[i].GetComponent<UITexture>().alpha = 1f;
		}
		yield return 0;
		MessageControl.OnShowWindow(Game.GameEngine.IDS_CONFIRM_END_GAME, (int)MessageControl.PRESET_INDEX.YESNO, 1001, this);
	}

	private void Proc_MenuBtn_Exit()
	{
		// Keys stay off because the exit confirmation (1001) is shown once the panel has faded.
		needEnableKey = false;
		GameRes.g_GameRes.EnableKey(false);
		StartCoroutine(HidePanel_MenuBtn_Exit(0.3f));
	}

	public void OnCommand(string btnName)
	{
		if (isEnableKey && !buttonPressed)
		{
			SetButtonPressed(true);
			// Default for every command; the Proc methods lower it where a dialog or another
			// window follows.
			needEnableKey = true;
			SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_SET);
			EnableKey(false);
			switch (btnName)
			{
			case "MenuBtn_Resume":
				idx = 0;
				ClickObj(menuBtns[idx]);
				Proc_MenuBtn_Resume();
				break;
			case "MenuBtn_Surrender":
				idx = 1;
				ClickObj(menuBtns[idx]);
				Proc_MenuBtn_Surrender();
				break;
			case "MenuBtn_SaveKifu":
				idx = 2;
				ClickObj(menuBtns[idx]);
				Proc_MenuBtn_SaveKifu();
				break;
			case "MenuBtn_Setting":
				idx = 3;
				ClickObj(menuBtns[idx]);
				Proc_MenuBtn_Setting();
				break;
			case "MenuBtn_RotateBoard":
				idx = 4;
				ClickObj(menuBtns[idx]);
				Proc_MenuBtn_RotateBoard();
				break;
			case "MenuBtn_Exit":
				idx = 5;
				ClickObj(menuBtns[idx]);
				Proc_MenuBtn_Exit();
				break;
			}
		}
	}

	/// <summary>
	/// Uses the GameObject's name as the command, so button objects must be named exactly as the
	/// cases in OnCommand.
	/// </summary>
	public void PressedMenuBtn(GameObject obj)
	{
		OnCommand(obj.name);
	}

	private void Update()
	{
		if (isEnableKey)
		{
			CheckKeyEvent();
		}
	}

	public override void OnKeyHold(KEYS key, int nController)
	{
	}

	/// <summary>
	/// UP from 0 wraps to 5 and DOWN from 5 wraps to 0. A activates the focused button, while B
	/// always activates button 0 whatever the focus.
	/// </summary>
	public override void OnKeyPress(KEYS key, int nController)
	{
		switch (key)
		{
		case KEYS.UP:
		case KEYS.ALT_UP:
			SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_CURSOR);
			idx--;
			if (idx < 0)
			{
				idx = 5;
			}
			UpdateBtnFocus();
			break;
		case KEYS.DOWN:
		case KEYS.ALT_DOWN:
			SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_CURSOR);
			idx++;
			if (idx > 5)
			{
				idx = 0;
			}
			UpdateBtnFocus();
			break;
		case KEYS.A:
		case KEYS.ALT_A:
			PressedMenuBtn(menuBtns[idx]);
			break;
		case KEYS.B:
		case KEYS.ALT_B:
			PressedMenuBtn(menuBtns[0]);
			break;
		}
	}

	private void SaveDialog()
	{
		ShogiWndMgr.Instance.SwitchWindow(1, (int)ShogiWndMgr.APP_WND_ID.APP_WND_SAVE);
	}

	/// <summary>
	/// Joins the paths, each followed by a newline: ["a","b"] gives "a\nb\n". An empty array leaves
	/// _path unchanged.
	/// </summary>
	public void WriteResult(string[] paths)
	{
		if (paths.Length != 0)
		{
			_path = "";
			foreach (string text in paths)
			{
				_path += text;
				_path += "\n";
			}
		}
	}

	public void ShowSaveKifuMsg()
	{
		EnableKey(false);
		GameRes.g_GameRes.EnableKey(false);
		Game.GameEngine.m_nOpenSaveKifu = 0;
		// The answer arrives as 1004; answering 0 opens the GameRes save dialog.
		MessageControl.OnShowWindow("棋譜を保存しますか？", (int)MessageControl.PRESET_INDEX.YESNO, 1004, this);
	}

	/// <summary>
	/// For each message, btnIndex 0 performs the action, and btnIndex 1 closes the menu and hands
	/// keys back to GameRes; 1007 also has index 2.
	/// </summary>
	public void OnClick_MessageControl(int messageID, int btnIndex)
	{
		switch (messageID)
		{
		case 1001:
			switch (btnIndex)
			{
			case 0:
				// Returns to the main menu. Timers, counters and the board are reset, and the
				// active mode's own panel (dojo, rating or pair) is hidden through its alpha.
				base.transform.parent.gameObject.GetComponent<UIPanel>().alpha = 0f;
				DeActiveMenu();
				ShogiYomiage.Instance.YomiAgeSoundStop();
				Game.GameEngine.KillTimer(Game.GameEngine.TimeReplay.None);
				Game.GameEngine.ResetTimeCount();
				Game.GameEngine.DeactiveGameBoard();
				ShogiWndMgr.Instance.SwitchWindow(1, (int)ShogiWndMgr.APP_WND_ID.APP_WND_MAINMENU);
				if (Global.IsDojoMode())
				{
					dojoObj.SetActive(value: true);
					dojoObj.GetComponent<UIPanel>().alpha = 0f;
					dojoObj.GetComponent<DojoSettingWnd>().ChangeWnd(DojoSettingWnd.Dojo_List.Dojo_Char);
					dojoObj.transform.Find("RuleTab").GetComponent<UIWidget>().alpha = 0f;
					dojoObj.GetComponent<DojoSettingWnd>().MyDestroy(-1, -1);
				}
				else if (Global.IsRatingMode())
				{
					ratingObj.GetComponent<UIPanel>().alpha = 0f;
				}
				else if (Global.IsPairMode())
				{
					pairObj.GetComponent<UIPanel>().alpha = 0f;
				}
				ControlButton_Root.Instance.HideAllButtons();
				break;
			case 1:
				DeActiveMenu();
				GameRes.g_GameRes.EnableKey(true);
				break;
			}
			break;
		case 1002:
			switch (btnIndex)
			{
			case 0:
				DeActiveMenu();
				Game.GameEngine.OnToryo();
				break;
			case 1:
				DeActiveMenu();
				GameRes.g_GameRes.EnableKey(true);
				break;
			}
			break;
		case 1003:
			switch (btnIndex)
			{
			case 0:
				// Ends record input, switches to the REPLAY button set, then chains straight into
				// the save prompt (1004) without deactivating the menu first.
				Game.GameEngine.SetGameState();
				Game.GameEngine.InputEndProc();
				Game.GameEngine.KillTimer(Game.GameEngine.TimeReplay.None);
				ControlButton_Root.Instance.ShowSelctedButtonRoot(ControlButton_Root.BUTTON_ROOT.REPLAY);
				ShowSaveKifuMsg();
				break;
			case 1:
				DeActiveMenu();
				GameRes.g_GameRes.EnableKey(true);
				break;
			}
			break;
		case 1004:
			switch (btnIndex)
			{
			case 0:
				DeActiveMenu();
				Game.GameEngine.m_nOpenSaveKifu = 0;
				GameRes.g_GameRes.OpenSaveDialog();
				break;
			case 1:
				DeActiveMenu();
				GameRes.g_GameRes.EnableKey(true);
				break;
			}
			break;
		case 1005:
			switch (btnIndex)
			{
			case 0:
				// Closes the menu, pauses the game, resets timers and the board, then returns to
				// the main menu.
				DeActiveMenu();
				Game.GameEngine.KillTimer(Game.GameEngine.TimeReplay.None);
				Game.GameEngine.OnMenu_Pause();
				Game.GameEngine.ResetTimeCount();
				Game.GameEngine.DeactiveGameBoard();
				ShogiWndMgr.Instance.SwitchWindow(1, (int)ShogiWndMgr.APP_WND_ID.APP_WND_MAINMENU);
				break;
			case 1:
				DeActiveMenu();
				GameRes.g_GameRes.EnableKey(true);
				break;
			}
			break;
		case 1006:
			break;
		case 1007:
			switch (btnIndex)
			{
			// Index 0 goes back to opponent selection and hides the board after 0.5 s. Index 1
			// restarts from the library's current position. Index 2 only returns keys to GameRes.
			case 0:
				Game.GameEngine.KillTimer(Game.GameEngine.TimeReplay.None);
				GameRes.g_GameRes.GameMenuObj.GetComponent<GameSettingWnd>().m_wndSelect = GameSettingWnd.WND_LIST.WND_SELOPP;
				SelOppTab.Instance.g_nSelOppTabButtonSelect = 1;
				ShogiWndMgr.Instance.SwitchWindow(1, (int)ShogiWndMgr.APP_WND_ID.APP_WND_GAMEMENU);
				StartCoroutine(GameRes.g_GameRes.HideGameBoard(0.5f));
				break;
			case 1:
				Game.GameEngine.ResetMoveItemPtr(GameExtern.ShogiDXLib.DoSS_GetCurrentPos(0));
				GameRes.g_GameRes.controlButton_Root.SetActive(value: false);
				Game.GameEngine.GameRestart(true);
				break;
			case 2:
				GameRes.g_GameRes.EnableKey(true);
				break;
			}
			break;
		}
	}
}
