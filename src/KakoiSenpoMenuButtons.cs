/*
 * Routes UI button presses to the KakoiSenpoMenuWnd on the same GameObject. Awake caches that
 * window, and PressedButtons forwards the pressed object's name to it as a command string. Names
 * not in the switch are ignored.
 */
using UnityEngine;

/// <summary>
/// 過去戦法メニューボタンS
/// </summary>
public class KakoiSenpoMenuButtons : MonoBehaviour
{
	/// <summary>
	/// Set once in Awake from the same GameObject; PressedButtons depends on it being present
	/// there.
	/// </summary>
	KakoiSenpoMenuWnd kakoisenpoMenuWndObj;

	//============================================================
	//	関数実装
	//============================================================

	/// <summary>********************************************************
	///	@brief	初期化
	/// </summary>***********************************************************
	void Awake()
	{
		this.kakoisenpoMenuWndObj = this.GetComponent<KakoiSenpoMenuWnd>();
	}

	/// <summary>********************************************************
	///	@brief	ボタンが押されたら
	///　@param[in]　オブジェクト
	///　@return　returnになし
	/// </summary>***********************************************************
	public void PressedButtons( GameObject obj )
	{
		// Each matched name is passed unchanged to OnCommand, so a button named "MenuBtn_3" sends
		// "MenuBtn_3". An unlisted name falls through and nothing happens.
		switch ( obj.name )
		{
			case "PageArrowU": this.kakoisenpoMenuWndObj.OnCommand( "PageArrowU" ); break;
			case "PageArrowD": this.kakoisenpoMenuWndObj.OnCommand( "PageArrowD" ); break;
			case "btnB": this.kakoisenpoMenuWndObj.OnCommand( "btnB" ); break;
			case "MenuBtn_1": this.kakoisenpoMenuWndObj.OnCommand( "MenuBtn_1" ); break;
			case "MenuBtn_2": this.kakoisenpoMenuWndObj.OnCommand( "MenuBtn_2" ); break;
			case "MenuBtn_3": this.kakoisenpoMenuWndObj.OnCommand( "MenuBtn_3" ); break;
			case "MenuBtn_4": this.kakoisenpoMenuWndObj.OnCommand( "MenuBtn_4" ); break;
			case "MenuBtn_5": this.kakoisenpoMenuWndObj.OnCommand( "MenuBtn_5" ); break;
			case "ForwardArrowU": this.kakoisenpoMenuWndObj.OnCommand( "ForwardArrowU" ); break;
			case "NextArrowD": this.kakoisenpoMenuWndObj.OnCommand( "NextArrowD" ); break;
			case "btnNextSample": this.kakoisenpoMenuWndObj.OnCommand( "btnNextSample" ); break;
		}
	}
}
