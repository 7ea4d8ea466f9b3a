using UnityEngine;
using System.Collections;
using Game;

/// <summary>
/// In-game menu with four entries: save and exit (0), restart (1), character select (2) and exit
/// (3).
/// </summary>
public class PMenu_Root : KeyEventHandler
{
	public bool isEnableKey = false;

	public GameObject pairObj;
	public GameObject saveKifuBtn;
	public GameObject restartBtn;
	public GameObject selectCharacterBtn;
	public GameObject exitBtn;

	private int selectedIdx = 0;

	void Awake () {
		if(transform.GetComponent<AnimationSolver>() == null) {
			gameObject.AddComponent<AnimationSolver>();
		}
		if(saveKifuBtn.GetComponent<AnimationSolver>() == null) {
			saveKifuBtn.AddComponent<AnimationSolver>();
		}
		if(restartBtn.GetComponent<AnimationSolver>() == null) {
			restartBtn.AddComponent<AnimationSolver>();
		}
		if(selectCharacterBtn.GetComponent<AnimationSolver>() == null) {
			selectCharacterBtn.AddComponent<AnimationSolver>();
		}
		if(exitBtn.GetComponent<AnimationSolver>() == null) {
			exitBtn.AddComponent<AnimationSolver>();
		}

		selectedIdx = 0;
	}

	/// <summary>
	/// Game keys stay disabled until MyDestroy or the save dialog path hands control back.
	/// </summary>
	public void ShowWindow() {
		SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_MENUOPEN);

		isEnableKey = true;
		GameRes.g_GameRes.EnableKey(false);
		SetFocus();

		EnableShowAllBtns();
		transform.GetComponent<AnimationSolver>().FadeIn(0, 1.0f / 6.0f, 0, 1);

		GameRes.g_GameRes.SetGameWndId(GameRes.GAME_WND_ID.GAME_WND_PMENU);
	}
	public void EnableKey() {
		isEnableKey = true;
	}
	public void HideWindow() {
		transform.GetComponent<AnimationSolver>().FadeIn(1.0f / 6.0f, 1.0f / 6.0f, 1, 0);
	}
	private void LooseFocusAll() {
		saveKifuBtn.GetComponent<AnimationSolver>().LooseFocus();
		restartBtn.GetComponent<AnimationSolver>().LooseFocus();
		selectCharacterBtn.GetComponent<AnimationSolver>().LooseFocus();
		exitBtn.GetComponent<AnimationSolver>().LooseFocus();
	}
	public void SetFocus() {
		LooseFocusAll();

		switch(selectedIdx) {
		case 0: saveKifuBtn.GetComponent<AnimationSolver>().SetFocus(); break;
		case 1: restartBtn.GetComponent<AnimationSolver>().SetFocus(); break;
		case 2: selectCharacterBtn.GetComponent<AnimationSolver>().SetFocus(); break;
		case 3: exitBtn.GetComponent<AnimationSolver>().SetFocus(); break;
		}
	}

	private IEnumerator RemoveComponent(GameObject obj, float delay = 0.33f) {
		yield return new WaitForSeconds(delay);

		if(obj.GetComponent<TweenScale>() != null) {
			Destroy(obj.GetComponent<TweenScale>());
		}
		if(obj.transform.GetChild(0).gameObject.GetComponent<TweenAlpha>() != null) {
			Destroy(obj.transform.GetChild(0).gameObject.GetComponent<TweenAlpha>());
		}
	}

	public void PressedButton(GameObject obj) {
		isEnableKey = false;

		SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_SET);

		obj.GetComponent<AnimationSolver>().On_Click();

		StartCoroutine(RemoveComponent(obj));

		switch(obj.name) {
		//棋譜を保存して終了
		case "PMenuBtn_SaveKifu":
			selectedIdx = 0;
			SetFocus();
			// 2 marks a save opened from the in-game menu, as opposed to 3 from the after-win
			// menu.
			GameEngine.m_nOpenSaveKifu = 2;
			this.gameObject.SetActive(false);
			GameRes.g_GameRes.OpenSaveDialog();
			break;
		//再開始
		case "PMenuBtn_Restart":
			selectedIdx = 1;
			// The new game starts before the menu's delayed hide.
			GameEngine.OnNewGame();
			MyDestroy();
			break;
		//キャラ選択
		case "PMenuBtn_SelectCharacter":
		{
				selectedIdx = 2;
				MyDestroy();

				// MyDestroy only starts a 0.35 s delay, so the timer stop, time reset and board
				// shutdown run before the panel disappears.
				GameEngine.KillTimer(GameEngine.TimeReplay.ID_TIMER_GAMETIME);
				GameEngine.ResetTimeCount();
				GameEngine.DeactiveGameBoard();

				ShogiWndMgr.Instance.SwitchWindow(1, (int)ShogiWndMgr.APP_WND_ID.APP_WND_PAIR);
		}
			break;
		//終了
		case "PMenuBtn_Exit":
		{
				selectedIdx = 3;
				MyDestroy();

				GameEngine.KillTimer(GameEngine.TimeReplay.ID_TIMER_GAMETIME);
				GameEngine.ResetTimeCount();
				GameEngine.DeactiveGameBoard();

				ShogiWndMgr.Instance.SwitchWindow(1, (int)ShogiWndMgr.APP_WND_ID.APP_WND_MAINMENU);

				//ペア対局ウインドウを起動
				pairObj.SetActive(true);

				//デフォルトメニューを読み込ませるため-1を指定しておく
				pairObj.GetComponent<PairSettingWnd>().MyDestroy(-1, -1);
		}
			break;
		}
	}

	void Update () {
		//情報パネル表示中はキー操作受け付けない
		if(MessageControl.ME.gameObject.GetComponent<UIPanel>().alpha > 0) {
			return;
		}
		//ゆっくりメッセージ表示中はキー操作受け付けない
		if(GameRes.g_GameRes.gameMes_Root.transform.childCount != 0) {
			return;
		}
		//キー無効ならキー操作受け付けない
		if(isEnableKey == false) {
			return;
		}
		CheckKeyEvent();
	}

	public override void OnKeyHold(KEYS key, int nController) {		
	}
	public override void OnKeyPress(KEYS key, int nController) {
		switch(key) {
		case KEYS.UP:
		case KEYS.ALT_UP:
			// 音声再生
			SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_CURSOR);

			selectedIdx--;
			// Selection wraps over 0–3 in both directions.
			if(selectedIdx < 0) selectedIdx = 3;
			SetFocus();
			break;

		case KEYS.DOWN:
		case KEYS.ALT_DOWN:
			// 音声再生
			SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_CURSOR);

			selectedIdx++;
			if(selectedIdx > 3) selectedIdx = 0;
			SetFocus();
			break;

		case KEYS.A:
		case KEYS.ALT_A:
			switch(selectedIdx) {
			case 0:		PressedButton(saveKifuBtn);			break;	//棋譜を保存して終了
			case 1:		PressedButton(restartBtn);			break;	//再開始
			case 2:		PressedButton(selectCharacterBtn);	break;	//キャラ選択
			case 3:		PressedButton(exitBtn);				break;	//終了
			}
			break;
		}
	}
	/// <summary>
	/// Game keys are re-enabled at once here and again when the hide finishes, so they work during
	/// the 0.35 s fade.
	/// </summary>
	public void MyDestroy() {
		isEnableKey = false;
		StartCoroutine(HidePanel(0.35f));

		//対局解説ボタンを有効化
		GameRes.g_GameRes.EnableKey(true);
	}

	private IEnumerator HidePanel(float delay) {
		yield return new WaitForSeconds(delay);

		transform.GetComponent<UIPanel>().alpha = 0.0f;

		// Any click cleanup (0.33 s) has already run, so stopping coroutines here only ends this
		// one.
		StopAllCoroutines();

		gameObject.SetActive(false);

		//対局解説ボタンを有効化
		GameRes.g_GameRes.EnableKey(true);

		GameRes.g_GameRes.SetGameWndId(GameRes.GAME_WND_ID.GAME_WND_NONE);
	}

	private void EnableShowAllBtns() {
		saveKifuBtn.GetComponent<UITexture>().alpha = 1.0f;
		restartBtn.GetComponent<UITexture>().alpha = 1.0f;
		selectCharacterBtn.GetComponent<UITexture>().alpha = 1.0f;
		exitBtn.GetComponent<UITexture>().alpha = 1.0f;
	}
}
