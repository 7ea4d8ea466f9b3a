/*
 * Shows a modal message dialog through a single instance reached by the static ME. OnShowWindow
 * stores the button layout type, the target panel id and the callback, resets the text and
 * buttons, fades in after 0.1 s, sets the default focus 0.3 s later and unlocks keys at 0.4 s. Key
 * presses go through Update, CheckKeyEvent and OnKeyPress, which move idx with wraparound or click
 * the focused button. OnClickButton accepts one click per showing, closes the dialog, and 0.67 s
 * later stops button animations and calls OnClick_MessageControl with the panel id and the
 * button's btnIndex.
 */
using UnityEngine;
using System.Collections;

public class MessageControl : KeyEventHandler {
    /// <summary>
    /// Assigned in Awake. The static OnShowWindow works through it, so an instance must have woken
    /// first.
    /// </summary>
    public static MessageControl ME;
    // msgType values: 0 two buttons (yes, no), 1 one button, 2 three buttons.
    public enum PRESET_INDEX { YESNO, OK, YESNOCANCEL }

    private bool isEnableKey;
    /// <summary>
    /// The msgType of the current dialog. It picks both btn_root[g_bRootIndex] and the button
    /// array: 0 for btns0, 1 for btns1, 2 for btns2.
    /// </summary>
    private int g_bRootIndex;
    private static int targetPanelID = -1;
    /// <summary>
    /// When set, OnKeyPress accepts keys only from the controller whose turn it is. Close clears
    /// it.
    /// </summary>
    private bool m_bCheck2PTurn;
    /// <summary>
    /// True from OnShowWindow until FadeOutAnim finishes, so it stays true for 0.4 s after Close.
    /// </summary>
    private bool m_bIsActivated;

    public GameObject msgBG;
    public GameObject msgText;
    public GameObject[] btn_root;
    public GameObject[] btns0;
    public GameObject[] btns1;
    public GameObject[] btns2;
    /// <summary>
    /// Index of the focused button within the array for the current g_bRootIndex.
    /// </summary>
    public int idx;
    /// <summary>
    /// Guards against a second click. Only OnShowWindow clears it.
    /// </summary>
    private bool buttonPressed = false;

    private static MessageControlEvent targetMsgEvent;

    void Awake() {
        ME = this;
        // Overrides the inspector value with the child named msgWnd_BG. Without that child,
        // .gameObject throws.
        msgBG = transform.Find("msgWnd_BG").gameObject;

        InitAnimation();
    }

    private void InitAnimation() {
        if (msgBG.GetComponent<AnimationSolver>() == null) msgBG.AddComponent<AnimationSolver>();
        for (int i = 0; i < btn_root.Length; i++) {
            if (btn_root[i].GetComponent<AnimationSolver>() == null) btn_root[i].AddComponent<AnimationSolver>();
        }
        for (int i = 0; i < btns0.Length; i++) {
            if (btns0[i].GetComponent<AnimationSolver>() == null) btns0[i].AddComponent<AnimationSolver>();
        }
        for (int i = 0; i < btns1.Length; i++) {
            if (btns1[i].GetComponent<AnimationSolver>() == null) btns1[i].AddComponent<AnimationSolver>();
        }
        for (int i = 0; i < btns2.Length; i++) {
            if (btns2[i].GetComponent<AnimationSolver>() == null) btns2[i].AddComponent<AnimationSolver>();
        }
        if (msgText.GetComponent<AnimationSolver>() == null) msgText.AddComponent<AnimationSolver>();
    }

    // Use this for initialization
    void Start() {

    }

    /// <summary>
    /// Puts the background and text at the values FadeInAnim starts from (0 and scale 0.9). It also
    /// unfocuses every button in all three arrays so focus left from an earlier dialog is cleared.
    /// </summary>
    void OnInitWindow(string str) {

        msgBG.GetComponent<AnimationSolver>().SetInit(0, Vector3.one * 0.9f);
        msgText.GetComponent<UILabel>().text = str;
        msgText.GetComponent<AnimationSolver>().SetInit(0, Vector3.one * 0.9f);
        for (int i = 0; i < btn_root.Length; i++) {
            btn_root[i].GetComponent<AnimationSolver>().SetInit(0, Vector3.one);
        }
        for (int i = 0; i < btns0.Length; i++) {
            btns0[i].GetComponent<AnimationSolver>().LooseFocus();
        }
        for (int i = 0; i < btns1.Length; i++) {
            btns1[i].GetComponent<AnimationSolver>().LooseFocus();
        }
        for (int i = 0; i < btns2.Length; i++) {
            btns2[i].GetComponent<AnimationSolver>().LooseFocus();
        }
    }

    /// <summary>
    /// Leaving defaultIndex at -1 lets FadeInAnim pick a focus by type: type 0 focuses index 1,
    /// type 1 index 0, type 2 index 2. The callback and panel id are static, so a new call replaces
    /// those of a dialog still open.
    /// </summary>
    public static void OnShowWindow(string msgText, int msgType, int targetpanelid = -1, MessageControlEvent targetmsgevent = null, int defaultIndex = -1, bool bCheck2PTurn = false) {
        ME.g_bRootIndex = msgType;
        ME.m_bCheck2PTurn = bCheck2PTurn;
        targetPanelID = targetpanelid;
        targetMsgEvent = targetmsgevent;

        // 初期化処理
        ME.OnInitWindow(msgText);

        ME.isEnableKey = false;
        ME.m_bIsActivated = true;
        ME.buttonPressed = false;

        ME.StartCoroutine(ME.FadeInAnim(0.1f, defaultIndex));
        ME.StartCoroutine(ME.ChangeLockState());
    }

    /// <summary>
    /// Clicks from mouse and keys both come here. The guard makes only the first one count until
    /// the next OnShowWindow.
    /// </summary>
    public void OnClickButton(MessageControlClick btn) {
        if (buttonPressed) return;
        buttonPressed = true;
        //コールバック関数呼び出し
        //クリックされたボタンを返している

        SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_SET);
        btn.GetComponent<AnimationSolver>().StopAllAnims();
        btn.GetComponent<AnimationSolver>().On_Click();
        // Close starts the 0.4 s fade-out. The callback follows at 0.67 s, after the dialog has
        // faded.
        Close();
        StartCoroutine(IEnumeratorOnClick(btn));
    }

    private IEnumerator IEnumeratorOnClick(MessageControlClick btn) {
        yield return new WaitForSeconds(0.67f);

        // Stops the coroutines on each button's AnimationSolver so no running animation changes
        // the buttons after the callback.
        foreach (var c in GetComponentsInChildren<MessageControlClick>()) {
            if (c.GetComponent<AnimationSolver>() != null)
                c.GetComponent<AnimationSolver>().StopAllCoroutines();
        }
        // Removes any TweenScale or TweenAlpha component from the clicked button before the
        // callback runs.
        if (btn.gameObject.GetComponent<TweenScale>() != null) {
            Destroy(btn.gameObject.GetComponent<TweenScale>());
        }
        if (btn.gameObject.GetComponent<TweenAlpha>() != null) {
            Destroy(btn.gameObject.GetComponent<TweenAlpha>());
        }

        targetMsgEvent.OnClick_MessageControl(targetPanelID, btn.btnIndex);
    }

    IEnumerator ChangeLockState() {
        // 0.4 s matches the 0.1 s fade delay plus the 0.3 s wait before the default focus is set,
        // so keys unlock about when a button gets focus.
        yield return new WaitForSeconds(0.4f);
        isEnableKey = true;
    }

    public bool IsActivated() {
        return m_bIsActivated;
    }

    public void Close() {
        isEnableKey = false;
        m_bCheck2PTurn = false;
        StartCoroutine(FadeOutAnim());
    }

    /// <summary>
    /// Only the button root for the current type fades in. The others stay at their OnInitWindow
    /// values. An unknown type with no defaultIndex leaves idx unchanged.
    /// </summary>
    IEnumerator FadeInAnim(float delay, int defaultIndex) {
        yield return new WaitForSeconds(delay);

        transform.GetComponent<UIPanel>().alpha = 1;
        msgBG.GetComponent<AnimationSolver>().FadeIn(0, 1f / 6f, 0, 1, Vector3.one * 0.9f, Vector3.one);
        msgText.GetComponent<AnimationSolver>().FadeIn(0, 1f / 6f, 0, 1, Vector3.one * 0.9f, Vector3.one);
        btn_root[g_bRootIndex].GetComponent<AnimationSolver>().FadeIn(0, 1f / 6f, 0, 1);

        yield return new WaitForSeconds(0.3f);
        if (defaultIndex >= 0) {
            SetFocus(g_bRootIndex, defaultIndex);
            idx = defaultIndex;
        }
        else {
            switch (g_bRootIndex) {
                case 0:
                    SetFocus(g_bRootIndex, 1);
                    idx = 1;
                    break;
                case 1:
                    SetFocus(g_bRootIndex, 0);
                    idx = 0;
                    break;
                case 2:
                    SetFocus(g_bRootIndex, 2);
                    idx = 2;
                    break;
                default:
                    break;
            }
        }

    }

    IEnumerator FadeOutAnim() {
        yield return new WaitForSeconds(0.2f);

        // FadeIn runs here with 1→0 values to fade out. After 0.2 s plus 0.2 s the panel is hidden
        // and m_bIsActivated clears.
        msgBG.GetComponent<AnimationSolver>().FadeIn(0, 1f / 6f, 1, 0, Vector3.one, Vector3.one * 0.9f);
        btn_root[g_bRootIndex].GetComponent<AnimationSolver>().FadeIn(0, 0.1f, 1, 0);
        msgText.GetComponent<AnimationSolver>().FadeIn(0, 0.1f, 1, 0);
        yield return new WaitForSeconds(0.2f);

        transform.GetComponent<UIPanel>().alpha = 0;
        m_bIsActivated = false;
    }

    /// <summary>
    /// For types 0 and 2 only focusObjIdx gets focus and every other button loses it, so an
    /// out-of-range index leaves no button focused. Type 1 ignores focusObjIdx and focuses
    /// btns1[0].
    /// </summary>
    public void SetFocus(int msgType, int focusObjIdx) {
        switch (msgType) {
            case 0:    // 1行、3ボタン　中央選択
                for (int i = 0; i < btns0.Length; i++) {
                    if (i == focusObjIdx)
                        btns0[i].GetComponent<AnimationSolver>().SetFocus();
                    else
                        btns0[i].GetComponent<AnimationSolver>().LooseFocus();
                }
                break;
            case 1:    // 1行、1ボタン　OK
                btns1[0].GetComponent<AnimationSolver>().SetFocus();
                break;
            case 2:    // 2行、3ボタン　ハメ手の注意用
                for (int i = 0; i < btns2.Length; i++) {
                    if (i == focusObjIdx)
                        btns2[i].GetComponent<AnimationSolver>().SetFocus();
                    else
                        btns2[i].GetComponent<AnimationSolver>().LooseFocus();
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Key events are polled only while isEnableKey is true, that is 0.4 s after showing and until
    /// Close.
    /// </summary>
    private void Update() {
        if (!isEnableKey)
            return;
        CheckKeyEvent();
    }

    /// <summary>
    /// Held keys are ignored. Only presses act.
    /// </summary>
    public override void OnKeyHold(KEYS key, int nController) {
    }

    public override void OnKeyPress(KEYS key, int nController) {
        // MM_GetTurn_1P2P is offset by one to match controller numbers, so a turn value of 0
        // accepts only controller 1.
        if (m_bCheck2PTurn && Global.Is2PGame() && Global.IsVSController() && nController != (int)Game.GameEngine.MM_GetTurn_1P2P() + 1)
            return;
        switch (key) {
            #region 十字左
            case KEYS.LEFT:
            case KEYS.ALT_LEFT:
                SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_CURSOR);
                // Wraps from 0 to the last button, e.g. with three buttons idx goes from 0 to -1
                // and then to 2.
                --idx;
                if (idx < 0) {
                    switch (g_bRootIndex) {
                        case 0:    // 1行、3ボタン　中央選択
                            idx = btns0.Length - 1;
                            break;
                        case 1:    // 1行、1ボタン　OK

                            idx = btns1.Length - 1;
                            break;
                        case 2:    // 2行、3ボタン　ハメ手の注意用

                            idx = btns2.Length - 1;
                            break;
                        default:
                            break;
                    }
                }
                SetFocus(g_bRootIndex, idx);
                break;
            #endregion
            #region 十字右
            case KEYS.RIGHT:
            case KEYS.ALT_RIGHT:
                SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_CURSOR);
                // Wraps past the last button back to 0. Type 1 has one button, so idx always
                // returns to 0.
                ++idx;
                switch (g_bRootIndex) {
                    case 0:    // 1行、3ボタン　中央選択
                        if (idx >= btns0.Length)
                            idx = 0;
                        break;
                    case 1:    // 1行、1ボタン　OK
                        idx = 0;
                        break;
                    case 2:    // 2行、3ボタン　ハメ手の注意用
                        if (idx >= btns2.Length)
                            idx = 0;
                        break;
                    default:
                        break;
                }
                SetFocus(g_bRootIndex, idx);
                break;
            #endregion
            #region Aボタン
            case KEYS.A:
            case KEYS.ALT_A:
                // Clicks the button at idx in the current type's array, so idx must lie within
                // that array.
                switch (g_bRootIndex) {
                    case 0:    // 1行、3ボタン　中央選択
                        OnClickButton(btns0[idx].GetComponent<MessageControlClick>());
                        break;
                    case 1:    // 1行、1ボタン　OK
                        OnClickButton(btns1[idx].GetComponent<MessageControlClick>());
                        break;
                    case 2:    // 2行、3ボタン　ハメ手の注意用
                        OnClickButton(btns2[idx].GetComponent<MessageControlClick>());
                        break;
                    default:
                        break;
                }
                break;
            #endregion
            default:
                break;
        }
    }

}
