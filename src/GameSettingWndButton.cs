/*
 * Routes the settings window's button presses to the GameSettingWnd on the same object. Nothing
 * happens until that window reports keys enabled. A press on "btnB", "btnSelect" or "btnStart"
 * plays the pressed object's click animation and then forwards the same name to OnCommand, and any
 * other name is ignored.
 */
using UnityEngine;

public class GameSettingWndButton : MonoBehaviour
{
	private void Awake()
	{
		this.gameSettingWnd = base.transform.GetComponent<GameSettingWnd>();
	}

	private void Start()
	{
	}

	public void PressedButton(GameObject obj)
	{
		if (!this.gameSettingWnd.IsEnableKey())
		{
			return;
		}
		string name = obj.name;
		if (name != null)
		{
			if (name == "btnB")
			{
				obj.GetComponent<AnimationSolver>().ClickCmdButton();
				this.gameSettingWnd.OnCommand("btnB");
				return;
			}
			if (name == "btnSelect")
			{
				obj.GetComponent<AnimationSolver>().ClickCmdButton();
				this.gameSettingWnd.OnCommand("btnSelect");
				return;
			}
			if (name == "btnStart")
			{
				obj.GetComponent<AnimationSolver>().ClickCmdButton();
				this.gameSettingWnd.OnCommand("btnStart");
				return;
			}
		}
	}

	private GameSettingWnd gameSettingWnd;
}
