/// <summary>
/// メッセージウィンドウのボタン押下通知
/// </summary>
public interface MessageControlEvent
{
	/// <summary>
	/// Both ids arrive as plain ints with no range enforced here.
	/// </summary>
	void OnClick_MessageControl( int messageID, int btnIndex );
}
