/*
 * Sends clicks on the four command buttons, chosen by object name, to DojoSettingWnd.OnCommand
 * after playing their click animation, and ignores clicks while its IsEnableKey is false.
 */
using UnityEngine;

public class DojoSettingButtons : MonoBehaviour
{

	private DojoSettingWnd dojoSettingWnd;
	private void Start()
	{
		dojoSettingWnd = transform.GetComponent<DojoSettingWnd>();
	}

	public void PressedButtons(GameObject obj)
	{
		if (!dojoSettingWnd.IsEnableKey())
			return;
		// Any other object name does nothing.
		switch (obj.name)
		{
			case "btnB":
				obj.GetComponent<AnimationSolver>().ClickCmdButton();
				dojoSettingWnd.OnCommand("btnB");
				break;
			case "btnStart":
				obj.GetComponent<AnimationSolver>().ClickCmdButton();
				dojoSettingWnd.OnCommand("btnStart");
				break;
			case "btnFormat":
				obj.GetComponent<AnimationSolver>().ClickCmdButton();
				dojoSettingWnd.OnCommand("btnFormat");
				break;
			case "btnSelect":
				obj.GetComponent<AnimationSolver>().ClickCmdButton();
				dojoSettingWnd.OnCommand("btnSelect");
				break;
		}
	}
}
