/*
 * Plays a short timed banner animation and then hands control back to the game engine. Start makes
 * sure every animated object has an AnimationSolver, loads the banner texture chosen by
 * outTextNum, and calls ShowAnimation. ShowAnimation queues all tweens in one go and starts three
 * coroutines. Two of them wait and then start NGUI rotation tweens. The third schedules, at 1.5 s,
 * the parent depth reset and the ProcHumanMove call, and destroys the object at 2 s. The parent
 * panel's depth is set to 9 in Start and to 7 after 1.5 s, so the banner draws above lower-depth
 * panels while it plays.
 */
using System;
using System.Collections;
using UnityEngine;

public class GameMesOuteP : MonoBehaviour
{
    public GameObject oute_1;
    public GameObject oute_2;
    public GameObject[] light_eff;
    public GameObject circle_eff;
    /// <summary>
    /// Indexes outeTextureName, so only 0 to 3 are valid; any other value throws in Start.
    /// </summary>
    public int outTextNum;
    /// <summary>
    /// Appended to the Resources path UI/I1/; if no asset matches, Resources.Load returns null and
    /// oute_1 gets no texture rather than an exception.
    /// </summary>
    private string[] outeTextureName = new string[]
    {
        "I1_chrP_O",
        "I1_chrP1_O",
        "I1_chrP2_O",
        "I1_chr08_O"
    };
    /// <summary>
    /// Rotation targets for the two coroutines; they are fields, so assigning eulerAngles changes
    /// the stored value directly.
    /// </summary>
    private Quaternion rot;
    private Quaternion rot1;
    private void Start()
    {
        // Requires the parent to carry a UIPanel; NGUI draws higher-depth panels over lower ones.
        base.transform.parent.GetComponent<UIPanel>().depth = 9;
        // Each object animated in ShowAnimation gets an AnimationSolver only if it lacks one, so
        // no duplicate is added to prefabs that already have one.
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
        // oute_2's first child is animated separately, so oute_2 needs at least one child or
        // GetChild(0) throws.
        if (this.oute_2.transform.GetChild(0).GetComponent<AnimationSolver>() == null)
        {
            this.oute_2.transform.GetChild(0).gameObject.AddComponent<AnimationSolver>();
        }
        // This loop covers the whole array, but ShowAnimation reads indices 0 to 2, so light_eff
        // needs at least three entries.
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
        // Enumerating a Transform visits only direct children; deeper descendants get no solver
        // and are not animated.
        foreach (Transform eff in this.circle_eff.transform)
        {
            if (eff.GetComponent<AnimationSolver>() == null)
            {
                eff.gameObject.AddComponent<AnimationSolver>();
            }
        }
        this.oute_1.GetComponent<UITexture>().mainTexture = (Resources.Load("UI/I1/" + this.outeTextureName[this.outTextNum]) as Texture);
        this.ShowAnimation();
    }
    public void ShowAnimation()
    {
        // The root's step ends at 1.3333 + 0.1667 = 1.5, the same delay HideAnimation uses for its
        // two Invokes.
        base.transform.GetComponent<AnimationSolver>().FadeIn(1.33333337f, 0.16666667f, 1f, 0f, Vector3.one, Vector3.one * 1.2f);
        // oute_1 gets three chained steps: vectors run 1714 → 1371 → 685 → zero. Each step's first
        // argument is the previous first plus second (0.1667 + 0.0833 = 0.25, 0.25 + 0.1667 =
        // 0.4167), so changing one timing means shifting the steps after it.
        this.oute_1.GetComponent<AnimationSolver>().FadeIn(0.16666667f, 0.083333336f, new Vector3(1714f, 0f, 0f), new Vector3(1371f, 0f, 0f), 0f, 1f, new Vector3(1f, 0.02f, 1f), new Vector3(1f, 0.35f, 1f));
        this.oute_1.GetComponent<AnimationSolver>().FadeIn(0.25f, 0.16666667f, new Vector3(1371f, 0f, 0f), new Vector3(685f, 0f, 0f), 1f, 1f, new Vector3(1f, 0.35f, 1f), new Vector3(1f, 1f, 1f));
        this.oute_1.GetComponent<AnimationSolver>().FadeIn(0.41666666f, 0.16666667f, new Vector3(685f, 0f, 0f), Vector3.zero, 1f, 1f);
        this.oute_2.transform.GetChild(0).GetComponent<AnimationSolver>().FadeIn(0.33333334f, 0.33333334f, 1f, 0f);
        // oute_2 chains two steps, -1500 → 20 then 20 → 460, with the second starting at 0 +
        // 0.3333.
        this.oute_2.GetComponent<AnimationSolver>().FadeIn(0f, 0.33333334f, new Vector3(-1500f, 0f, 0f), new Vector3(20f, 0f, 0f), 1f, 1f, Vector3.zero, Vector3.one);
        this.oute_2.GetComponent<AnimationSolver>().FadeIn(0.33333334f, 0.33333334f, new Vector3(20f, 0f, 0f), new Vector3(460f, 0f, 0f), 1f, 1f);
        this.light_eff[0].GetComponent<AnimationSolver>().FadeIn(0f, 0.16666667f, 0f, 1f, Vector3.zero, Vector3.one * 0.5f);
        this.light_eff[0].GetComponent<AnimationSolver>().FadeIn(0.16666667f, 0.33333334f, 1f, 0f, Vector3.one * 0.5f, Vector3.one * 1.5f);
        this.light_eff[1].GetComponent<AnimationSolver>().FadeIn(0f, 0.16666667f, 0f, 1f, Vector3.zero, Vector3.one * 0.5f);
        this.light_eff[1].GetComponent<AnimationSolver>().FadeIn(0.16666667f, 0.33333334f, 1f, 0f, Vector3.one * 0.5f, Vector3.one * 1.5f);
        // light_eff[2] runs six back-to-back steps ending at 0.5833 + 0.0833 = 0.6667. The vectors
        // chain from 0.2 on every axis to (0.8, 0.2), (1.85, 0.16), (2.9, 0.12), (5, 0.044) and
        // (5, 0.005).
        this.light_eff[2].GetComponent<AnimationSolver>().FadeIn(0.083333336f, 0.083333336f, 0.4f, 1f, Vector3.zero, Vector3.one * 0.2f);
        this.light_eff[2].GetComponent<AnimationSolver>().FadeIn(0.16666667f, 0.083333336f, 1f, 1f, Vector3.one * 0.2f, new Vector3(0.8f, 0.2f, 0f));
        this.light_eff[2].GetComponent<AnimationSolver>().FadeIn(0.25f, 0.083333336f, 1f, 1f, new Vector3(0.8f, 0.2f, 0f), new Vector3(1.85f, 0.16f, 0f));
        this.light_eff[2].GetComponent<AnimationSolver>().FadeIn(0.33333334f, 0.083333336f, 1f, 1f, new Vector3(1.85f, 0.16f, 0f), new Vector3(2.9f, 0.12f, 0f));
        this.light_eff[2].GetComponent<AnimationSolver>().FadeIn(0.41666666f, 0.16666667f, 1f, 0.33333334f, new Vector3(2.9f, 0.12f, 0f), new Vector3(5f, 0.044f, 0f));
        this.light_eff[2].GetComponent<AnimationSolver>().FadeIn(0.5833333f, 0.083333336f, 0.33333334f, 0f, new Vector3(5f, 0.044f, 0f), new Vector3(5f, 0.005f, 0f));
        // Rotates light_eff[2] alongside its six steps; the tween begins at 0.2 s and lasts 0.15
        // s.
        base.StartCoroutine(this.RotateLight_eff2());
        this.circle_eff.GetComponent<AnimationSolver>().FadeIn(0.16666667f, 0.5f, 0.8f, 0.8f, Vector3.zero, Vector3.one * 1.5f);
        base.StartCoroutine(this.Rotate_Circle());
        // Every child of circle_eff gets the same two steps, 0 → 1 and then 1 → 0 in the float
        // arguments, with the second starting at 0.3333.
        for (int i = 0; i < this.circle_eff.transform.childCount; i++)
        {
            this.circle_eff.transform.GetChild(i).GetComponent<AnimationSolver>().FadeIn(0f, 0.33333334f, 0f, 1f);
            this.circle_eff.transform.GetChild(i).GetComponent<AnimationSolver>().FadeIn(0.33333334f, 0.33333334f, 1f, 0f);
        }
        // Each call of ShowAnimation starts its own HideAnimation, so a second call schedules
        // another reset, another ProcHumanMove and another Destroy.
        base.StartCoroutine(this.HideAnimation());
    }
    private IEnumerator RotateLight_eff2()
    {
        this.rot.eulerAngles = new Vector3(0f, 0f, 30f);
        yield return new WaitForSeconds(0.2f);
        // NGUI tween from the current rotation to 30 degrees about z over 0.15 s.
        TweenRotation.Begin(this.light_eff[2], 0.15f, this.rot);
        yield break;
    }
    private IEnumerator Rotate_Circle()
    {
        this.rot1.eulerAngles = new Vector3(0f, 0f, 180f);
        yield return new WaitForSeconds(0.25f);
        // Finishes 0.25 + 0.5833 = 0.8333 s after ShowAnimation, with the circle turned 180
        // degrees about z.
        TweenRotation.Begin(this.circle_eff, 0.5833333f, this.rot1);
        yield break;
    }
    private IEnumerator HideAnimation()
    {
        // Invoke looks methods up by name, so renaming ResetParentDepth or ProcHumanMove breaks
        // these calls without a compile error. Both fire at 1.5 s, before the Destroy at 2 s,
        // which would cancel them together with this coroutine.
        base.Invoke("ResetParentDepth", 1.5f);
        base.Invoke("ProcHumanMove", 1.5f);
        yield return new WaitForSeconds(2f);
        UnityEngine.Object.Destroy(base.gameObject);
        yield break;
    }
    private void ProcHumanMove()
    {
        // Passes the move stored on GameRes to the engine.
        Game.GameEngine.ProcHumanMove1(GameRes.g_GameRes.movePlayForHumanMove);
    }
    private void ResetParentDepth()
    {
        base.transform.parent.GetComponent<UIPanel>().depth = 7;
    }
}
