using UnityEngine;

/// <summary>
/// Shows or hides the CPU-thinking indicator.
/// </summary>
public class ShowCpuStatus : MonoBehaviour
{
	public Transform rotateRoot;

	void Start () {
		if(gameObject.GetComponent<AnimationSolver>() == null) {
			gameObject.AddComponent<AnimationSolver>();
		}
		// Starts invisible; show and hide pass the same positions and alpha ends in opposite
		// order, so hiding undoes showing.
		gameObject.GetComponent<UIWidget>().alpha = 0;
	}

	public void ShowCpuThinking() {
		gameObject.GetComponent<AnimationSolver>().FadeIn(0, 0.1f, new Vector3(1200, -29, 0), new Vector3(750, -29, 0), 0, 1);
	}
	public void HideCpuThinking() {
		gameObject.GetComponent<AnimationSolver>().FadeIn(0, 0.1f, new Vector3(750, -29, 0), new Vector3(1200, -29, 0), 1, 0);
	}
}
