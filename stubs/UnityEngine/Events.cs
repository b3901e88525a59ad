// Stand-in for UnityEngine.Events.UnityAction<T0> and UnityEvent<T0> (Unity engine): a list of listeners called in order.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) => listeners.Add(call);
        public void RemoveListener(UnityAction<T0> call) => listeners.RemoveAll(l => l == call);

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> l in listeners.ToArray()) l(arg0);
        }
    }
}
