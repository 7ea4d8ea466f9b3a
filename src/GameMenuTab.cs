using UnityEngine;

/// <summary>
/// The game menu tab of the game settings window, whose cursor GameSettingWnd keeps:
/// 0 a new game, 1 a kifu loaded to replay, 2 a kifu loaded to play on. A game from a loaded kifu
/// keeps its handicap when its settings change (RuleSetTabPVC).
/// </summary>
public class GameMenuTab : MonoBehaviour
{
	public static GameMenuTab ME;

	public int g_nMainMenuSelect;
	/// <summary>
	/// Holds the three menu buttons.
	/// </summary>
	public GameObject menuBtnRoot;

	void Awake()
	{
		ME = this;
	}
}
