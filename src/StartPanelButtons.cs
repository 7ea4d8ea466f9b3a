/*
 * Handles input on the start screen, where the player can start over, continue or open help. Key
 * presses move a two-position index (0 for start over, 1 for continue), SetFocus mirrors it onto
 * the buttons, and confirming goes through PressedButton, which picks its action from the button's
 * name. Starting over either creates a new user at once or, when data already exists, asks first
 * through a message window. The answers come back in OnClick_MessageControl under ids 1002
 * (overwrite question) and 1003 (save finished). isEnableKey is turned off while a message window
 * is open and back on only when the overwrite question is declined.
 */
using UnityEngine;
using System;
using Game;

using System.IO;

//スタート画面のコントローラー
public class StartPanelButtons : KeyEventHandler, MessageControlEvent {

	StartPanelController startPanelCtrl;

	/// <summary>
	/// Gates both Update and PressedButton; it is cleared while a message window is shown.
	/// </summary>
	public bool isEnableKey;

	/// <summary>
	/// 0 selects the start-over button, 1 the continue button.
	/// </summary>
	public int idx = 0;

	private GameObject fromStartBtn;
	private GameObject continueBtn;
	private GameObject helpBtn;

	void OnEnable(){
		CheckController ();
	}


	/// <summary>
	/// With more than one controller, shows the controller applet and calls itself again until the
	/// applet returns true, then sets controller mode 1.
	/// </summary>
	void CheckController() {
		if(!Global.IsSingleController()) {
			if (!ControllerAppletScript.ShowControllerSupportApplet (1)) {
				CheckController ();
			} else {
				SetControllerMode (1);
			}
		}
	}

	//-------------------------------------------------------------
	void Start () {

		// Caches the controller and its three buttons, which SetFocus and PressedButton use.
		startPanelCtrl = transform.GetComponent<StartPanelController> ();
		fromStartBtn = transform.GetComponent<StartPanelController> ().fromStartBtn;
		continueBtn = transform.GetComponent<StartPanelController> ().continueBtn;
		helpBtn = transform.GetComponent<StartPanelController> ().helpBtn;
	}





	//-------------------------------------------------------------
	void Update () {
		//一時停止中もUpdateが呼ばれるため、表示されてるパネルでないものの処理を抜ける   
		if(GetComponent<UIPanel>().alpha == 0) {
			return;
		}
		// Input is also ignored while a message window owns the keys.
		if(!isEnableKey) {
			return;
		}
		CheckKeyEvent();
	}

	//-------------------------------------------------------------
	public override void OnKeyHold(KEYS key, int nController) {


	}

	//-------------------------------------------------------------
	public override void OnKeyPress(KEYS key, int nController) {
		switch (key) {
		case KEYS.LEFT:
		case KEYS.ALT_LEFT:
			// Both directions wrap between the two positions, so with two buttons each press just
			// toggles idx.
			idx--;
			if(idx < 0) {
				idx = 1;
			}
			SetFocus();
			// SetFocus may force idx back to 0 when no user data exists; the cursor sound still
			// plays even if the focus does not move.
			SoundManager.m_pYomiSound.PlaySE (GameEngine.WSD_SE_SYOGI_CURSOR);
			break;
		case KEYS.RIGHT:
		case KEYS.ALT_RIGHT:
			idx++;
			if(idx > 1) {
				idx = 0;
			}
			SetFocus();
			SoundManager.m_pYomiSound.PlaySE (GameEngine.WSD_SE_SYOGI_CURSOR);
			break;
		case KEYS.X:
			// X goes straight to help whatever idx is; the focus is refreshed first.
			SetFocus();

			SoundManager.m_pYomiSound.PlaySE (GameEngine.WSD_SE_SYOGI_SET);
			PressedButton (helpBtn);

			break;
		case KEYS.A:
		case KEYS.ALT_A:
			// A confirms the focused button; an idx other than 0 or 1 does nothing.
			if (idx == 0) {
				PressedButton(fromStartBtn);
			} else if (idx == 1) {
				PressedButton(continueBtn);
			}
			break;
		}
	}



	public void SetFocus() {
		// Without saved data only start over can be chosen: idx is reset to 0 so a later A press
		// starts over.
		if(!Global.IsExistUserData()) { //新規登録の場合
			fromStartBtn.GetComponent<AnimationSolver>().LooseFocus();
			continueBtn.GetComponent<AnimationSolver>().LooseFocus();
			fromStartBtn.GetComponent<AnimationSolver>().SetFocus();
			idx = 0;
			return;
		}
		if(idx == 0) {
			// Both buttons lose focus before one gains it, so exactly one ends up focused.
			fromStartBtn.GetComponent<AnimationSolver>().LooseFocus();
			continueBtn.GetComponent<AnimationSolver>().LooseFocus();
			fromStartBtn.GetComponent<AnimationSolver>().SetFocus();
		} else {
			fromStartBtn.GetComponent<AnimationSolver>().LooseFocus();
			continueBtn.GetComponent<AnimationSolver>().LooseFocus();
			continueBtn.GetComponent<AnimationSolver>().SetFocus();
		}
	}



	//-------------------------------------------------------------    
	public void PressedButton(GameObject obj) {
		if(!isEnableKey) {
			return;
		}
		//最初から始める
		if(obj.name.Contains("FromStartBtn")) {
			SoundManager.m_pYomiSound.PlaySE (GameEngine.WSD_SE_SYOGI_SET);
			obj.GetComponent<AnimationSolver>().On_Click();
			// Nothing is overwritten yet; the answer arrives in OnClick_MessageControl as message
			// 1002.
			if(Global.IsExistUserData()) {
				isEnableKey = false;
				MessageControl.OnShowWindow(startPanelCtrl.IDS_OVERWRITE_TITLE, (int)MessageControl.PRESET_INDEX.YESNO, 1002, this);
				fromStartBtn.GetComponent<AnimationSolver>().LooseFocus();
				continueBtn.GetComponent<AnimationSolver>().LooseFocus();
			} else {
				// CreateUserInfo saves and opens the 1003 window before the pause flags
				// m_bPauseData0 to m_bPauseData2 are zeroed here.
				CreateUserInfo();
				isEnableKey = false;
				fromStartBtn.GetComponent<AnimationSolver>().LooseFocus();
				//ポーズデータ初期化
				for (int i = 0; i < 3; ++i) {
					PlayerPrefs.SetInt ("m_bPauseData" + i, 0);
				}
			}
		}
		//続きから始める
		else if(obj.name.Contains("ContinueBtn")) {
			SoundManager.m_pYomiSound.PlaySE (GameEngine.WSD_SE_SYOGI_SET);
			// Data is loaded before the panel is destroyed and the window switched to
			// ID_WDATA_MYROOM.
			ShogiSaveData.g_shogiSaveData.LoadAllUserData();
			obj.GetComponent<AnimationSolver>().On_Click();
			transform.GetComponent<StartPanelController>().MyDestroy();
			ShogiWndMgr.Instance.SwitchWindow(ShogiDefine.E_WINID.ID_WDATA_FIRST, ShogiDefine.E_WINID.ID_WDATA_MYROOM);
			idx = 1;
		}
		//ヘルプ
		else if(obj.name.Contains("HelpBtn")) {
			SoundManager.m_pYomiSound.PlaySE (GameEngine.WSD_SE_SYOGI_SET);
			obj.GetComponent<AnimationSolver>().ClickCmdButton();
			// Path.Combine joins the StreamingAssets folder and the help page's relative path.
			Application.OpenURL(System.IO.Path.Combine(Application.streamingAssetsPath, "HelpContents/index.htm"));
		}
	}



	//-------------------------------------------------------------
	void GoToMainMenu() {
		// Reached only after message 1003 is acknowledged; resets idx to 0.
		transform.GetComponent<StartPanelController>().MyDestroy();
		ShogiWndMgr.Instance.SwitchWindow(ShogiDefine.E_WINID.ID_WDATA_FIRST, ShogiDefine.E_WINID.ID_WDATA_MYROOM);
		idx = 0;
	}
	//-------------------------------------------------------------
	void CreateUserInfo() {
		OnCreatedUserInfo();
	}

	//作成完了処理
	public void OnCreatedUserInfo() {
		// Every new user gets the same fixed player name before all data is saved.
		Game.GameEngine.m_sysData.m_chPlayerName = "プレイヤー";
		ShogiSaveData.g_shogiSaveData.SaveAllUserData();
		isEnableKey = false;
		MessageControl.OnShowWindow(startPanelCtrl.IDS_SAVE_COMPLETE_TITLE, (int)MessageControl.PRESET_INDEX.OK, 1003, this);
	}


	//-------------------------------------------------------------
	void FormatUserInfo() {
		// Clears the same three pause flags as the new-user path, then reinitialises all user data
		// and shows the 1003 window.
		for (int i = 0; i < 3; ++i) {
			PlayerPrefs.SetInt ("m_bPauseData" + i, 0);
		}
		OnFormatedUserInfo();
	}
	//作成完了処理
	public void OnFormatedUserInfo() {
		ShogiSaveData.g_shogiSaveData.InitAllUserData();
		isEnableKey = false;
		MessageControl.OnShowWindow(startPanelCtrl.IDS_SAVE_COMPLETE_TITLE, (int)MessageControl.PRESET_INDEX.OK, 1003, this);
	}



	//-------------------------------------------------------------
	public void OnClick_MessageControl(int messageID, int btnIndex) {
		switch(messageID) {
		case 1002:
			// Button 0 wipes the existing data; button 1 restores the focus and re-enables keys.
			switch(btnIndex) {
			case 0:
				FormatUserInfo();
				break;
			case 1:
				SetFocus();
				isEnableKey = true;
				break;
			}
			break;
		case 1003:
			// Any other button on 1003 leaves the keys disabled.
			if(btnIndex == 0) {
				GoToMainMenu();
			}
			break;
		}
	}
}
