// Stand-in for UnityEngine.Events.UnityAction (Unity engine): the zero-argument callback a
// UnityEvent holds.
namespace UnityEngine.Events
{
    public delegate void UnityAction();
}
