/*
 * Stores a button's focus flag and shows it through the AnimationSolver on the same object, which
 * Start adds if missing.
 */
using UnityEngine;

public class TumeItem : MonoBehaviour
{
	private bool m_bFocus;

	// Use this for initialization
	void Start()
	{
		if(transform.GetComponent<AnimationSolver>() == null)
			gameObject.AddComponent<AnimationSolver>();
	}

	public void SetFocus(bool bFocus)
	{
		m_bFocus = bFocus;

		if (m_bFocus)
		{
			transform.GetComponent<AnimationSolver>().SetFocus();
		}
		else
		{
			transform.GetComponent<AnimationSolver>().LooseFocus();
		}
	}
}
