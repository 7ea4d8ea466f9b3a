/*
 * A key-driven panel cycles a 1-based index from 1 to 16 and shows the matching texture, loaded
 * from Resources under UI/F1, on the child named SetParamParam_1. Left and right presses step the
 * index down or up with wraparound. Presses are read only once the show fade has run for 0.7
 * seconds, and only while the MessageControl panel is not fully opaque. MyDestroy locks keys,
 * fades out and sets the widget alpha to zero after 0.33 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class KiryogukTab : KeyEventHandler
{
    public bool isEnableKey;

    public GameObject itemObj;
    [HideInInspector]
    public int setparm1Idx = 1;

    int curSelectedItemIdx;

    /// <summary>
    /// Entry i is shown when setparm1Idx is i+1, so the 16 entries match the wrap bounds in
    /// OnChange1.
    /// </summary>
    string[] itemStrList =
        {
            "F1_Param_Text_01",
            "F1_Param_Text_02",
            "F1_Param_Text_03",
            "F1_Param_Text_04",
            "F1_Param_Text_05",
            "F1_Param_Text_06",
            "F1_Param_Text_07",
            "F1_Param_Text_08",
            "F1_Param_Text_09",
            "F1_Param_Text_10",
            "F1_Param_Text_11",
            "F1_Param_Text_12",
            "F1_Param_Text_13",
            "F1_Param_Text_14",
            "F1_Param_Text_15",
            "F1_Param_Text_16",
        };

    Texture tex;

    #region UNITY_CALLBACK
    void Awake()
    {
        // Ensures the AnimationSolver that OnInitWindow, FadeInAnim and FadeOutAnim fetch with
        // GetComponent exists.
        if (transform.GetComponent<AnimationSolver>() == null)
        {
            gameObject.AddComponent<AnimationSolver>();
        }
        Init();
    }
    #endregion

    #region PUBLIC_METHOD
    public void Init()
    {
        setparm1Idx = 1;
        curSelectedItemIdx = 0;
        SetParamTex1();
    }
    /// <summary>
    /// initLevel is 1-based: 3 loads F1_Param_Text_03, while 0 or 17 makes SetTexture index outside
    /// itemStrList.
    /// </summary>
    public void SetValue(int initLevel)
    {
        setparm1Idx = initLevel;
        curSelectedItemIdx = initLevel;
        SetParamTex1();
    }
    public void OnChange1(int direction)
    {
        // Direction 0 decrements, so 1 wraps to 16, and direction 1 increments, so 16 wraps to 1.
        // Any other value leaves the index alone but still reloads the texture.
        if (direction == 0)
        {
            setparm1Idx--;
            if (setparm1Idx < 1)
            {
                setparm1Idx = 16;
            }
        }
        else if (direction == 1)
        {
            setparm1Idx++;
            if (setparm1Idx > 16)
            {
                setparm1Idx = 1;
            }
        }
        SetParamTex1();
    }
    void SetParamTex1()
    {
        SetTexture(setparm1Idx - 1);
    }
    public void SetTexture(int childIdx)
    {
        // childIdx is 0-based; a missing or non-Texture asset leaves tex null.
        tex = Resources.Load("UI/F1/" + itemStrList[childIdx]) as Texture;
        itemObj.transform.Find("SetParamParam_1").GetComponent<UITexture>().mainTexture = tex;
    }
    public void ChangeFoucsTexture(int focusIndex)
    {
    }
    public void SetCurrentSelectedItemIdx(int idx)
    {
        curSelectedItemIdx = idx;
    }
    #endregion

    public void OnInitWindow()
    {
        GetComponent<AnimationSolver>().SetInit(0.0f, Vector3.one * 0.875f);
    }

    public void Initialize()
    {
        ChangeFoucsTexture(0);
    }
    public void OnShowWindow()
    {
        FadeInAnim();

        ChangeFoucsTexture(1);
        // Update returns before CheckKeyEvent until this coroutine sets isEnableKey 0.7 seconds
        // later.
        StartCoroutine(ChangeLockState());
    }

    IEnumerator ChangeLockState()
    {
        yield return new WaitForSeconds(0.7f);
        isEnableKey = true;
    }

    void FadeInAnim()
    {
        transform.GetComponent<AnimationSolver>().FadeIn(0.1f, 0.4f, 0.0f, 1.0f, Vector3.one * 0.875f, Vector3.one);
    }

    void FadeOutAnim()
    {
        transform.GetComponent<AnimationSolver>().FadeIn(0.0f, 0.33f, 1.0f, 0.0f, Vector3.one, Vector3.one * 0.9f);
    }

    public void MyDestroy()
    {
        isEnableKey = false;
        FadeOutAnim();
        // The delay equals the 0.33 passed to FadeIn in FadeOutAnim.
        StartCoroutine(HidePanel(0.33f));
    }

    IEnumerator HidePanel(float delay)
    {
        yield return new WaitForSeconds(delay);
        transform.GetComponent<UIWidget>().alpha = 0;
    }

    void OnCommand(int nCommand)
    {

    }

    public void UpdateComment()
    {
        // Needs a RatingWnd on the parent transform.
        transform.parent.GetComponent<RatingWnd>().SetFocusTexture(1);
    }
    void Update()
    {
        // While the MessageControl panel alpha is exactly 1, no keys are checked here.
        if (MessageControl.ME.gameObject.GetComponent<UIPanel>().alpha == 1.0f)
        {
            return;
        }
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
        switch (key)
        {
            case KEYS.LEFT:
            case KEYS.ALT_LEFT:
                SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_CURSOR);
                PressedLRButton(true);
                break;
            case KEYS.RIGHT:
            case KEYS.ALT_RIGHT:
                SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_CURSOR);
                PressedLRButton(false);
                break;
        }
    }

    /// <summary>
    /// Left becomes direction 0 (previous item), right becomes 1 (next item).
    /// </summary>
    void PressedLRButton(bool isLeft)
    {
        int direction;
        if (isLeft)
        {
            direction = 0;
        }
        else
        {
            direction = 1;
        }
        OnChange1(direction);
    }
}
