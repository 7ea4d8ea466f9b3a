/*
 * Shows a scroll overlay whose textures come from one row of a static table, then dismisses it and
 * applies the player's pending move. Start allows dismissal by setting isFinished to true. It also
 * makes sure an AnimationSolver is present, raises the parent panel's depth and fills the eight
 * UITextures from the row chosen by m_nAnimID. Dismissal is started either by an A or ALT_A press,
 * polled each frame while the message panel is invisible, or by an animation event calling
 * AnimEndEvent. HideAnimation clears isFinished so it runs once. It fades the overlay out, applies
 * the stored human move and re-enables keys at 0.4 s, and destroys the object at 0.5 s.
 */
using Game;
using System;
using System.Collections;
using UnityEngine;

public class GameKakoiSenpeAnim : KeyEventHandler
{
    private void Start()
    {
        // Set before any input can arrive, so the first A press or animation event can start the
        // hide at once.
        this.isFinished = true;
        if (base.gameObject.GetComponent<AnimationSolver>() == null)
        {
            base.gameObject.AddComponent<AnimationSolver>();
        }
        // The parent must carry a UIPanel; with NGUI a depth of 10 draws this panel over panels
        // with a lower depth.
        base.transform.parent.GetComponent<UIPanel>().depth = 10;
        this.ShowAnimation();
    }

    public void ShowAnimation()
    {
        // m_nAnimID picks a row of g_strKakoiTextureStr and must be 0 to 14, or the array access
        // throws IndexOutOfRangeException.
        int nAnimID = this.m_nAnimID;
        // Builds a Resources path such as "UI/I1/Scroll_normal_02" for row 5, column 0; the "as
        // Texture" cast yields null if the asset is missing or is not a texture.
        this.animObj1.GetComponent<UITexture>().mainTexture = (Resources.Load("UI/I1/" + GameKakoiSenpeAnim.g_strKakoiTextureStr[nAnimID, 0]) as Texture);
        this.animObj2.GetComponent<UITexture>().mainTexture = (Resources.Load("UI/I1/" + GameKakoiSenpeAnim.g_strKakoiTextureStr[nAnimID, 1]) as Texture);
        this.animObj3.GetComponent<UITexture>().mainTexture = (Resources.Load("UI/I1/" + GameKakoiSenpeAnim.g_strKakoiTextureStr[nAnimID, 2]) as Texture);
        this.animObj4.GetComponent<UITexture>().mainTexture = (Resources.Load("UI/I1/" + GameKakoiSenpeAnim.g_strKakoiTextureStr[nAnimID, 3]) as Texture);
        this.animObj5.GetComponent<UITexture>().mainTexture = (Resources.Load("UI/I1/" + GameKakoiSenpeAnim.g_strKakoiTextureStr[nAnimID, 4]) as Texture);
        this.animObj6.GetComponent<UITexture>().mainTexture = (Resources.Load("UI/I1/" + GameKakoiSenpeAnim.g_strKakoiTextureStr[nAnimID, 5]) as Texture);
        this.animObj7.GetComponent<UITexture>().mainTexture = (Resources.Load("UI/I1/" + GameKakoiSenpeAnim.g_strKakoiTextureStr[nAnimID, 6]) as Texture);
        this.animObj8.GetComponent<UITexture>().mainTexture = (Resources.Load("UI/I1/" + GameKakoiSenpeAnim.g_strKakoiTextureStr[nAnimID, 4]) as Texture);
    }

    private IEnumerator HideAnimation()
    {
        // Cleared first, so a second A press or AnimEndEvent during the fade cannot start a second
        // hide.
        this.isFinished = false;
        base.transform.GetComponent<AnimationSolver>().FadeOut(0f, 0.4f, 1f, 0f);
        // The 0.4 s invoke fires before the object is destroyed at 0.5 s. Destroying the object
        // first would cancel it, and the move would never be applied.
        base.Invoke("ProcHumanMove", 0.4f);
        yield return new WaitForSeconds(0.5f);
        UnityEngine.Object.Destroy(base.gameObject);
        yield break;
    }

    private void ProcHumanMove()
    {
        // Applies the move stored on GameRes and then turns key input back on, in that order.
        GameEngine.ProcHumanMove2(GameRes.g_GameRes.movePlayForHumanMove);
        GameRes.g_GameRes.EnableKey(true);
    }

    private void Update()
    {
        // While the message panel is visible (alpha above 0), key handling is skipped, so an A
        // press cannot dismiss the overlay behind a message.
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
            // Only starts the hide while isFinished is true, which blocks repeated presses once
            // the hide has begun.
            if (this.isFinished)
            {
                base.StartCoroutine(this.HideAnimation());
            }
        }
    }

    public void AnimEndEvent()
    {
        if (this.isFinished)
        {
            base.StartCoroutine(this.HideAnimation());
        }
    }

    /// <summary>
    /// True means the overlay may be dismissed; HideAnimation sets it to false and nothing sets it
    /// back.
    /// </summary>
    public bool isFinished = true;
    public GameObject animObj1;
    public GameObject animObj2;
    public GameObject animObj3;
    public GameObject animObj4;
    public GameObject animObj5;
    public GameObject animObj6;
    public GameObject animObj7;
    public GameObject animObj8;
    /// <summary>
    /// Row index into g_strKakoiTextureStr; it must be set before Start runs, because Start loads
    /// the textures immediately.
    /// </summary>
    public int m_nAnimID;
    /// <summary>
    /// 15 rows by 7 columns of texture names under UI/I1/. Rows 0 to 4, 5 to 9 and 10 to 14 share
    /// base textures ending in _01, _02 and _03, while the two text textures differ in every row.
    /// </summary>
    public static string[,] g_strKakoiTextureStr = new string[,]
	{
		{
			"Scroll_normal_01",
			"Scroll_normallight_01",
			"Scroll_open_01",
			"Scroll_openlight_01",
			"Scroll_text_01_01",
			"Scroll_text_01_02",
			"Scroll_effect_01"
		},
		{
			"Scroll_normal_01",
			"Scroll_normallight_01",
			"Scroll_open_01",
			"Scroll_openlight_01",
			"Scroll_text_02_01",
			"Scroll_text_02_02",
			"Scroll_effect_01"
		},
		{
			"Scroll_normal_01",
			"Scroll_normallight_01",
			"Scroll_open_01",
			"Scroll_openlight_01",
			"Scroll_text_03_01",
			"Scroll_text_03_02",
			"Scroll_effect_01"
		},
		{
			"Scroll_normal_01",
			"Scroll_normallight_01",
			"Scroll_open_01",
			"Scroll_openlight_01",
			"Scroll_text_04_01",
			"Scroll_text_04_02",
			"Scroll_effect_01"
		},
		{
			"Scroll_normal_01",
			"Scroll_normallight_01",
			"Scroll_open_01",
			"Scroll_openlight_01",
			"Scroll_text_05_01",
			"Scroll_text_05_02",
			"Scroll_effect_01"
		},
		{
			"Scroll_normal_02",
			"Scroll_normallight_02",
			"Scroll_open_02",
			"Scroll_openlight_02",
			"Scroll_text_06_01",
			"Scroll_text_06_02",
			"Scroll_effect_02"
		},
		{
			"Scroll_normal_02",
			"Scroll_normallight_02",
			"Scroll_open_02",
			"Scroll_openlight_02",
			"Scroll_text_07_01",
			"Scroll_text_07_02",
			"Scroll_effect_02"
		},
		{
			"Scroll_normal_02",
			"Scroll_normallight_02",
			"Scroll_open_02",
			"Scroll_openlight_02",
			"Scroll_text_08_01",
			"Scroll_text_08_02",
			"Scroll_effect_02"
		},
		{
			"Scroll_normal_02",
			"Scroll_normallight_02",
			"Scroll_open_02",
			"Scroll_openlight_02",
			"Scroll_text_09_01",
			"Scroll_text_09_02",
			"Scroll_effect_02"
		},
		{
			"Scroll_normal_02",
			"Scroll_normallight_02",
			"Scroll_open_02",
			"Scroll_openlight_02",
			"Scroll_text_10_01",
			"Scroll_text_10_02",
			"Scroll_effect_02"
		},
		{
			"Scroll_normal_03",
			"Scroll_normallight_03",
			"Scroll_open_03",
			"Scroll_openlight_03",
			"Scroll_text_11_01",
			"Scroll_text_11_02",
			"Scroll_effect_03"
		},
		{
			"Scroll_normal_03",
			"Scroll_normallight_03",
			"Scroll_open_03",
			"Scroll_openlight_03",
			"Scroll_text_12_01",
			"Scroll_text_12_02",
			"Scroll_effect_03"
		},
		{
			"Scroll_normal_03",
			"Scroll_normallight_03",
			"Scroll_open_03",
			"Scroll_openlight_03",
			"Scroll_text_13_01",
			"Scroll_text_13_02",
			"Scroll_effect_03"
		},
		{
			"Scroll_normal_03",
			"Scroll_normallight_03",
			"Scroll_open_03",
			"Scroll_openlight_03",
			"Scroll_text_14_01",
			"Scroll_text_14_02",
			"Scroll_effect_03"
		},
		{
			"Scroll_normal_03",
			"Scroll_normallight_03",
			"Scroll_open_03",
			"Scroll_openlight_03",
			"Scroll_text_15_01",
			"Scroll_text_15_02",
			"Scroll_effect_03"
		}
	};
}
