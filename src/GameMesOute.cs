/*
 * Plays a timed, layered effect without waiting for input, then hands control to the computer's
 * stored move. Start raises the parent panel depth to 9 and makes sure AnimationSolvers exist on
 * every animated object. It also sets oute_1's texture from outeTextureName[outTextNum] and calls
 * ShowAnimation. ShowAnimation queues every slide, scale and fade, starts two delayed rotation
 * coroutines and starts HideAnimation at once. At 1.5 s HideAnimation restores the parent depth to
 * 7 and runs the computer move with keys re-enabled, and at 2 s it destroys the object.
 */
using Game;
using System;
using System.Collections;
using UnityEngine;

public class GameMesOute : MonoBehaviour
{
	private void Start()
	{
		// The parent must carry a UIPanel; depth 9 is held only until ResetParentDepth sets 7 at
		// 1.5 s.
		base.transform.parent.GetComponent<UIPanel>().depth = 9;
		if (base.gameObject.GetComponent<AnimationSolver>() == null)
		{
			base.gameObject.AddComponent<AnimationSolver>();
		}
		if (this.oute_1.GetComponent<AnimationSolver>() == null)
		{
			this.oute_1.AddComponent<AnimationSolver>();
		}
		if (this.oute_2.GetComponent<AnimationSolver>() == null)
		{
			this.oute_2.AddComponent<AnimationSolver>();
		}
		// oute_2 must have at least one child, or GetChild(0) throws here and in ShowAnimation.
		if (this.oute_2.transform.GetChild(0).GetComponent<AnimationSolver>() == null)
		{
			this.oute_2.transform.GetChild(0).gameObject.AddComponent<AnimationSolver>();
		}
		for (int i = 0; i < this.light_eff.Length; i++)
		{
			if (this.light_eff[i].GetComponent<AnimationSolver>() == null)
			{
				this.light_eff[i].AddComponent<AnimationSolver>();
			}
		}
		if (this.circle_eff.GetComponent<AnimationSolver>() == null)
		{
			this.circle_eff.AddComponent<AnimationSolver>();
		}
		foreach (Transform transform in this.circle_eff.transform)
		{
			if (transform.GetComponent<AnimationSolver>() == null)
			{
				transform.gameObject.AddComponent<AnimationSolver>();
			}
		}
		// outTextNum must be 0 to 9 to index outeTextureName; for example, 9 loads
		// "UI/I1/I1_chrCm_O".
		this.oute_1.GetComponent<UITexture>().mainTexture = (Resources.Load("UI/I1/" + this.outeTextureName[this.outTextNum]) as Texture);
		this.ShowAnimation();
	}

	public void ShowAnimation()
	{
		// The root fade runs from 1.3333 s to 1.3333 + 0.1667 = 1.5 s, finishing as the 1.5 s
		// invokes in HideAnimation fire.
		base.transform.GetComponent<AnimationSolver>().FadeIn(1.3333334f, 0.16666667f, 1f, 0f, Vector3.one, Vector3.one * 1.2f);
		// oute_1 slides from x -1714 to 0 in three chained stages ending at 0.25, 0.4167 and
		// 0.5833 s, while its y scale grows from 0.02 to 0.35, then to 1.
		this.oute_1.GetComponent<AnimationSolver>().FadeIn(0.16666667f, 0.083333336f, new Vector3(-1714f, 0f, 0f), new Vector3(-1371f, 0f, 0f), 0f, 1f, new Vector3(1f, 0.02f, 1f), new Vector3(1f, 0.35f, 1f));
		this.oute_1.GetComponent<AnimationSolver>().FadeIn(0.25f, 0.16666667f, new Vector3(-1371f, 0f, 0f), new Vector3(-685f, 0f, 0f), 1f, 1f, new Vector3(1f, 0.35f, 1f), new Vector3(1f, 1f, 1f));
		this.oute_1.GetComponent<AnimationSolver>().FadeIn(0.41666666f, 0.16666667f, new Vector3(-685f, 0f, 0f), Vector3.zero, 1f, 1f);
		this.oute_2.transform.GetChild(0).GetComponent<AnimationSolver>().FadeIn(0.33333334f, 0.33333334f, 1f, 0f);
		// oute_2 moves from x 1500 to -20 while scaling from zero to one, then on to -515 by
		// 0.6667 s; its first child's fade starts at 0.3333 s, when the second stage does.
		this.oute_2.GetComponent<AnimationSolver>().FadeIn(0f, 0.33333334f, new Vector3(1500f, 0f, 0f), new Vector3(-20f, 0f, 0f), 1f, 1f, Vector3.zero, Vector3.one);
		this.oute_2.GetComponent<AnimationSolver>().FadeIn(0.33333334f, 0.33333334f, new Vector3(-20f, 0f, 0f), new Vector3(-515f, 0f, 0f), 1f, 1f);
		// light_eff must hold at least three entries: indexes 0 and 1 get the same two-stage pop,
		// and index 2 is used below.
		this.light_eff[0].GetComponent<AnimationSolver>().FadeIn(0f, 0.16666667f, 0f, 1f, Vector3.zero, Vector3.one * 0.5f);
		this.light_eff[0].GetComponent<AnimationSolver>().FadeIn(0.16666667f, 0.33333334f, 1f, 0f, Vector3.one * 0.5f, Vector3.one * 1.5f);
		this.light_eff[1].GetComponent<AnimationSolver>().FadeIn(0f, 0.16666667f, 0f, 1f, Vector3.zero, Vector3.one * 0.5f);
		this.light_eff[1].GetComponent<AnimationSolver>().FadeIn(0.16666667f, 0.33333334f, 1f, 0f, Vector3.one * 0.5f, Vector3.one * 1.5f);
		// light_eff[2] runs six chained stages from 0.0833 s to 0.6667 s, stretching x scale to 5
		// while y shrinks to 0.005 and alpha falls to 0.
		this.light_eff[2].GetComponent<AnimationSolver>().FadeIn(0.083333336f, 0.083333336f, 0.4f, 1f, Vector3.zero, Vector3.one * 0.2f);
		this.light_eff[2].GetComponent<AnimationSolver>().FadeIn(0.16666667f, 0.083333336f, 1f, 1f, Vector3.one * 0.2f, new Vector3(0.8f, 0.2f, 0f));
		this.light_eff[2].GetComponent<AnimationSolver>().FadeIn(0.25f, 0.083333336f, 1f, 1f, new Vector3(0.8f, 0.2f, 0f), new Vector3(1.85f, 0.16f, 0f));
		this.light_eff[2].GetComponent<AnimationSolver>().FadeIn(0.33333334f, 0.083333336f, 1f, 1f, new Vector3(1.85f, 0.16f, 0f), new Vector3(2.9f, 0.12f, 0f));
		this.light_eff[2].GetComponent<AnimationSolver>().FadeIn(0.41666666f, 0.16666667f, 1f, 0.33333334f, new Vector3(2.9f, 0.12f, 0f), new Vector3(5f, 0.044f, 0f));
		this.light_eff[2].GetComponent<AnimationSolver>().FadeIn(0.5833333f, 0.083333336f, 0.33333334f, 0f, new Vector3(5f, 0.044f, 0f), new Vector3(5f, 0.005f, 0f));
		base.StartCoroutine(this.RotateLight_eff2());
		this.circle_eff.GetComponent<AnimationSolver>().FadeIn(0.16666667f, 0.5f, 0.8f, 0.8f, Vector3.zero, Vector3.one * 1.5f);
		base.StartCoroutine(this.Rotate_Circle());
		// Each child of circle_eff fades in over 0.3333 s and out over the next 0.3333 s, while
		// circle_eff itself scales up from zero.
		for (int i = 0; i < this.circle_eff.transform.childCount; i++)
		{
			this.circle_eff.transform.GetChild(i).GetComponent<AnimationSolver>().FadeIn(0f, 0.33333334f, 0f, 1f);
			this.circle_eff.transform.GetChild(i).GetComponent<AnimationSolver>().FadeIn(0.33333334f, 0.33333334f, 1f, 0f);
		}
		base.StartCoroutine(this.HideAnimation());
	}

	private IEnumerator RotateLight_eff2()
	{
		// The target of 30 degrees about z is applied by a 0.15 s tween that starts 0.2 s in, so
		// the rotation ends at 0.35 s.
		this.rot.eulerAngles = new Vector3(0f, 0f, 30f);
		yield return new WaitForSeconds(0.2f);
		TweenRotation.Begin(this.light_eff[2], 0.15f, this.rot);
		yield break;
	}

	private IEnumerator Rotate_Circle()
	{
		// circle_eff turns to 180 degrees about z from 0.25 s over 0.5833 s, ending at about
		// 0.8333 s.
		this.rot1.eulerAngles = new Vector3(0f, 0f, 180f);
		yield return new WaitForSeconds(0.25f);
		TweenRotation.Begin(this.circle_eff, 0.5833333f, this.rot1);
		yield break;
	}

	private IEnumerator HideAnimation()
	{
		// Both invokes are due at 1.5 s, before the object is destroyed at 2 s; destroying it
		// first would cancel them.
		base.Invoke("ResetParentDepth", 1.5f);
		base.Invoke("ProcComMove", 1.5f);
		yield return new WaitForSeconds(2f);
		UnityEngine.Object.Destroy(base.gameObject);
		yield break;
	}

	private void ProcComMove()
	{
		// Runs the computer move from the return code and turn stored on GameRes, then re-enables
		// key input.
		GameEngine.ProcComputerMove2(GameRes.g_GameRes.nRetCodeForComMove, GameRes.g_GameRes.curTurnForComMove);
		GameRes.g_GameRes.EnableKey(true);
	}

	private void ResetParentDepth()
	{
		// Lowers the parent panel from the depth of 9 set in Start to 7.
		base.transform.parent.GetComponent<UIPanel>().depth = 7;
	}

	/// <summary>
	/// Ten texture names under UI/I1/, chosen by outTextNum.
	/// </summary>
	private string[] outeTextureName = new string[]
	{
		"I1_chr01_O",
		"I1_chr02_O",
		"I1_chr03_O",
		"I1_chr04_O",
		"I1_chr05_O",
		"I1_chr06_O",
		"I1_chr07_O",
		"I1_chr08_O",
		"I1_chr09_O",
		"I1_chrCm_O"
	};

	public GameObject oute_1;

	public GameObject oute_2;

	public GameObject[] light_eff;

	public GameObject circle_eff;

	public int outTextNum;

	/// <summary>
	/// rot and rot1 hold the target rotations built in the two rotation coroutines.
	/// </summary>
	private Quaternion rot;

	private Quaternion rot1;
}
