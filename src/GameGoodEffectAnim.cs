/*
 * Flags the effect as finished and hides its own GameObject when an animation event calls
 * AnimEndEvent.
 */
using UnityEngine;

public class GameGoodEffectAnim : MonoBehaviour
{
	private void Start()
	{
      this.isFinished = false;
	}

	public void AnimEndEvent()
	{
		this.isFinished = true;
      gameObject.SetActive(false);
	}

    public bool isFinished;
}
