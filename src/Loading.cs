/*
 * Shows a loading overlay that spins an icon until a target window is ready. ShowLoadingWindow
 * raises an Interlocked flag and starts two coroutines. One turns rotateRoot while the flag is
 * nonzero. The other fades the panel in, waits 0.66 s, then checks ShogiWndMgr every 0.1 s until
 * the window can be shown. It then shows that window, clears the flag and hides the overlay.
 * SetNextWindow has to run before ShowLoadingWindow. Unity will not start coroutines on an
 * inactive object, and Awake deactivates this one, so the caller must activate it first.
 */
using System.Collections;
using UnityEngine;
using System.Threading;

public class Loading : MonoBehaviour
{
    /// <summary>
    /// Seconds between spinner steps. At 22.5° per step a full turn takes 16 steps, about 1.6 s, or
    /// longer when frames are slower than 0.1 s, since it steps at most once per frame.
    /// </summary>
    float timeInterval = 0.1f;

    public static Loading Instance;
    public Transform rotateRoot;

    public enum LOADING_TASK_ID
    {
        LOADING_TASK_STAGE0 = 0,
        LOADING_TASK_STAGE1,
        LOADING_TASK_STAGE2,
        LOADING_TASK_STAGE3,
        LOADING_TASK_STAGE4,
        LOADING_TASK_STAGE5,
        LOADING_TASK_STAGE6,
        LOADING_TASK_STAGE7,
        LOADING_TASK_STAGE8
    }

    public int m_nTaskId = (int)LOADING_TASK_ID.LOADING_TASK_STAGE0;

    int m_nNextWindowId = 0;
    /// <summary>
    /// Time of the last spinner step.
    /// </summary>
    float tmp;

    /// <summary>
    /// 1 while loading, 0 otherwise; a long so it can be read and written through Interlocked.
    /// </summary>
    long m_nLockEngineLoadThreadStatus = 0;

    void Awake()
    {
        Instance = this;

        // ShowLoadingProc fetches AnimationSolver from this object, so it has to be present.
        if (transform.GetComponent<AnimationSolver>() == null)
        {
            gameObject.AddComponent<AnimationSolver>();
        }
        gameObject.SetActive(false);
        m_nLockEngineLoadThreadStatus = 0;
    }

    void Start()
    {
        tmp = Time.time;
    }

    void FixedUpdate()
    {
        UIPanel panel = gameObject.GetComponent<UIPanel>();
        float alpha = panel.alpha;
    }

    public void SetTask(int nTaskId)
    {
        m_nTaskId = nTaskId;
    }

    public void SetNextWindow(int nWindowId)
    {
        m_nNextWindowId = nWindowId;
    }

    public void ShowLoadingWindow()
    {
        tmp = Time.time;
        // Must be set before the coroutines start, because StartCoroutine runs
        // ShowLoadingAnimation up to its first yield at once, and a 0 flag would end the spinner
        // immediately.
        Interlocked.Exchange(ref m_nLockEngineLoadThreadStatus, 1);
        StartCoroutine(ShowLoadingAnimation());
        StartCoroutine(ShowLoadingProc());
    }

    IEnumerator ShowLoadingProc()
    {
        transform.GetComponent<AnimationSolver>().FadeIn(0.1f, 0.1f, 0, 1);
        yield return new WaitForSeconds(0.66f);

        while (!ShogiWndMgr.Instance.CanMoveNextWindow(m_nNextWindowId))
        {
            yield return new WaitForSeconds(0.1f);
        }
        ShogiWndMgr.Instance.ShowNextWindow(m_nNextWindowId);

        // Clearing the flag ends the spinner loop on its next frame.
        Interlocked.Exchange(ref m_nLockEngineLoadThreadStatus, 0);
        gameObject.SetActive(false);
        // Leaves the panel at alpha 0 for the next time the overlay is shown.
        gameObject.GetComponent<UIPanel>().alpha = 0;
    }

    IEnumerator ShowLoadingAnimation()
    {
        // Interlocked.Read gives an atomic 64-bit read of the flag.
        while (Interlocked.Read(ref m_nLockEngineLoadThreadStatus) != 0)
        {
            if (Time.time - tmp > timeInterval)
            {
                tmp = Time.time;
                rotateRoot.localEulerAngles -= new Vector3(0, 0, 22.5f);
            }
            yield return null;
        }
        yield break;
    }
}
