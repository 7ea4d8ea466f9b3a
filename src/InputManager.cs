using UnityEngine;

/// <summary>
/// Binds the pad buttons to keys. It sits in the loading scene; KeyEventHandler reads the bindings
/// through Instance when a controller mode is set.
/// </summary>
public class InputManager : MonoBehaviour
{
	public enum SystemPad
	{
		A_Up, A_Up1, B_Down, B_Down1, X_Left, Y_Right, Up_Up, Up_Up1, Down_Up, Down_Up1,
		Left_Up, Left_Up1, Right_Up, Right_Up1, L_Up, R_Up
	}

	public class PadConfig
	{
		// Indexed by SystemPad.
		public KeyCode[] Pad = new KeyCode[16];
	}

	public static InputManager Instance;

	public PadConfig padConfig = new PadConfig();

	private void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// The default bindings, in SystemPad order: face buttons as SwitchButtonClickManager maps them
	/// (D A, S B, W X, A Y, Q L, E R), arrows, and Return, Escape and I, K, J, L as the
	/// second bindings.
	/// </summary>
	public void LoadPadConfig()
	{
		padConfig.Pad = new KeyCode[]
		{
			KeyCode.D, KeyCode.Return, KeyCode.S, KeyCode.Escape, KeyCode.W, KeyCode.A,
			KeyCode.UpArrow, KeyCode.I, KeyCode.DownArrow, KeyCode.K,
			KeyCode.LeftArrow, KeyCode.J, KeyCode.RightArrow, KeyCode.L, KeyCode.Q, KeyCode.E
		};
	}
}
