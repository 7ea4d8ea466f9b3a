using UnityEngine;

/// <summary>
/// The opponent tab of the game settings window, whose cursor GameSettingWnd keeps.
/// g_nSelOppSelect: 0 the CPU, 1 two players, 2 kifu input. g_nSelOppTabButtonSelect tells the
/// game window how to start: 0 a new game, 1 a restart with changed settings, -1 back to the
/// running game.
/// </summary>
public class SelOppTab : MonoBehaviour
{
	public static SelOppTab Instance;

	public int g_nSelOppTabButtonSelect;
	public int g_nSelOppSelect;
	/// <summary>
	/// Holds the three opponent buttons.
	/// </summary>
	public GameObject selBtnRoot;

	void Awake()
	{
		Instance = this;
	}
}
