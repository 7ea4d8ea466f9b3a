/*
 * Routes UI button presses to the HelpWnd on the same object by the pressed object's name and
 * plays the button's click animation first; presses are ignored while input is disabled, and
 * unknown names do nothing.
 */
using UnityEngine;

public class HelpWndButton : MonoBehaviour 
{
	//Object
	private HelpWnd helpWnd;
	
	private void Start( ){
		helpWnd = transform.GetComponent<HelpWnd>( );
	}
	
	public void PressedButton( GameObject obj ){
		
		if( helpWnd.IsEnableKey( ) == false ) return;
		
		string objName = obj.name;
		
		switch( objName ){
		case "btnBack":
			obj.GetComponent<AnimationSolver>( ).ClickCmdButton( );
			helpWnd.OnCommand( "btnBack" );
			break;
		case "btnPrev":
			obj.GetComponent<AnimationSolver>( ).ClickCmdButton( );
			helpWnd.OnCommand( "btnPrev" );
			break;
		case "btnNext":
			obj.GetComponent<AnimationSolver>( ).ClickCmdButton( );
			helpWnd.OnCommand( "btnNext" );
			break;
		}
	}
}
