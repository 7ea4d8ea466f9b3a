/*
 * Forwards a pressed button's object name as a command string to the SchoolMenuWnd on the same
 * GameObject. Only the six listed names are forwarded, and any other name is ignored.
 */
using Game;


using UnityEngine;

//スクールメニューのボタン類
public class SchoolMenuButtons : MonoBehaviour
{
    private SchoolMenuWnd schoolMenuWnd;

    //SchoolMenuWndを取得
    void Awake()
    {
        // Looked up once here; PressedButtons needs a SchoolMenuWnd component on this same
        // GameObject.
        schoolMenuWnd = GetComponent<SchoolMenuWnd>();
    }

    //下からOnCommandを呼び出し
    public void PressedButtons( GameObject obj )
    {
        string hitObjName = obj.name;

        switch ( hitObjName )
        {
            case "PageArrowU":
                schoolMenuWnd.OnCommand( "PageArrowU" );
                break;
            case "PageArrowD":
                schoolMenuWnd.OnCommand( "PageArrowD" );
                break;
            case "btnB":
                schoolMenuWnd.OnCommand( "btnB" );
                break;
            case "MenuBtn_1":
                schoolMenuWnd.OnCommand( "MenuBtn_1" );
                break;
            case "MenuBtn_2":
                schoolMenuWnd.OnCommand( "MenuBtn_2" );
                break;
            case "MenuBtn_3":
                schoolMenuWnd.OnCommand( "MenuBtn_3" );
                break;
        }
    }
}
