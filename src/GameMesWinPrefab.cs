/*
 * Shows the end-of-game banner, records the result in dojo mode, and waits for a key press to
 * dismiss it. Awake binds six child objects by name. Start adds AnimationSolvers, uses isPlayer
 * and dojo mode to decide which optional parts stay active, stops the replay timer and, in dojo
 * mode, saves a win, loss or draw. ShowAnimation then queues the tweens and picks one of two
 * variants each for the hint and matta groups, based on isHint and isMata. Update calls
 * CheckKeyEvent only while the MessageControl panel is fully transparent. OnKeyPress runs
 * HideAnimation for A or ALT_A; it runs once, then notifies the engine, fades the jingle and
 * destroys the banner after 0.5 s.
 */
using System;
using System.Collections;
using UnityEngine;

public class GameMesWinPrefab : KeyEventHandler
{
    /// <summary>
    /// 0 hides both player labels; 1 loads I1_gameMesP_1 into GameMes2P_1; any other value loads
    /// I1_gameMesP_2.
    /// </summary>
    public int isPlayer = 0;
    /// <summary>
    /// isMata and isHint only matter while their group's root is active, and Start deactivates both
    /// roots outside dojo mode.
    /// </summary>
    public bool isMata = false;
    public bool isHint = false;
    public GameObject GameMesBg_1;
    public GameObject GameMes2P_1;
    public GameObject GameMes2P_2;
    public GameObject GameMesA_1;
    public GameObject Win_1;
    public GameObject Win_2;
    /// <summary>
    /// Assigned in the Inspector, unlike the six objects Awake finds. Start adds solvers to all of
    /// them before deactivating the roots, so they must be set even outside dojo mode.
    /// </summary>
    public GameObject hint_root;
    public GameObject hint_bg_0;
    public GameObject hint_0;
    public GameObject hint_bg_1;
    public GameObject hint_1;
    public GameObject hint_1_f;
    public GameObject matta_root;
    public GameObject matta_bg_0;
    public GameObject matta_0;
    public GameObject matta_bg_1;
    public GameObject matta_1;
    public GameObject matta_1_f;
    /// <summary>
    /// Must start true. The first HideAnimation sets it false, so later key presses do nothing.
    /// </summary>
    public bool isFinished = true;
    private void Awake()
    {
        // Transform.Find returns null for a missing child and .gameObject then throws, so renaming
        // these children in the prefab breaks Awake.
        this.GameMesBg_1 = base.transform.Find("GameMesBg_1").gameObject;
        this.GameMes2P_1 = base.transform.Find("GameMes2P_1").gameObject;
        this.GameMes2P_2 = base.transform.Find("GameMes2P_2").gameObject;
        this.GameMesA_1 = base.transform.Find("GameMesA_1").gameObject;
        this.GameMesA_1.SetActive(false);
        this.Win_1 = base.transform.Find("Win_1").gameObject;
        this.Win_2 = base.transform.Find("Win_2").gameObject;
    }
    private void Start()
    {
        // Hides every control button while the banner is up; outside rating and dojo mode,
        // HideAnimation brings back the replay buttons.
        ControlButton_Root.Instance.HideAllButtons();
        if (base.transform.GetComponent<AnimationSolver>() == null)
        {
            base.gameObject.AddComponent<AnimationSolver>();
        }
        if (this.GameMesBg_1.GetComponent<AnimationSolver>() == null)
        {
            this.GameMesBg_1.AddComponent<AnimationSolver>();
        }
        if (this.GameMes2P_1.GetComponent<AnimationSolver>() == null)
        {
            this.GameMes2P_1.AddComponent<AnimationSolver>();
        }
        if (this.GameMes2P_2.GetComponent<AnimationSolver>() == null)
        {
            this.GameMes2P_2.AddComponent<AnimationSolver>();
        }
        // GameMes2P_2 stays inactive in every case, since none of the isPlayer branches below turn
        // it on.
        this.GameMes2P_2.gameObject.SetActive(false);
        if (this.GameMesA_1.GetComponent<AnimationSolver>() == null)
        {
            this.GameMesA_1.AddComponent<AnimationSolver>();
        }
        if (this.Win_1.GetComponent<AnimationSolver>() == null)
        {
            this.Win_1.AddComponent<AnimationSolver>();
        }
        if (this.Win_2.GetComponent<AnimationSolver>() == null)
        {
            this.Win_2.AddComponent<AnimationSolver>();
        }
        if (this.hint_bg_0.GetComponent<AnimationSolver>() == null)
        {
            this.hint_bg_0.AddComponent<AnimationSolver>();
        }
        if (this.hint_bg_1.GetComponent<AnimationSolver>() == null)
        {
            this.hint_bg_1.AddComponent<AnimationSolver>();
        }
        if (this.hint_0.GetComponent<AnimationSolver>() == null)
        {
            this.hint_0.gameObject.AddComponent<AnimationSolver>();
        }
        if (this.hint_1.GetComponent<AnimationSolver>() == null)
        {
            this.hint_1.gameObject.AddComponent<AnimationSolver>();
        }
        if (this.hint_1_f.GetComponent<AnimationSolver>() == null)
        {
            this.hint_1_f.gameObject.AddComponent<AnimationSolver>();
        }
        if (this.matta_bg_0.GetComponent<AnimationSolver>() == null)
        {
            this.matta_bg_0.gameObject.AddComponent<AnimationSolver>();
        }
        if (this.matta_bg_1.GetComponent<AnimationSolver>() == null)
        {
            this.matta_bg_1.gameObject.AddComponent<AnimationSolver>();
        }
        if (this.matta_0.GetComponent<AnimationSolver>() == null)
        {
            this.matta_0.gameObject.AddComponent<AnimationSolver>();
        }
        if (this.matta_1.GetComponent<AnimationSolver>() == null)
        {
            this.matta_1.gameObject.AddComponent<AnimationSolver>();
        }
        if (this.matta_1_f.GetComponent<AnimationSolver>() == null)
        {
            this.matta_1_f.gameObject.AddComponent<AnimationSolver>();
        }
        // Outside dojo mode both groups are deactivated; ShowAnimation checks activeSelf and skips
        // them.
        if (!global::Global.IsDojoMode())
        {
            this.hint_root.SetActive(false);
            this.matta_root.SetActive(false);
        }
        if (this.isPlayer == 0)
        {
            this.GameMes2P_1.SetActive(false);
            this.GameMes2P_2.SetActive(false);
        }
        else if (this.isPlayer == 1)
        {
            this.GameMes2P_1.SetActive(true);
            this.GameMes2P_1.GetComponent<UITexture>().mainTexture = (Resources.Load("UI/I1/I1_gameMesP_1") as Texture);
        }
        else
        {
            this.GameMes2P_1.SetActive(true);
            this.GameMes2P_1.GetComponent<UITexture>().mainTexture = (Resources.Load("UI/I1/I1_gameMesP_2") as Texture);
        }
        Game.GameEngine.KillTimer(Game.GameEngine.TimeReplay.TimerID);
        // The result is recorded in Start, so each banner instance adds one dojo result and then
        // saves all user data. m_nEndResult 0 counts as a win, 1 as a loss, and any other value as
        // a draw.
        if (global::Global.IsDojoMode())
        {
            if (Game.GameEngine.m_nEndResult == 0)
            {
                global::Global.g_userInfo.AddDojoWin();
            }
            else if (Game.GameEngine.m_nEndResult == 1)
            {
                global::Global.g_userInfo.AddDojoLose();
            }
            else
            {
                global::Global.g_userInfo.AddDojoDraw();
            }
            global::ShogiSaveData.g_shogiSaveData.SaveAllUserData();
        }
        this.ShowAnimation();
    }
    public void ShowAnimation()
    {
        this.GameMesBg_1.GetComponent<AnimationSolver>().FadeIn(0f, 0.5f, 0f, 1f);
        if (this.isPlayer != 0)
        {
            this.GameMes2P_1.GetComponent<AnimationSolver>().FadeIn(0.6666667f, 0.16666667f, 0f, 1f);
        }
        // Win_1 and Win_2 mirror each other, moving in from x -980 and 980 to -148 and 148 with
        // the same timing, while their last vector goes from 0.2 on y to one.
        this.Win_1.GetComponent<AnimationSolver>().FadeIn(0.23333333f, 0.1f, new Vector3(-980f, 0f, 0f), new Vector3(-148f, 0f, 0f), 0.25f, 1f, new Vector3(1f, 0.2f, 1f), Vector3.one);
        this.Win_2.GetComponent<AnimationSolver>().FadeIn(0.23333333f, 0.1f, new Vector3(980f, 0f, 0f), new Vector3(148f, 0f, 0f), 0.25f, 1f, new Vector3(1f, 0.2f, 1f), Vector3.one);
        base.StartCoroutine(this.MoveSideTitle());
        // delay starts at 1.5. Each active group adds 0.5 for its true variant or 1 for its false
        // one, giving a range of 1.5 to 3.5. For example, in dojo mode with isHint true and isMata
        // false: 1.5 + 0.5 + 1 = 3.
        float delay = 1.5f;
        if (this.hint_root.activeSelf)
        {
            if (this.isHint)
            {
                // The all-zero calls go to the other variant's objects. hint_1 runs 0.5 → 1 and
                // then, from 0.6, 1 → 0. hint_1_f stays at 1 while its vectors go 1.5 → 0.9, then
                // 0.96 → 1.
                this.hint_bg_0.GetComponent<AnimationSolver>().FadeIn(0f, 0f, 0f, 0f);
                this.hint_0.GetComponent<AnimationSolver>().FadeIn(0f, 0f, 0f, 0f);
                this.hint_bg_1.GetComponent<AnimationSolver>().FadeIn(0f, 0.8f, 0f, 1f);
                this.hint_1.GetComponent<AnimationSolver>().FadeIn(0f, 0.5f, 0.5f, 1f);
                this.hint_1_f.GetComponent<AnimationSolver>().FadeIn(0f, 0.5f, 0.5f, 1f, new Vector3(1.5f, 1.5f, 1f), new Vector3(0.9f, 0.9f, 1f));
                this.hint_1.GetComponent<AnimationSolver>().FadeIn(0.6f, 0.2f, 1f, 0f);
                this.hint_1_f.GetComponent<AnimationSolver>().FadeIn(0.6f, 0.2f, 1f, 1f, new Vector3(0.96f, 0.96f, 1f), new Vector3(1f, 1f, 1f));
                delay += 0.5f;
            }
            else
            {
                this.hint_bg_1.GetComponent<AnimationSolver>().FadeIn(0f, 0f, 0f, 0f);
                this.hint_1.GetComponent<AnimationSolver>().FadeIn(0f, 0f, 0f, 0f);
                this.hint_1_f.GetComponent<AnimationSolver>().FadeIn(0f, 0f, 0f, 0f);
                this.hint_bg_0.GetComponent<AnimationSolver>().FadeIn(0f, 0.5f, 0f, 1f);
                // Each object of the _0 pair runs 0 → 1 in a first step and 1 → 0 in a second step
                // starting at 1.5.
                this.hint_bg_0.GetComponent<AnimationSolver>().FadeIn(1.5f, 0.8333333f, 1f, 0f);
                this.hint_0.GetComponent<AnimationSolver>().FadeIn(0f, 0.5f, 0f, 1f);
                this.hint_0.GetComponent<AnimationSolver>().FadeIn(1.5f, 0.8333333f, 1f, 0f);
                delay += 1f;
            }
        }
        if (this.matta_root.activeSelf)
        {
            // Same pattern as the hint group, except matta_1_f's vectors run 1.5 → 0.96, then 0.9
            // → 1.
            if (this.isMata)
            {
                this.matta_bg_0.GetComponent<AnimationSolver>().FadeIn(0f, 0f, 0f, 0f);
                this.matta_0.GetComponent<AnimationSolver>().FadeIn(0f, 0f, 0f, 0f);
                this.matta_bg_1.GetComponent<AnimationSolver>().FadeIn(0f, 0.8f, 0f, 1f);
                this.matta_1.GetComponent<AnimationSolver>().FadeIn(0f, 0.5f, 0.5f, 1f);
                this.matta_1_f.GetComponent<AnimationSolver>().FadeIn(0f, 0.5f, 0.5f, 1f, new Vector3(1.5f, 1.5f, 1f), new Vector3(0.96f, 0.96f, 1f));
                this.matta_1.GetComponent<AnimationSolver>().FadeIn(0.6f, 0.2f, 1f, 0f);
                this.matta_1_f.GetComponent<AnimationSolver>().FadeIn(0.6f, 0.2f, 1f, 1f, new Vector3(0.9f, 0.9f, 1f), new Vector3(1f, 1f, 1f));
                delay += 0.5f;
            }
            else
            {
                this.matta_bg_1.GetComponent<AnimationSolver>().FadeIn(0f, 0f, 0f, 0f);
                this.matta_1.GetComponent<AnimationSolver>().FadeIn(0f, 0f, 0f, 0f);
                this.matta_1_f.GetComponent<AnimationSolver>().FadeIn(0f, 0f, 0f, 0f);
                this.matta_bg_0.GetComponent<AnimationSolver>().FadeIn(0f, 0.5f, 0f, 1f);
                this.matta_bg_0.GetComponent<AnimationSolver>().FadeIn(1.5f, 0.8333333f, 1f, 0f);
                this.matta_0.GetComponent<AnimationSolver>().FadeIn(0f, 0.5f, 0f, 1f);
                this.matta_0.GetComponent<AnimationSolver>().FadeIn(1.5f, 0.8333333f, 1f, 0f);
                delay += 1f;
            }
        }
        base.StartCoroutine(this.EndCharacterMessage(delay));
    }
    private IEnumerator EndCharacterMessage(float delay)
    {
        yield return new WaitForSeconds(delay);
        yield break;
    }
    private IEnumerator MoveSideTitle()
    {
        yield return new WaitForSeconds(0.3f);
        // After the 0.3 s wait, both titles drift 12 units further out, from ±148 to ±160, over
        // the second argument of 1.
        this.Win_1.GetComponent<AnimationSolver>().FadeIn(0f, 1f, new Vector3(-148f, 0f, 0f), new Vector3(-160f, 0f, 0f), 1f, 1f);
        this.Win_2.GetComponent<AnimationSolver>().FadeIn(0f, 1f, new Vector3(148f, 0f, 0f), new Vector3(160f, 0f, 0f), 1f, 1f);
        yield break;
    }
    public void HideAnimation()
    {
        if (!this.isFinished)
        {
            return;
        }
        this.isFinished = false;
        // The engine call with 12 and the jingle fade happen at once. Destroy waits 0.5 s, which
        // is longer than the root's 0.1667 step.
        base.transform.GetComponent<AnimationSolver>().FadeIn(0f, 0.16666667f, 1f, 0f);
        Game.GameEngine.OnAnimEnd(12);
        SoundManager.m_pYomiSound.FadeOutJingle();
        // Replay buttons return only outside rating and dojo mode; in those modes this class shows
        // no buttons again after Start's HideAllButtons.
        if (!global::Global.IsRatingMode() && !global::Global.IsDojoMode())
        {
            ControlButton_Root.Instance.ShowSelctedButtonRoot(ControlButton_Root.BUTTON_ROOT.REPLAY);
        }
        UnityEngine.Object.Destroy(base.gameObject, 0.5f);
    }
    private void Update()
    {
        // Key checks are skipped while the MessageControl panel's alpha is above 0, so a visible
        // message panel blocks dismissing the banner.
        if (MessageControl.ME.gameObject.GetComponent<UIPanel>().alpha > 0f)
        {
            return;
        }
        this.CheckKeyEvent();
    }

    public override void OnKeyHold(KEYS key, int nController)
    {
    }

    public override void OnKeyPress(KEYS key, int nController)
    {
        // Only A and ALT_A dismiss the banner; other keys and holds do nothing here.
        if (key == KEYS.A || key == KEYS.ALT_A)
        {
            this.HideAnimation();
        }
    }
}
