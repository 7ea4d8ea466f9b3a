using System.Collections;
using UnityEngine;

/// <summary>
/// Animates a UI object over time: alpha (of its UIPanel or widget), localPosition and localScale.
/// Fades start after their delay from the given "from" values, so several fades on one object run
/// as a sequence. Focus makes the highlight (child 0) pulse; clicks shrink and restore the object.
/// </summary>
public class AnimationSolver : MonoBehaviour
{
	private Coroutine focus;

	public void SetInit(Vector3 pos, float alpha, Vector3 scale)
	{
		transform.localPosition = pos;
		transform.localScale = scale;
		SetAlpha(gameObject, alpha);
	}

	public void SetInit(Vector3 pos, float alpha)
	{
		transform.localPosition = pos;
		SetAlpha(gameObject, alpha);
	}

	public void SetInit(float alpha, Vector3 scale)
	{
		transform.localScale = scale;
		SetAlpha(gameObject, alpha);
	}

	public void SetInit(float alpha)
	{
		SetAlpha(gameObject, alpha);
	}

	public void FadeIn(float delay, float time, float alphaFrom, float alphaTo)
	{
		StartCoroutine(Fade(delay, time, null, null, alphaFrom, alphaTo, null, null));
	}

	public void FadeIn(float delay, float time, Vector3 posFrom, Vector3 posTo, float alphaFrom, float alphaTo)
	{
		StartCoroutine(Fade(delay, time, posFrom, posTo, alphaFrom, alphaTo, null, null));
	}

	public void FadeIn(float delay, float time, float alphaFrom, float alphaTo, Vector3 scaleFrom, Vector3 scaleTo)
	{
		StartCoroutine(Fade(delay, time, null, null, alphaFrom, alphaTo, scaleFrom, scaleTo));
	}

	public void FadeIn(float delay, float time, Vector3 posFrom, Vector3 posTo, float alphaFrom, float alphaTo, Vector3 scaleFrom, Vector3 scaleTo)
	{
		StartCoroutine(Fade(delay, time, posFrom, posTo, alphaFrom, alphaTo, scaleFrom, scaleTo));
	}

	// FadeOut takes the same shapes; the object stays active (windows hide their own root).
	public void FadeOut(float delay, float time, float alphaFrom, float alphaTo)
	{
		FadeIn(delay, time, alphaFrom, alphaTo);
	}

	public void FadeOut(float delay, float time, Vector3 posFrom, Vector3 posTo, float alphaFrom, float alphaTo)
	{
		FadeIn(delay, time, posFrom, posTo, alphaFrom, alphaTo);
	}

	public void FadeOut(float delay, float time, float alphaFrom, float alphaTo, Vector3 scaleFrom, Vector3 scaleTo)
	{
		FadeIn(delay, time, alphaFrom, alphaTo, scaleFrom, scaleTo);
	}

	public void FadeOut(float delay, float time, Vector3 posFrom, Vector3 posTo, float alphaFrom, float alphaTo, Vector3 scaleFrom, Vector3 scaleTo)
	{
		FadeIn(delay, time, posFrom, posTo, alphaFrom, alphaTo, scaleFrom, scaleTo);
	}

	/// <summary>
	/// The highlight (child 0) pulses between full and half alpha until LooseFocus.
	/// </summary>
	public void SetFocus()
	{
		LooseFocus();
		focus = StartCoroutine(Pulse(Highlight(), 0.5f));
	}

	/// <summary>
	/// The object itself pulses between full and 0.3 alpha (markers and looping result texts).
	/// </summary>
	public void SetFocus1()
	{
		LooseFocus();
		focus = StartCoroutine(Pulse(gameObject, 0.3f));
	}

	public void LooseFocus()
	{
		if (focus != null)
		{
			StopCoroutine(focus);
			focus = null;
		}
		SetAlpha(Highlight(), 0f);
	}

	// A selected menu item: the highlight flashes and fades while the object is pressed.
	public void On_Click()
	{
		StartCoroutine(Press(Highlight()));
	}

	// A command button (B, start, select...): pressed without highlight.
	public void ClickCmdButton()
	{
		StartCoroutine(Press(null));
	}

	public void StopAllAnims()
	{
		StopAllCoroutines();
		focus = null;
	}

	private IEnumerator Fade(float delay, float time, Vector3? posFrom, Vector3? posTo, float alphaFrom, float alphaTo, Vector3? scaleFrom, Vector3? scaleTo)
	{
		if (delay > 0f)
		{
			yield return new WaitForSeconds(delay);
		}
		for (float t = 0f; ; t += Time.deltaTime)
		{
			float k = time > 0f ? Mathf.Min(1f, t / time) : 1f;
			if (posFrom != null)
			{
				transform.localPosition = posFrom.Value * (1f - k) + posTo.Value * k;
			}
			if (scaleFrom != null)
			{
				transform.localScale = scaleFrom.Value * (1f - k) + scaleTo.Value * k;
			}
			SetAlpha(gameObject, alphaFrom + (alphaTo - alphaFrom) * k);
			if (k >= 1f)
			{
				yield break;
			}
			yield return null;
		}
	}

	private IEnumerator Pulse(GameObject target, float low)
	{
		for (float t = 0f; ; t += Time.deltaTime)
		{
			float k = t % 1.2f / 0.6f;
			SetAlpha(target, 1f - (1f - low) * (k > 1f ? 2f - k : k));
			yield return null;
		}
	}

	// Scale down to 0.9 and back in 0.2 s.
	private IEnumerator Press(GameObject glow)
	{
		Vector3 scale = transform.localScale;
		for (float t = 0f; t < 0.2f; t += Time.deltaTime)
		{
			transform.localScale = scale * (1f - 0.1f * (t < 0.1f ? t : 0.2f - t) / 0.1f);
			SetAlpha(glow, 1f - t / 0.2f);
			yield return null;
		}
		transform.localScale = scale;
		SetAlpha(glow, 0f);
	}

	private GameObject Highlight()
	{
		return transform.childCount > 0 ? transform.GetChild(0).gameObject : null;
	}

	private static void SetAlpha(GameObject target, float alpha)
	{
		UIRect rect = target == null ? null : target.GetComponent<UIRect>();
		if (rect != null)
		{
			rect.alpha = alpha;
		}
	}
}
