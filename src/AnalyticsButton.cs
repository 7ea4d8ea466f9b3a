/*
 * Handles the analysis window's controls from both keys and clicked buttons, mapping each to the
 * same actions: close, toggle engine analysis, and step to the previous, next, first or last move.
 * Update polls keys through the base class only while isEnableKey is set, and CloseWindow clears
 * it. Navigation is ignored while isAnalysing is true. Each navigation action sends a controller
 * command to GameEngine, then updates AnalysisGraph.Instance's selection and the move list through
 * GameRes. Starting analysis dims every button except the analysis button, shows the progress
 * spinner and resets the selection to move 0.
 */
using UnityEngine;
using System;
using System.Collections;
using GameExtern;
using Game;
using static GameRes;

public class AnalyticsButton : KeyEventHandler
{
    /// <summary>
    /// Static reference assigned in Awake.
    /// </summary>
    public static AnalyticsButton Instance;
    public bool isEnableKey;
    /// <summary>
    /// Index order used by the key handler: 0 close, 1 analysis, 2 next, 3 previous, 4 last, 5
    /// first. ActivateButtons and ShowButtonForPlaying also rely on indexes 1 and 0.
    /// </summary>
    public GameObject[] analysisButtons;
    public GameObject blockTouch;
    public GameObject analysisGraphObj;
    public GameObject progressObj;
    /// <summary>
    /// Set when engine analysis starts and cleared when the analysis toggle stops it; while set,
    /// close and navigation are ignored.
    /// </summary>
    public bool isAnalysing = false;

    void Awake()
    {
        Instance = this;
        // Children are looked up under g_GameRes.analysisRoot by name, so g_GameRes must already
        // be assigned when this Awake runs.
        analysisGraphObj = g_GameRes.analysisRoot.transform.Find("AnalysisGraph").gameObject;
        progressObj = g_GameRes.analysisRoot.transform.Find("Progress").gameObject;
    }

    void Start()
    {
        isEnableKey = true;
    }

    void Update()
    {
        if (!isEnableKey)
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
        // L closes the window unless analysis is running; it is handled before the status check,
        // so closing works in any game status.
        if (key == KEYS.L)
        {
            if (isAnalysing)
            {
                return;
            }

            PlayClickedAnim(analysisButtons[0]);
            SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_CANCEL);
            StartCoroutine(CloseWindow());
            return;
        }

        int nGameStatus = 0;
        // All other keys act only when DoSS_GetStatus returns 1 or the engine is in kaiseki state.
        if (GameExtern.ShogiDXLib.DoSS_GetStatus(ref nGameStatus) != 1 && !GameEngine.IsKaisekiState())
        {
            return;
        }

        switch (key)
        {
            case KEYS.R: // analyze
                PlayClickedAnim(analysisButtons[1]);
                SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_SET);
                // R toggles analysis: if it is running, the engine thread is killed and analysis
                // ended; otherwise the UI is prepared and analysis started.
                if (GameEngine.IsKaisekiState())
                {
                    GameEngine.KillEngineThread();
                    GameEngine.OnKaisekiEnd();
                    isAnalysing = false;
                }
                else
                {
                    // All buttons are dimmed, then the analysis button alone is re-enabled so it
                    // can be pressed again to stop.
                    DeactivateButtons();
                    ActivateButton(analysisButtons[1]);
                    StartProgressAnimation();
                    // The selection is reset to the first move before OnKaisekiStart; the vertical
                    // marker is drawn before the horizontal one because the latter reads
                    // currentGraphPos.
                    AnalysisGraph.Instance.indexPos = 0; // reset.
                    AnalysisGraph.Instance.currentGraphPos = 0;
                    AnalysisGraph.Instance.textPos = 0;
                    AnalysisGraph.Instance.DrawSelectedVerticalLine(0);
                    AnalysisGraph.Instance.DrawSelectedHorizontalLine(0);
                    GameRes.g_GameRes.UpdateAnalysisKifuInfo(AnalysisGraph.Instance.indexPos);
                    isAnalysing = true;
                    GameEngine.OnKaisekiStart();
                }
                break;
            case KEYS.LEFT:
            case KEYS.ALT_LEFT:
                if (isAnalysing)
                {
                    return;
                }
                PlayClickedAnim(analysisButtons[3]);
                SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_CURSOR);
                GameEngine.OnController((int)GameEngine.CONTROLLER.CO_LEFT, true);
                // isUp true steps the graph cursor back one move, matching CO_LEFT.
                AnalysisGraph.Instance.MoveCursor(true);
                break;
            case KEYS.RIGHT:
            case KEYS.ALT_RIGHT:
                if (isAnalysing)
                {
                    return;
                }
                PlayClickedAnim(analysisButtons[2]);
                SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_CURSOR);
                GameEngine.OnController((int)GameEngine.CONTROLLER.CO_RIGHT, true);
                AnalysisGraph.Instance.MoveCursor(false);
                break;
            case KEYS.UP:
            case KEYS.ALT_UP:
                if (isAnalysing)
                {
                    return;
                }
                PlayClickedAnim(analysisButtons[5]);
                SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_CURSOR);
                GameEngine.OnController((int)GameEngine.CONTROLLER.CO_UP, true);
                // Jumps to the first move; DrawSelectedVerticalLine(0) and
                // DrawSelectedHorizontalLine(0) also reset currentGraphPos and textPos.
                AnalysisGraph.Instance.DrawSelectedVerticalLine(0);
                AnalysisGraph.Instance.DrawSelectedHorizontalLine(0);
                AnalysisGraph.Instance.indexPos = 0;
                GameRes.g_GameRes.UpdateAnalysisKifuInfo(AnalysisGraph.Instance.indexPos);
                break;
            case KEYS.DOWN:
            case KEYS.ALT_DOWN:
                if (isAnalysing)
                {
                    return;
                }
                PlayClickedAnim(analysisButtons[4]);
                SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_CURSOR);
                GameEngine.OnController((int)GameEngine.CONTROLLER.CO_DOWN, true);
                // nMove is the last entry's index. From 10 moves on, the list starts 8 before it
                // so the last move sits on row 8; for example, 30 entries give nMove 29, indexPos
                // 21, and rows 21 to 29.
                int nMove = GameEngine.m_nRealCount - 1;
                if (nMove < 10)
                {
                    AnalysisGraph.Instance.indexPos = 0;
                }
                else
                {
                    AnalysisGraph.Instance.indexPos = nMove - 8;
                }
                GameRes.g_GameRes.UpdateAnalysisKifuInfo(AnalysisGraph.Instance.indexPos);
                AnalysisGraph.Instance.DrawSelectedVerticalLine(nMove);
                // The row is nMove itself below 10 moves, otherwise the bottom row 8.
                AnalysisGraph.Instance.DrawSelectedHorizontalLine((nMove < 10) ? nMove : 8);
                break;
        }
    }

    /// <summary>
    /// Shrinks each button to 0.95, halves its alpha and disables its collider so it stops taking
    /// clicks.
    /// </summary>
    public void DeactivateButtons()
    {
        for (int i = 0; i < analysisButtons.Length; i++)
        {
            analysisButtons[i].transform.localScale = Vector3.one * 0.95f;
            analysisButtons[i].GetComponent<UITexture>().alpha = 0.5f;
            analysisButtons[i].GetComponent<BoxCollider>().enabled = false;
        }
    }

    /// <summary>
    /// Restores one button and gives it the COMN_btnC_28 texture; ActivateButtons restores all
    /// buttons and sets index 1 back to COMN_btnC_26.
    /// </summary>
    public void ActivateButton(GameObject obj)
    {
        obj.transform.localScale = Vector3.one;
        obj.GetComponent<UITexture>().alpha = 1.0f;
        obj.GetComponent<BoxCollider>().enabled = true;
        obj.GetComponent<UITexture>().mainTexture = Resources.Load("UI/COMMON/COMN_btnC_28") as Texture;
    }

    public void ActivateButtons()
    {
        for (int i = 0; i < analysisButtons.Length; i++)
        {
            analysisButtons[i].transform.localScale = Vector3.one;
            analysisButtons[i].GetComponent<UITexture>().alpha = 1.0f;
            analysisButtons[i].GetComponent<BoxCollider>().enabled = true;
        }
        analysisButtons[1].GetComponent<UITexture>().mainTexture = Resources.Load("UI/COMMON/COMN_btnC_26") as Texture;
    }

    /// <summary>
    /// The spinner is hidden through alpha, and child 1's RotateObj stops rotating.
    /// </summary>
    public void StopProgressAnimation()
    {
        progressObj.GetComponent<UIWidget>().alpha = 0.0f;
        progressObj.transform.GetChild(1).gameObject.GetComponent<RotateObj>().bRotate = false;
    }

    public void StartProgressAnimation()
    {
        progressObj.GetComponent<UIWidget>().alpha = 1.0f;
        progressObj.transform.GetChild(1).gameObject.GetComponent<RotateObj>().bRotate = true;
    }

    /// <summary>
    /// Dispatches on the clicked object's name, which must match exactly. Nothing happens while
    /// keys are disabled.
    /// </summary>
    public void PressedButton(GameObject obj)
    {
        if (!isEnableKey)
        {
            return;
        }

        int curPos = GameExtern.ShogiDXLib.DoSS_GetCurrentPos(0);
        switch (obj.name)
        {
            case "btn_close":
                if (isAnalysing)
                {
                    return;
                }
                PlayClickedAnim(obj);
                SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_CANCEL);
                StartCoroutine(CloseWindow());
                return; // warning. don't remove return
            case "btn_analysis":
                PlayClickedAnim(obj);
                SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_SET);
                if (GameEngine.IsKaisekiState())
                {
                    GameEngine.KillEngineThread();
                    GameEngine.OnKaisekiEnd();
                    isAnalysing = false;
                }
                else
                {
                    DeactivateButtons();
                    ActivateButton(obj);
                    StartProgressAnimation();
                    AnalysisGraph.Instance.indexPos = 0; // reset.
                    AnalysisGraph.Instance.currentGraphPos = 0;
                    AnalysisGraph.Instance.textPos = 0;
                    AnalysisGraph.Instance.DrawSelectedVerticalLine(0);
                    AnalysisGraph.Instance.DrawSelectedHorizontalLine(0);
                    GameRes.g_GameRes.UpdateAnalysisKifuInfo(AnalysisGraph.Instance.indexPos);
                    isAnalysing = true;
                    GameEngine.OnKaisekiStart();
                }
                break;
            case "btn_next":
                if (isAnalysing)
                {
                    return;
                }
                PlayClickedAnim(obj);
                GameEngine.OnController((int)GameEngine.CONTROLLER.CO_RIGHT, true);
                SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_CURSOR);
                AnalysisGraph.Instance.MoveCursor(false);
                break;
            case "btn_before":
                if (isAnalysing)
                {
                    return;
                }
                PlayClickedAnim(obj);
                GameEngine.OnController((int)GameEngine.CONTROLLER.CO_LEFT, true);
                SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_CURSOR);
                AnalysisGraph.Instance.MoveCursor(true);
                break;
            case "btn_last":
                if (isAnalysing)
                {
                    return;
                }
                PlayClickedAnim(obj);
                GameEngine.OnController((int)GameEngine.CONTROLLER.CO_DOWN, true);
                SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_CURSOR);
                // Same last-move scroll as the DOWN key: indexPos is nMove - 8 from 10 moves on,
                // otherwise 0.
                int nMove = GameEngine.m_nRealCount - 1;
                if (nMove < 10)
                {
                    AnalysisGraph.Instance.indexPos = 0;
                }
                else
                {
                    AnalysisGraph.Instance.indexPos = nMove - 8;
                }
                GameRes.g_GameRes.UpdateAnalysisKifuInfo(AnalysisGraph.Instance.indexPos);
                AnalysisGraph.Instance.DrawSelectedVerticalLine(nMove);
                AnalysisGraph.Instance.DrawSelectedHorizontalLine((nMove < 10) ? nMove : 8);
                break;
            case "btn_first":
                if (isAnalysing)
                {
                    return;
                }
                PlayClickedAnim(obj);
                GameEngine.OnController((int)GameEngine.CONTROLLER.CO_UP, true);
                SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_CURSOR);
                AnalysisGraph.Instance.DrawSelectedVerticalLine(0);
                AnalysisGraph.Instance.DrawSelectedHorizontalLine(0);
                AnalysisGraph.Instance.indexPos = 0;
                GameRes.g_GameRes.UpdateAnalysisKifuInfo(AnalysisGraph.Instance.indexPos);
                break;
        }
    }

    /// <summary>
    /// Waits 0.3 seconds after the click animation and sound start, then hides the window, stops
    /// this handler's key polling and hands key input back to g_GameRes.
    /// </summary>
    IEnumerator CloseWindow()
    {
        yield return new WaitForSeconds(0.3f);
        gameObject.SetActive(false);
        isEnableKey = false;
        g_GameRes.EnableKey(true);
    }

    private void PlayClickedAnim(GameObject obj)
    {
        // AnimationSolver is added on first use and reused afterward.
        if (obj.GetComponent<AnimationSolver>() == null)
        {
            obj.AddComponent<AnimationSolver>();
        }
        obj.GetComponent<AnimationSolver>().ClickCmdButton();
    }

    /// <summary>
    /// When DoSS_GetStatus returns 1, every button is shown and clickable. Any other status hides
    /// all buttons (alpha 0, colliders off) except the close button at index 0.
    /// </summary>
    public void ShowButtonForPlaying()
    {
        int nStatus = 0;
        if (GameExtern.ShogiDXLib.DoSS_GetStatus(ref nStatus) == 1)
        {
            for (int i = 0; i < analysisButtons.Length; i++)
            {
                analysisButtons[i].transform.localScale = Vector3.one;
                analysisButtons[i].GetComponent<UITexture>().alpha = 1.0f;
                analysisButtons[i].GetComponent<BoxCollider>().enabled = true;
            }
            return;
        }

        for (int i = 0; i < analysisButtons.Length; i++)
        {
            analysisButtons[i].transform.localScale = Vector3.one;
            analysisButtons[i].GetComponent<UITexture>().alpha = 0.0f;
            analysisButtons[i].GetComponent<BoxCollider>().enabled = false;
        }
        analysisButtons[0].transform.localScale = Vector3.one;
        analysisButtons[0].GetComponent<UITexture>().alpha = 1.0f;
        analysisButtons[0].GetComponent<BoxCollider>().enabled = true;
    }
}
