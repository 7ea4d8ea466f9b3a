/*
 * Passes button clicks, keyed by the clicked object's name, to the DojoMenuTab on the same
 * GameObject as OnCommand calls.
 */
using UnityEngine;

public class DojoMenuTabButtons : MonoBehaviour
{
   
    DojoMenuTab dojoMenuTab;

	// Use this for initialization
	void Start () {
        dojoMenuTab = transform.GetComponent<DojoMenuTab>();
    }

    //メニューボタンの処理
    public void PressedButtons(GameObject obj)
    {
        // Names other than the two menu buttons are ignored.
        switch (obj.name)
        {
            case "MenuBtn_easy":
                dojoMenuTab.OnCommand("MenuBtn_easy");
                break;
            case "MenuBtn_normal":
                dojoMenuTab.OnCommand("MenuBtn_normal");
                break;

        }
    }
}
