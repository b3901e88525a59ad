// Stand-in for UnityEngine.MonoBehaviour, Coroutine, YieldInstruction and WaitForSeconds (Unity engine): the base of
// the game's scripts, with Invoke/CancelInvoke by method name and coroutines run on the frame loop (Engine).
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, enabledActive;

        internal override void ResetCopy()
        {
            base.ResetCopy();
            awoken = started = enabledActive = false;
        }

        public void Invoke(string methodName, float time) => Engine.AddInvoke(this, methodName, time);

        public void CancelInvoke() => Engine.invokes.RemoveAll(i => ReferenceEquals(i.owner, this));

        public void CancelInvoke(string methodName) =>
            Engine.invokes.RemoveAll(i => ReferenceEquals(i.owner, this) && i.method == methodName);

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine is null) return null;
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            return Engine.StartCoroutine(this, routine);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine co in Engine.coroutines.ToArray())
                if (ReferenceEquals(co.owner, this) && ReferenceEquals(co.routine, routine)) Engine.Stop(co);
        }

        public static void print(object message) => Debug.Log(message);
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
        internal IEnumerator routine;
        internal bool done;
        internal Coroutine child;     // waiting for this one to finish
        internal int resumeFrame;     // not before this frame
        internal double resumeAt;     // not before this scaled time

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }
    }
}
