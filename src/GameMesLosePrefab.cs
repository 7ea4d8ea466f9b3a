/*
 * Plays the lose-result banner and closes it on input. Start hides the buttons, adds
 * AnimationSolvers and hides a. It then stops the ReachMaxMove timer and records and saves the
 * dojo result, as the draw banner does. ShowAnimation fades bg in and raises two textures into
 * place. An A or ALT_A press calls HideAnimation once, which fades out, reports the end, fades the
 * jingle and shows the replay buttons outside rating and dojo modes. The object is destroyed 0.5 s
 * later.
 */
using Game;
using System;
using System.Collections;
using UnityEngine;

public class GameMesLosePrefab : KeyEventHandler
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
		// Assumes loseTextures holds at least two entries; ShowAnimation also indexes both.
		for (int i = 0; i < 2; i++)
		{
			if (this.loseTextures[i].GetComponent<AnimationSolver>() == null)
			{
				this.loseTextures[i].AddComponent<AnimationSolver>();
			}
		}
		GameEngine.KillTimer(GameEngine.TimeReplay.ReachMaxMove);
        if (Global.IsDojoMode())
        {
            // An m_nEndResult of 0 counts a dojo win and 1 a loss; any other value counts a draw.
            // The result is saved immediately.
            if (GameEngine.m_nEndResult == 0){
              Global.g_userInfo.AddDojoWin();
            }else if (GameEngine.m_nEndResult == 1){
              Global.g_userInfo.AddDojoLose();
            }else{
              Global.g_userInfo.AddDojoDraw();
            }
            ShogiSaveData.g_shogiSaveData.SaveAllUserData();
        }
        this.ShowAnimation();
	}

	public void ShowAnimation()
	{
		this.bg.GetComponent<AnimationSolver>().FadeIn(0f, 0.23333333f, 0f, 1f);
		// Both textures rise from y -32 to 0 at x -144 and 144 with identical timing: they start
		// at 0.1667 s and finish at 0.6667 s.
		this.loseTextures[0].GetComponent<AnimationSolver>().FadeIn(0.16666667f, 0.5f, new Vector3(-144f, -32f, 0f), new Vector3(-144f, 0f, 0f), 0f, 1f);
		this.loseTextures[1].GetComponent<AnimationSolver>().FadeIn(0.16666667f, 0.5f, new Vector3(144f, -32f, 0f), new Vector3(144f, 0f, 0f), 0f, 1f);
	}

	private IEnumerator StartLoopAni()
	{
		yield return new WaitForSeconds(1f);
		this.a.GetComponent<AnimationSolver>().SetFocus1();
		yield break;
	}

	public void HideAnimation()
	{
		// After the first call, isFinished is false and later presses return here, so the end is
		// reported only once.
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
		// The delayed destroy leaves time for the fade-out started above.
		UnityEngine.Object.Destroy(base.gameObject, 0.5f);
	}

	private void Update()
	{
		// Input is ignored while the message panel is visible, so the banner stays until the
		// message is gone.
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

	public GameObject[] loseTextures;
}
