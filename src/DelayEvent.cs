/*
 * Invokes event_slot at once, or after delay seconds through a coroutine when delay is positive;
 * two helpers send texture-change messages with a position to sendTarget.
 */
using UnityEngine;
using UnityEngine.Events;

using System.Collections;

public class DelayEvent : MonoBehaviour
{
    public float delay;
    public GameObject sendTarget;

    public UnityEvent event_slot;

    public void Send_Event()
    {
        if (delay > 0)
        {
            StartCoroutine(delayCall());
        }
        else
        {
            event_slot.Invoke();
        }
    }

    private IEnumerator delayCall()
    {
        yield return new WaitForSeconds(delay);
        event_slot.Invoke();
    }

    public void ChangeTextureR(int pos)
    {
        // SendMessage calls the named method on sendTarget's components with pos as its argument.
        sendTarget.SendMessage("ChangeparamTextureNext", pos);
    }

    public void ChangeTextureL(int pos)
    {
        sendTarget.SendMessage("ChangeparamTexturePrev", pos);
    }
}
