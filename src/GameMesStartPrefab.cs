/*
 * Shows a start banner made of a background and four textures, then starts the game's time count.
 * Start adds any missing AnimationSolvers and calls ShowAnimation. A 2 s Invoke then runs
 * HideAnimation, which reverses the slide and restarts the time coroutine on GameRes. AnimEnd
 * follows 0.7 s later, notifying the engine with 10 and destroying the banner.
 */
using System;
using UnityEngine;

public class GameMesStartPrefab : MonoBehaviour
{
    public GameObject bg;
    /// <summary>
    /// Start and both animation methods index 0 to 3 directly, so this array needs at least four
    /// entries.
    /// </summary>
    public GameObject[] startTextures;
    private void Start()
    {
        if (this.bg.GetComponent<AnimationSolver>() == null)
        {
            this.bg.AddComponent<AnimationSolver>();
        }
        for (int i = 0; i < 4; i++)
        {
            if (this.startTextures[i].GetComponent<AnimationSolver>() == null)
            {
                this.startTextures[i].AddComponent<AnimationSolver>();
            }
        }
        this.ShowAnimation();
    }
    public void ShowAnimation()
    {
        this.bg.GetComponent<AnimationSolver>().FadeIn(0f, 0.13333334f, new Vector3(980f, 0f, 0f), new Vector3(0f, 0f, 0f), 0f, 1f, new Vector3(1f, 0.1f, 1f), new Vector3(1f, 1f, 1f));
        // Each texture moves 24 left and 24 up into x positions -384, -128, 128 and 384, which are
        // 256 apart; their starts are staggered 0.0667 apart.
        this.startTextures[0].GetComponent<AnimationSolver>().FadeIn(0.33333334f, 0.23333333f, new Vector3(-360f, -24f, 0f), new Vector3(-384f, 0f, 0f), 0f, 1f);
        this.startTextures[1].GetComponent<AnimationSolver>().FadeIn(0.4f, 0.23333333f, new Vector3(-104f, -24f, 0f), new Vector3(-128f, 0f, 0f), 0f, 1f);
        this.startTextures[2].GetComponent<AnimationSolver>().FadeIn(0.46666667f, 0.23333333f, new Vector3(152f, -24f, 0f), new Vector3(128f, 0f, 0f), 0f, 1f);
        this.startTextures[3].GetComponent<AnimationSolver>().FadeIn(0.53333336f, 0.23333333f, new Vector3(408f, -24f, 0f), new Vector3(384f, 0f, 0f), 0f, 1f);
        // Invoke finds HideAnimation by name, so renaming it silently stops the exit.
        base.Invoke("HideAnimation", 2f);
    }
    public void HideAnimation()
    {
        this.bg.GetComponent<AnimationSolver>().FadeIn(0.23333333f, 0.33333334f, 1f, 0f);
        // The exit continues the motion, taking each texture a further 24 left and 24 down, with
        // starts 0.0333 apart.
        this.startTextures[0].GetComponent<AnimationSolver>().FadeIn(0f, 0.23333333f, new Vector3(-384f, 0f, 0f), new Vector3(-408f, -24f, 0f), 1f, 0f);
        this.startTextures[1].GetComponent<AnimationSolver>().FadeIn(0.033333335f, 0.23333333f, new Vector3(-128f, 0f, 0f), new Vector3(-152f, -24f, 0f), 1f, 0f);
        this.startTextures[2].GetComponent<AnimationSolver>().FadeIn(0.06666667f, 0.23333333f, new Vector3(128f, 0f, 0f), new Vector3(104f, -24f, 0f), 1f, 0f);
        this.startTextures[3].GetComponent<AnimationSolver>().FadeIn(0.1f, 0.23333333f, new Vector3(384f, 0f, 0f), new Vector3(360f, -24f, 0f), 1f, 0f);
        if (global::Global.IsDojoMode())
        {
            ControlButton_Root.Instance.ShowSelctedButtonRoot(ControlButton_Root.BUTTON_ROOT.DOJO);
        }
        // Stopping any earlier coroutine keeps only one time count running. The new one is hosted
        // on GameRes, so it outlives this banner's Destroy.
        if (GameRes.g_GameRes.cTimeProc != null)
        {
            GameRes.g_GameRes.StopCoroutine(GameRes.g_GameRes.cTimeProc);
        }
        GameRes.g_GameRes.cTimeProc = GameRes.g_GameRes.StartCoroutine(Game.GameEngine.TimeCountProc());
        // The banner goes only after AnimEnd has run: a timed Destroy could cancel the Invoke.
        base.Invoke("AnimEnd", 0.7f);
    }
    public void AnimEnd()
    {
        Game.GameEngine.OnAnimEnd(10);
        UnityEngine.Object.Destroy(base.gameObject);
    }
}
