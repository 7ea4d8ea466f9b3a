using UnityEngine;

/// <summary>
/// The game mode tab of the game settings window.
/// </summary>
public class GameMenuTab : MonoBehaviour
{
	public static GameMenuTab ME;

	public int g_nMainMenuSelect;
	public GameObject menuBtnRoot;

	void Awake()
	{
		ME = this;
	}
}
