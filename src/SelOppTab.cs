using UnityEngine;

/// <summary>
/// The opponent tab of the game settings window. g_nSelOppTabButtonSelect tells the game window
/// how to start: 0 a new game, 1 a restart with changed settings, -1 back to the running game.
/// </summary>
public class SelOppTab : MonoBehaviour
{
	public static SelOppTab Instance;

	public int g_nSelOppTabButtonSelect;
	public int g_nSelOppSelect;

	void Awake()
	{
		Instance = this;
	}
}
