/*
 * Plays the draw-result banner and closes it on input. Start hides the control buttons, makes sure
 * AnimationSolvers exist on the root, bg, a and the first four drowTextures, and hides a. It then
 * stops the ReachMaxMove timer, records and saves the dojo result when in dojo mode, and calls
 * ShowAnimation. ShowAnimation fades bg in and drops the four textures into place in a staggered
 * order. An A or ALT_A press, ignored while the message panel is visible, calls HideAnimation
 * once. It fades the root, reports the end to GameEngine, fades the jingle and shows the replay
 * buttons outside rating and dojo modes, then destroys the object 0.5 s later.
 */
using Game;
using System;
using System.Collections;
using UnityEngine;

public class GameMesDrowPrefab : KeyEventHandler
{
	private void Start()
	{
        ControlButton_Root.Instance.HideAllButtons();
		if (base.gameObject.GetComponent<AnimationSolver>() == null)
		{
			base.gameObject.AddComponent<AnimationSolver>();
		}
		if (this.bg.GetComponent<AnimationSolver>() == null)
		{
			this.bg.AddComponent<AnimationSolver>();
		}
		if (this.a.GetComponent<AnimationSolver>() == null)
		{
			this.a.AddComponent<AnimationSolver>();
		}
		this.a.SetActive(false);
		// Assumes drowTextures holds at least four entries; fewer would throw in this loop and
		// again in ShowAnimation.
		for (int i = 0; i < 4; i++)
		{
			if (this.drowTextures[i].GetComponent<AnimationSolver>() == null)
			{
				this.drowTextures[i].AddComponent<AnimationSolver>();
			}
		}
		GameEngine.KillTimer(GameEngine.TimeReplay.ReachMaxMove);
        if (Global.IsDojoMode())
        {
            // An m_nEndResult of 0 counts a dojo win and 1 a loss; any other value counts a draw.
            // The result is saved right away.
            if (GameEngine.m_nEndResult == 0){
              Global.g_userInfo.AddDojoWin();
            }
            else if (GameEngine.m_nEndResult == 1){
              Global.g_userInfo.AddDojoLose();
            }
            else{
              Global.g_userInfo.AddDojoDraw();
            }
            ShogiSaveData.g_shogiSaveData.SaveAllUserData();
        }
        this.ShowAnimation();
	}

	public void ShowAnimation()
	{
		this.bg.GetComponent<AnimationSolver>().FadeIn(0f, 0.23333333f, 0f, 1f);
		// Each texture is animated in two chained stages. The second stage begins when the first
		// ends, for example at 0.1333 + 0.3667 = 0.5 s, and it moves y from 32 to 10, then from 10
		// to 0. The four textures start 0.0667 s apart, at 0.133, 0.2, 0.267 and 0.333 s.
		this.drowTextures[0].GetComponent<AnimationSolver>().FadeIn(0.13333334f, 0.36666667f, new Vector3(-312f, 32f, 0f), new Vector3(-312f, 10f, 0f), 0f, 1f);
		this.drowTextures[0].GetComponent<AnimationSolver>().FadeIn(0.5f, 0.16666667f, new Vector3(-312f, 10f, 0f), new Vector3(-312f, 0f, 0f), 1f, 1f);
		this.drowTextures[1].GetComponent<AnimationSolver>().FadeIn(0.2f, 0.36666667f, new Vector3(-116f, 32f, 0f), new Vector3(-116f, 10f, 0f), 0f, 1f);
		this.drowTextures[1].GetComponent<AnimationSolver>().FadeIn(0.56666666f, 0.16666667f, new Vector3(-116f, 10f, 0f), new Vector3(-116f, 0f, 0f), 1f, 1f);
		this.drowTextures[2].GetComponent<AnimationSolver>().FadeIn(0.26666668f, 0.36666667f, new Vector3(96f, 32f, 0f), new Vector3(96f, 10f, 0f), 0f, 1f);
		this.drowTextures[2].GetComponent<AnimationSolver>().FadeIn(0.6333333f, 0.16666667f, new Vector3(96f, 10f, 0f), new Vector3(96f, 0f, 0f), 1f, 1f);
		this.drowTextures[3].GetComponent<AnimationSolver>().FadeIn(0.33333334f, 0.36666667f, new Vector3(328f, 32f, 0f), new Vector3(328f, 10f, 0f), 0f, 1f);
		this.drowTextures[3].GetComponent<AnimationSolver>().FadeIn(0.7f, 0.16666667f, new Vector3(328f, 10f, 0f), new Vector3(328f, 0f, 0f), 1f, 1f);
	}

	private IEnumerator StartLoopAni()
	{
		yield return new WaitForSeconds(1f);
		this.a.GetComponent<AnimationSolver>().SetFocus1();
		yield break;
	}

	public void HideAnimation()
	{
		// The isFinished guard makes HideAnimation run once: repeated presses after the first
		// return here.
		if (!this.isFinished)
		{
			return;
		}
		this.isFinished = false;
		base.transform.GetComponent<AnimationSolver>().FadeIn(0f, 0.16666667f, 1f, 0f);
		GameEngine.OnAnimEnd(12);
		SoundManager.m_pYomiSound.FadeOutJingle();
		if (!Global.IsRatingMode() && !Global.IsDojoMode())
		{
			ControlButton_Root.Instance.ShowSelctedButtonRoot(ControlButton_Root.BUTTON_ROOT.REPLAY);
		}
		// The 0.5 s delay lets the fade started above play before the object is removed.
		UnityEngine.Object.Destroy(base.gameObject, 0.5f);
	}

	private void Update()
	{
		// While the message panel is visible (alpha above 0), key input is ignored, so the banner
		// cannot be closed behind a message.
		if (MessageControl.ME.gameObject.GetComponent<UIPanel>().alpha > 0f)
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
		if (key == KEYS.A || key == KEYS.ALT_A)
		{
			this.HideAnimation();
		}
	}

	public bool isFinished = true;

	public GameObject bg;

	public GameObject a;

	public GameObject[] drowTextures;
}
