/*
 * Forwards UI button clicks to RatingWnd.OnCommand by the button object's name, after playing its
 * click animation. Clicks are ignored while the message dialog is opaque or the window's key gate
 * is closed.
 */
using UnityEngine;

public class RatingWndButton : MonoBehaviour
{
    RatingWnd ratingWnd;

    // Use this for initialization
    void Start()
    {
        // RatingWnd is looked up on this same GameObject, so the two components must sit together.
        ratingWnd = transform.GetComponent<RatingWnd>();
    }

    // ウィンドウ内ボタン
    public void PressedButtons(GameObject obj)
    {
        if (MessageControl.ME.gameObject.GetComponent<UIPanel>().alpha == 1.0f)
        {
            return;
        }

        if (!ratingWnd.isEnableKey)
        {
            return;
        }

        // Names other than the four commands fall through the switch and are ignored.
        string objName = obj.name;

        switch (objName)
        {
            case "btnB":
                obj.GetComponent<AnimationSolver>().ClickCmdButton();
                ratingWnd.OnCommand("btnB");
                break;

            case "btnStart":
                obj.GetComponent<AnimationSolver>().ClickCmdButton();
                ratingWnd.OnCommand("btnStart");
                break;

            case "btnFormat":
                obj.GetComponent<AnimationSolver>().ClickCmdButton();
                ratingWnd.OnCommand("btnFormat");
                break;

            case "btnSelect":
                obj.GetComponent<AnimationSolver>().ClickCmdButton();
                ratingWnd.OnCommand("btnSelect");
                break;
        }
    }
}
