/// <summary>
/// Ids passed as plain ints: SwitchWindow(task, window) from the title, message ids and the
/// message buttons of OnClick_MessageControl.
/// </summary>
public static class ShogiDefine
{
	public static class E_WINID
	{
		public const int ID_WDATA_FIRST = 0;
		public const int ID_WDATA_MYROOM = (int)ShogiWndMgr.APP_WND_ID.APP_WND_MAINMENU;
	}
}

public static class MessageControlID
{
	public const int MENU_GOTO_TITLE = 1001;
	public const int MENU_PLAY_PAUSED_TRAIN_GAME = 1002;
}

public static class MessageBoxButton
{
	public const int YES = 0;
	public const int NO = 1;
}
