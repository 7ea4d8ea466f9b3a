/*
 * Controls how one quiz answer button looks and whether it can be clicked. Enabling or disabling
 * it changes the image's scale, tint and collider, and focusing changes the image's opacity.
 */
using UnityEngine;

public class QuizItem : MonoBehaviour {
    private bool m_bEnable = false;
    private bool m_bFocus = false;
    public GameObject quizBtnImg;
    public GameObject quizBtnBg;

	void Awake () {
	
	}

    /// <summary>
    /// Fills unassigned references from the hierarchy: the first child is the image, and the
    /// image's first child is the background. Both setters call this before touching the image.
    /// </summary>
    void CheckObjectIsNull() {
        if (quizBtnImg == null) {
            quizBtnImg = this.transform.GetChild(0).gameObject;
        }
        if (quizBtnBg == null) {
            quizBtnBg = quizBtnImg.transform.GetChild(0).gameObject;
        }
    }

    /// <summary>
    /// 有効化セット
    /// </summary>
    /// <param name="bEnable"></param>
    public void SetEnable(bool bEnable) {
        CheckObjectIsNull();
        m_bEnable = bEnable;
        if (m_bEnable) {
            quizBtnImg.transform.localScale = Vector3.one;
            quizBtnImg.GetComponent<UITexture>().color = new Color(1f, 1f, 1f);
            this.GetComponent<BoxCollider>().enabled = true;
        }
        else {
            // A disabled button shrinks to 95% scale, is tinted mid-grey and loses its collider,
            // so it cannot be pressed.
            quizBtnImg.transform.localScale = Vector3.one * 0.95f;
            quizBtnImg.GetComponent<UITexture>().color = new Color(0.5f, 0.5f, 0.5f);
            this.GetComponent<BoxCollider>().enabled = false;
        }
    }

    /// <summary>
    /// フォーカスセット
    /// </summary>
    /// <param name="bFocus"></param>
    public void SetFocus(bool bFocus) {
        CheckObjectIsNull();
        m_bFocus = bFocus;
        if (m_bFocus) {
            quizBtnImg.GetComponent<UITexture>().alpha = 1f;
        }
        else {
            // Unfocused opacity is 165/255, about 0.65.
            quizBtnImg.GetComponent<UITexture>().alpha = 165f / 255f;
        }
    }
}
