/*
 * Shows one tab of a rating window, fading the tab and its four window roots in and out while
 * isEnableKey gates input. OnShowWindow asks the parent RatingWnd to set focus texture 2, fades in
 * and starts a stored coroutine that unlocks input after 0.7 s. MyDestroy stops that coroutine if
 * it is still pending, locks input, fades out and, after 0.33 s, sets the alpha of the tab and its
 * first child to zero. OnInitWindow sets the starting state that the fade-in animates from.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SeisekiTab : MonoBehaviour
{
    /// <summary>
    /// Set true by ChangeLockState and false by MyDestroy.
    /// </summary>
    [HideInInspector] public bool isEnableKey;
    /// <summary>
    /// Every loop indexes elements 0 to 3, so the array needs at least four entries; any further
    /// entries are never touched.
    /// </summary>
    public GameObject[] m_windowRoot;

    public GameObject btnSelectObj;

    /// <summary>
    /// Kept so MyDestroy can cancel a pending unlock; otherwise a tab closed within 0.7 s of
    /// showing would become key-enabled afterwards.
    /// </summary>
    private Coroutine m_lockCoroutine;

    private void Awake()
    {
        if (transform.GetComponent<AnimationSolver>() == null)
            gameObject.AddComponent<AnimationSolver>();

        for (int i = 0; i < 4; i++)
        {
            if (m_windowRoot[i].GetComponent<AnimationSolver>() == null)
                m_windowRoot[i].AddComponent<AnimationSolver>();
        }
    }

    public void Initialize()
    {
        UpdateComment();
        UpdateBtnFocus();
        SetUserRatingInfo_to_Window();
    }

    private void SetUserRatingInfo_to_Window()
    {
        SetCurInfo_to_WindowRoot1();
        SetHighestScore_to_WindowRoot2();
        SetTotalScore_to_WindowRoot3();
        SetHistory_to_WindowRoot4();
    }

    private void SetCurInfo_to_WindowRoot1()
    {
    }

    private void SetHighestScore_to_WindowRoot2()
    {
    }

    private void SetTotalScore_to_WindowRoot3()
    {
    }

    private void SetHistory_to_WindowRoot4()
    {
    }

    public void OnInitWindow()
    {
        GetComponent<AnimationSolver>().SetInit(0, Vector3.one);

        for (int i = 0; i < 4; i++)
        {
            m_windowRoot[i].GetComponent<AnimationSolver>().SetInit(0f, Vector3.one * 0.9f);
        }
    }

    public void OnShowWindow()
    {
        Initialize();
        FadeInAnim();
        m_lockCoroutine = StartCoroutine(ChangeLockState());
    }

    private IEnumerator ChangeLockState()
    {
        yield return new WaitForSeconds(0.7f);
        isEnableKey = true;
    }

    public void UpdateBtnFocus()
    {
    }

    /// <summary>
    /// The parent must carry a RatingWnd, or GetComponent returns null and the call throws.
    /// </summary>
    public void UpdateComment()
    {
        transform.parent.GetComponent<RatingWnd>().SetFocusTexture(2);
    }

    /// <summary>
    /// The unlock is cancelled before input is locked, so nothing can turn input back on during the
    /// fade-out.
    /// </summary>
    public void MyDestroy()
    {
        if (m_lockCoroutine != null)
        {
            StopCoroutine(m_lockCoroutine);
            m_lockCoroutine = null;
        }
        isEnableKey = false;
        FadeOutAnim();
        StartCoroutine(HidePanel(0.33f));
    }

    /// <summary>
    /// Only alpha is cleared; the object stays active.
    /// </summary>
    private IEnumerator HidePanel(float delay)
    {
        yield return new WaitForSeconds(delay);
        GetComponent<UIWidget>().alpha = 0f;
        transform.GetChild(0).GetComponent<UIWidget>().alpha = 0;
    }

    private void FadeInAnim()
    {
        GetComponent<AnimationSolver>().FadeIn(0f, 0.5f, 0f, 1f);

        for (int i = 0; i < 4; i++)
        {
            m_windowRoot[i].GetComponent<AnimationSolver>().FadeIn(0f, 0.33f, 0f, 1f, Vector3.one * 0.9f, Vector3.one);
        }
    }

    private void FadeOutAnim()
    {
        GetComponent<UIWidget>().alpha = 1f;

        GetComponent<AnimationSolver>().FadeIn(0f, 0.33f, 1f, 0f, Vector3.one, Vector3.one * 0.9f);

        for (int i = 0; i < 4; i++)
        {
            m_windowRoot[i].GetComponent<AnimationSolver>().FadeIn(0f, 0.33f, 1f, 0f, Vector3.one, Vector3.one * 0.9f);
        }
    }

    public void InitAllInfo()
    {
    }

    public void OnCommand(string nCommand)
    {
    }

    private void FixedUpdate()
    {
    }
}
