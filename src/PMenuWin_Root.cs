using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Game;

/// <summary>
/// Menu shown after a win, with two entries: save the record (index 0) and go on with the story
/// (index 1).
/// </summary>
public class PMenuWin_Root : KeyEventHandler
{
	public bool isEnableKey = false;

	public GameObject pairObj;
	public GameObject saveKifuBtn;
	public GameObject storyBtn;


	private int selectedIdx = 0;

	/// <summary>
	/// AnimationSolver is added where missing, because focus changes and fades fetch it with
	/// GetComponent.
	/// </summary>
	void Awake () {
		if(transform.GetComponent<AnimationSolver>() == null) {
			gameObject.AddComponent<AnimationSolver>();
		}
		if(saveKifuBtn.GetComponent<AnimationSolver>() == null) {
			saveKifuBtn.AddComponent<AnimationSolver>();
		}
		if(storyBtn.GetComponent<AnimationSolver>() == null) {
			storyBtn.AddComponent<AnimationSolver>();
		}

		selectedIdx = 0;
	}

	public void ShowWindow() {
		SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_MENUOPEN);

		isEnableKey = true;
		// The game's own key handling is turned off while this menu takes input through Update.
		GameRes.g_GameRes.EnableKey(false);
		GameRes.g_GameRes.SetGameWndId(GameRes.GAME_WND_ID.GAME_WND_PMENUWIN);

		SetFocus();

		EnableShowAllBtns();
		transform.GetComponent<AnimationSolver>().FadeIn(0, 1.0f / 6.0f, 0, 1);
	}
	public void EnableKey() {
		isEnableKey = true;
	}
	public void HideWindow() {
		transform.GetComponent<AnimationSolver>().FadeIn(1.0f / 6.0f, 1.0f / 6.0f, 1, 0);
	}

	/// <summary>
	/// 全てのフォーカスを外す
	/// </summary>
	private void LooseFocusAll() {
		saveKifuBtn.GetComponent<AnimationSolver>().LooseFocus();
		storyBtn.GetComponent<AnimationSolver>().LooseFocus();
	}
	/// <summary>
	/// ボタンにフォーカス
	/// </summary>
	public void SetFocus() {
		LooseFocusAll();

		switch(selectedIdx) {
		case 0: saveKifuBtn.GetComponent<AnimationSolver>().SetFocus(); break;
		case 1: storyBtn.GetComponent<AnimationSolver>().SetFocus(); break;
		}
	}

	/// <summary>
	/// Runs after the click animation (0.33 s by default). The button needs at least one child, or
	/// GetChild(0) throws.
	/// </summary>
	private IEnumerator RemoveComponent(GameObject obj, float delay = 0.33f) {
		yield return new WaitForSeconds(delay);

		if(obj.GetComponent<TweenScale>() != null) {
			Destroy(obj.GetComponent<TweenScale>());
		}
		if(obj.transform.GetChild(0).gameObject.GetComponent<TweenAlpha>() != null) {
			Destroy(obj.transform.GetChild(0).gameObject.GetComponent<TweenAlpha>());
		}
	}

	/// <summary>
	/// ボタン押された
	/// </summary>
	/// <param name="obj"></param>
	public void PressedButton(GameObject obj) {
		// Keys are disabled first, so a repeated press cannot act twice.
		isEnableKey = false;

		SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_SET);

		obj.GetComponent<AnimationSolver>().On_Click();

		StartCoroutine(RemoveComponent(obj));

		switch(obj.name) {
		//棋譜を保存
		case "PMenuWinBtn_SaveKifu":
			selectedIdx = 0;
			SetFocus();
			// 3 marks a save opened from the after-win menu; the in-game menu uses 2.
			GameEngine.m_nOpenSaveKifu = 3;
			this.gameObject.SetActive(false);
			GameRes.g_GameRes.OpenSaveDialog();
			break;
		//ストーリー
		case "PMenuWinBtn_Story":
			selectedIdx = 1;
			MyDestroy();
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
            // Selection wraps between 0 and 1.
            if (selectedIdx < 0) selectedIdx = 1;

            SetFocus();
			break;

		case KEYS.DOWN:
		case KEYS.ALT_DOWN:
			// 音声再生
			SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_CURSOR);

			selectedIdx++;
            if (selectedIdx > 1) selectedIdx = 0;

            SetFocus();
			break;

		case KEYS.A:
		case KEYS.ALT_A:
			switch(selectedIdx) {
			//棋譜を保存
			case 0:
				PressedButton(saveKifuBtn);
				break;
			//ストーリー
			case 1:
				PressedButton(storyBtn);
				break;
			}
			break;
		}
	}
	/// <summary>
	/// イベントを表示
	/// </summary>
	private void ShowEvent() {
		//局面を元に戻す
		GameEngine.ResetMainBoard();

		GameRes.g_GameRes.pair_Root.SetActive(false);
			
		GameRes.g_GameRes.playerInfo_Root.SetActive(false);

		GameRes.g_GameRes.event_Root.SetActive(true);
		GameRes.g_GameRes.event_Root.GetComponent<Event_Root>().OnInitWindow(false, false);
		GameRes.g_GameRes.event_Root.GetComponent<Event_Root>().OnShowWindow(false);
	}
	public void MyDestroy() {
		isEnableKey = false;
		StartCoroutine(HidePanel(0.35f));
	}

	private IEnumerator HidePanel(float delay) {
		yield return new WaitForSeconds(delay);
		
		transform.GetComponent<UIPanel>().alpha = 0.0f;

		// The 0.33 s component cleanup has already finished by this 0.35 s point; keep that order,
		// or this call cuts the cleanup off.
		StopAllCoroutines();
		
		gameObject.SetActive(false);

		GameRes.g_GameRes.SetGameWndId(GameRes.GAME_WND_ID.GAME_WND_NONE);

		// The event opens only after this window is hidden and its window id is cleared.
		ShowEvent();
	}

	private void EnableShowAllBtns() {
		saveKifuBtn.GetComponent<UITexture>().alpha = 1.0f;
		storyBtn.GetComponent<UITexture>().alpha = 1.0f;
	}
}
