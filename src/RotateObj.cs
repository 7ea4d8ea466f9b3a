using UnityEngine;

/// <summary>
/// Spins the object in fixed steps while bRotate is set.
/// </summary>
public class RotateObj : MonoBehaviour {
	public float rotateInterval = 45.0f;
	public bool bRotate = false;
	private float timeInterval = 1.0f / 20.0f;
	private float tmp;
	// Use this for initialization
	void Start () {
	
	}
	
	void FixedUpdate () {
		if(bRotate == false) {
			return;
		}
		// Steps only after more than 1/20 s has passed, so at most 20 steps a second; with 45° a
		// full turn takes 8 steps, about 0.4 s.
		if(Time.time - tmp > timeInterval) {
			tmp = Time.time;
			transform.localEulerAngles -= new Vector3(0, 0, rotateInterval);
		}
	}
}
