/*
 * Forwards clicks on the B, start and story buttons to PairSettingWnd.OnCommand after playing
 * their click animation. Clicks are dropped while the window's keys are disabled, and other object
 * names are ignored.
 */
using UnityEngine;

public class PairSettingButtons : MonoBehaviour
{
	private PairSettingWnd pairSettingWnd;

	// Use this for initialization
	void Start()
	{
		pairSettingWnd = transform.GetComponent<PairSettingWnd>();
	}

	public void PressedButtons(GameObject obj)
	{
		if (!pairSettingWnd.IsEnableKey())
		{
			return;
		}
		switch (obj.name)
		{
		case "btnB":
			{
				obj.GetComponent<AnimationSolver>().ClickCmdButton();
				pairSettingWnd.OnCommand("btnB");
			}
			break;
		case "btnStart":
			{
				obj.GetComponent<AnimationSolver>().ClickCmdButton();
				pairSettingWnd.OnCommand("btnStart");
			}
			break;
		case "btnStory":
			{
				obj.GetComponent<AnimationSolver>().ClickCmdButton();
				pairSettingWnd.OnCommand("btnStory");
			}
			break;
		}
	}
}
