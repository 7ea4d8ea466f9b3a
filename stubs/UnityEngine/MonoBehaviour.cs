// Stand-in for UnityEngine.MonoBehaviour and its coroutines (Coroutine, YieldInstruction, WaitForSeconds) and Invoke;
// PlayerLoop runs them in simulated time.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal System.Action update, fixedUpdate;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = this };
            c.stack.Push(routine);
            PlayerLoop.coroutines.Add(c);
            PlayerLoop.Advance(c);
            return c;
        }
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
        public void StopAllCoroutines() { PlayerLoop.StopCoroutines(this); }

        public void Invoke(string methodName, float time) { PlayerLoop.invokes.Add(new PlayerLoop.Pending(this, methodName, time)); }
        public void CancelInvoke(string methodName) { PlayerLoop.invokes.RemoveAll(p => p.target == this && p.method == methodName); }
        public bool IsInvoking(string methodName) => PlayerLoop.invokes.Exists(p => p.target == this && p.method == methodName);
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal int frame;          // the frame of the last yield: it resumes in a later frame
        internal double resumeAt;    // WaitForSeconds
        internal Coroutine waitFor;  // yield return StartCoroutine(...)
        internal AsyncOperation waitOp;
    }
}
