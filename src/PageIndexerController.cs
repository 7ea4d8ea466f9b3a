/*
 * Drives one page-indicator dot. The object's name from the ninth character on is read as a
 * one-based page number. Page 1 starts selected and the rest shrink and grey out. A click sends
 * the zero-based page index to the parent's OnClickPageIndex.
 */
using UnityEngine;

public class PageIndexerController : MonoBehaviour {
    /// <summary>
    /// Starts true, so page 1's Selected call in Start returns at once while the other pages run
    /// their Deselected tweens.
    /// </summary>
    bool state = true;

    private void Start() {
        if (int.Parse(transform.name.Substring(8)) == 1) {
            Selected();
            return;
        }
        Deselected();
    }

    public void Selected() {
        if (state)
            return;
        state = true;
        TweenScale.Begin(gameObject, 0.3f, Vector3.one);
        TweenColor.Begin(gameObject, 0.3f, new Color(1, 1, 1));
    }

    public void Deselected() {
        if (!state)
            return;
        state = false;
        TweenScale.Begin(gameObject, 0.3f, Vector3.one * 0.9f);
        TweenColor.Begin(gameObject, 0.3f, new Color(0.5f, 0.5f, 0.5f));
    }

    public void On_ClickPageIndex(GameObject obj) {
        SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_CURSOR);
        // A name whose ninth character onward reads "3" sends page index 2. A non-numeric suffix
        // makes int.Parse throw.
        int pageIdx = int.Parse(obj.name.Substring(8)) - 1;
        transform.parent.SendMessage("OnClickPageIndex", pageIdx);
    }
}
