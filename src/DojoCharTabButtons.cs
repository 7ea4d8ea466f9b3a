/*
 * Passes the pressed button's object name to OnCommand on the DojoCharTab on the same object.
 */
using UnityEngine;

public class DojoCharTabButtons : MonoBehaviour {
   
    DojoCharTab dojoCharTab;
	// Use this for initialization
	void Start () {
        dojoCharTab = transform.GetComponent<DojoCharTab>();
	}

    public void PressedButtons(GameObject obj)
    {
        dojoCharTab.OnCommand(obj.name);
    }
}
