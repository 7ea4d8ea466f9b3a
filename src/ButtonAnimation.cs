/*
 * Builds a pulsing highlight: the object scales between 1 and 1.05 while its first child's alpha
 * runs from 0 to 0.4, both ping-ponging over 1.5 s. Both tweens start disabled, and
 * ActiveAnimation and DeactiveAnimation switch them.
 */
using UnityEngine;

public class ButtonAnimation : MonoBehaviour
{
	private TweenScale tScale;

	private TweenAlpha tAlpha;

	private void Start()
	{
		if (gameObject.GetComponent<TweenScale>() == null)
		{
			gameObject.AddComponent<TweenScale>();
		}
		tScale = gameObject.GetComponent<TweenScale>();
		tScale.from = new Vector3(1f, 1f, 1f);
		tScale.to = new Vector3(1.05f, 1.05f, 1f);
		tScale.style = UITweener.Style.PingPong;
		tScale.duration = 1.5f;
		tScale.enabled = false;
		// Needs at least one child. The alpha tween goes on child 0, and DeactiveAnimation later
		// clears that child's UITexture alpha.
		if (transform.GetChild(0).gameObject.GetComponent<TweenAlpha>() == null)
		{
			transform.GetChild(0).gameObject.AddComponent<TweenAlpha>();
		}
		tAlpha = transform.GetChild(0).gameObject.GetComponent<TweenAlpha>();
		tAlpha.from = 0f;
		tAlpha.to = 0.4f;
		tAlpha.style = UITweener.Style.PingPong;
		tAlpha.duration = 1.5f;
		tAlpha.enabled = false;
	}

	private void FixedUpdate()
	{
		// Polled every fixed step: holding A restarts both tweens from the beginning each step,
		// and holding B stops them.
		if (Input.GetKey(KeyCode.A))
		{
			this.ActiveAnimation();
		}
		else if (Input.GetKey(KeyCode.B))
		{
			DeactiveAnimation();
		}
	}

	public void ActiveAnimation()
	{
		tScale.ResetToBeginning();
		tScale.enabled = true;
		tAlpha.ResetToBeginning();
		tAlpha.enabled = true;
	}

	/// <summary>
	/// Scale and alpha are reset by hand because disabling a tween leaves its last value in place.
	/// </summary>
	public void DeactiveAnimation()
	{
		tScale.transform.localScale = new Vector3(1f, 1f, 1f);
		tAlpha.gameObject.GetComponent<UITexture>().alpha = 0f;
		tScale.enabled = false;
		tAlpha.enabled = false;
	}
}
