/*
 * Passes a clicked command button to the SettingWnd on the same GameObject, found in Start. The
 * click is ignored while that window's input is off. Otherwise the button's click animation plays
 * and its name goes to OnCommand.
 */
using UnityEngine;

/// <summary>
/// 設定画面ボタン
/// </summary>
public class SettingWndButton : MonoBehaviour {
    private SettingWnd settingWnd;
    
    void Start()
    {
        settingWnd = transform.GetComponent<SettingWnd>();
    }
    
	/// <summary>
	/// 押下処理
	/// </summary>
	public void PressedButton(GameObject obj)
    {
        if(!settingWnd.IsEnableKey())
        {
            return;
        }

        string objName = obj.name;
        // Only btnB, btnSelect and btnFormat are handled; any other name does nothing.
        switch (objName)
        {
            case "btnB":
                {
                    obj.GetComponent<AnimationSolver>().ClickCmdButton();
                    settingWnd.OnCommand(objName);
                    break;
                }
            case "btnSelect":
                {
                    obj.GetComponent<AnimationSolver>().ClickCmdButton();
                    settingWnd.OnCommand(objName);
                    break;
                }
            case "btnFormat":
                {
                    obj.GetComponent<AnimationSolver>().ClickCmdButton();
                    settingWnd.OnCommand(objName);
                    break;
                }
        }
    }
}
