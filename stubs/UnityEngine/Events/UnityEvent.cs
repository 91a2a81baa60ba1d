// Stand-in for the Unity engine's UnityEvent and UnityAction (the engine cannot be had here): a
// plain list of listeners.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void RemoveAllListeners()
        {
            listeners.Clear();
        }

        public void Invoke()
        {
            foreach (UnityAction call in new List<UnityAction>(listeners))
            {
                call();
            }
        }
    }
}
