/*
 * Left and right arrow button that plays a cursor sound, runs a short press animation and, halfway
 * through it, tells its parent the direction by SendMessage.
 */
using System.Collections;
using Game;
using UnityEngine;

public class BigArrowButton : MonoBehaviour
{
	private void Start()
	{
	}

	public void PressedArrowLeft()
	{
		SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_CURSOR);
		StartCoroutine(LeftArrowAnimation());
	}

	/// <summary>
	/// The collider stays off for the whole animation, so presses during it are ignored and the
	/// coroutines cannot overlap. Over about 1/15 s the button moves to x -916 and shrinks to 95%.
	/// The action then fires, and the button returns to x -890 at full scale.
	/// </summary>
	private IEnumerator LeftArrowAnimation()
	{
		if (GetComponent<BoxCollider>() != null)
		{
			GetComponent<BoxCollider>().enabled = false;
		}
		TweenPosition.Begin(gameObject, 0.06666667f, new Vector3(-916f, 0f, 0f));
		TweenScale.Begin(gameObject, 0.06666667f, Vector3.one * 0.95f);
		yield return new WaitForSeconds(0.06666667f);
		SendAction(0);
		TweenPosition.Begin(gameObject, 0.06666667f, new Vector3(-890f, 0f, 0f));
		TweenScale.Begin(gameObject, 0.06666667f, Vector3.one);
		yield return new WaitForSeconds(0.06f);
		if (GetComponent<BoxCollider>() != null)
		{
			GetComponent<BoxCollider>().enabled = true;
		}
	}

	public void PressedArrowRight()
	{
		SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_CURSOR);
		StartCoroutine(RightArrowAnimation());
	}

	/// <summary>
	/// Mirrors LeftArrowAnimation: out to x 932, back to 906, and it sends 1 instead of 0.
	/// </summary>
	private IEnumerator RightArrowAnimation()
	{
		if (GetComponent<BoxCollider>() != null)
		{
			GetComponent<BoxCollider>().enabled = false;
		}
		TweenPosition.Begin(gameObject, 0.06666667f, new Vector3(932f, 0f, 0f));
		TweenScale.Begin(gameObject, 0.06666667f, Vector3.one * 0.95f);
		yield return new WaitForSeconds(0.06666667f);
		SendAction(1);
		TweenPosition.Begin(gameObject, 0.06666667f, new Vector3(906f, 0f, 0f));
		TweenScale.Begin(gameObject, 0.06666667f, Vector3.one);
		yield return new WaitForSeconds(0.06f);
		if (GetComponent<BoxCollider>() != null)
		{
			GetComponent<BoxCollider>().enabled = true;
		}
	}

	/// <summary>
	/// 0 means left and 1 means right. The parent needs an OnClickedBigArrow method, because
	/// SendMessage looks it up by name.
	/// </summary>
	public void SendAction(int direction)
	{
		transform.parent.SendMessage("OnClickedBigArrow", direction);
	}
}
