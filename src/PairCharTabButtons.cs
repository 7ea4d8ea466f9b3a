/*
 * Passes each pressed button's object name to the PairCharTab on this GameObject.
 */
using UnityEngine;

public class PairCharTabButtons : MonoBehaviour
{
	private PairCharTab pairCharTab;

	// Use this for initialization
	void Start()
	{
		pairCharTab = transform.GetComponent<PairCharTab>();
	}

	public void PressedButtons(GameObject obj)
	{
		pairCharTab.OnCommand(obj.name);
	}
}
