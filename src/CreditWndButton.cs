/*
 * Passes a touched button on to the CreditWnd on the same object, ignores touches while its keys
 * are locked, and handles only the button named btnB.
 */
using UnityEngine;

public class CreditWndButton : MonoBehaviour
{
    CreditWnd creditWnd;
    // Use this for initialization
    void Start()
    {
        creditWnd = transform.GetComponent<CreditWnd>();
    }

    public void PressedButton(GameObject obj)
    {
        if (creditWnd.IsEnableKey() == false)
            return;

        switch (obj.name)
        {
            case "btnB":
                obj.GetComponent<AnimationSolver>().ClickCmdButton();
                creditWnd.OnCommand("btnB");
                break;
        }
    }

}
