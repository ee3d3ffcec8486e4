// A stand-in for the Unity engine's API, written from what this project calls.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    /// <summary>
    /// A listener of a <see cref="UnityEvent{T0}"/>.
    /// </summary>
    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>
    /// An event with one argument whose listeners are added at run time.
    /// </summary>
    public class UnityEvent<T0>
    {
        /// <summary>
        /// Listeners in the order they were added.
        /// </summary>
        private readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        /// <summary>
        /// Adds a listener.
        /// </summary>
        public void AddListener(UnityAction<T0> call) => listeners.Add(call);

        /// <summary>
        /// Calls every listener with the argument.
        /// </summary>
        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> listener in listeners.ToArray()) listener(arg0);
        }
    }
}
