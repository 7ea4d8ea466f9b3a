/*
 * Routes a clicked button object by its name to OnCommand of the TumeWnd on the same GameObject,
 * fetched in Start. Clicks are dropped while that window's input is locked, and btnX and the
 * TR_btn buttons play their click animation first. Any other name does nothing.
 */
using UnityEngine;

public class TumeButtons : MonoBehaviour
{
	private TumeWnd tumeWnd;

	void Start()
	{
		tumeWnd = transform.GetComponent<TumeWnd>();
	}

	/// <summary>
	/// ボタン
	/// </summary>
	public void PressedButtons(GameObject obj)
	{
		if (!tumeWnd.isEnableKey)
			return;

		switch (obj.name)
		{
			case "PageArrowU":
				tumeWnd.OnCommand("PageArrowU");
				break;
			case "PageArrowD":
				tumeWnd.OnCommand("PageArrowD");
				break;
			case "btnB":
				tumeWnd.OnCommand("btnB");
				break;
			case "btnX":
				obj.GetComponent<AnimationSolver>().On_Click();
				tumeWnd.OnCommand("btnX");
				break;
			case "TR_btn1":
			case "TR_btn2":
			case "TR_btn3":
			case "TR_btn4":
			case "TR_btn5":
			case "TR_btn6":
			case "TR_btn7":
			case "TR_btn8":
			case "TR_btn9":
			case "TR_btn10":
			case "TR_btn11":
			case "TR_btn12":
			case "TR_btn13":
			case "TR_btn14":
			case "TR_btn15":
				obj.GetComponent<AnimationSolver>().On_Click();
				tumeWnd.OnCommand(obj.name);
				break;
		}
	}
}
