// Stand-in for UnityEngine.Events.UnityEvent (Unity engine): the listeners added in code, run in
// the order they were added by Invoke. Listeners wired in the inspector are not kept (the host
// calls those handlers itself).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    [Serializable]
    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            calls.Add(call);
        }

        /// <summary>Removes every listener added in code.</summary>
        public void RemoveAllListeners()
        {
            calls.Clear();
        }

        /// <summary>Runs the listeners present when the call starts. As in Unity, a listener whose
        /// target is a destroyed engine object is skipped.</summary>
        public void Invoke()
        {
            foreach (UnityAction call in calls.ToArray())
            {
                if (call.Target is Object target && target == null) continue;
                call();
            }
        }
    }
}
