// Stand-in for the Unity engine, which cannot be had here: a listener of a UnityEvent.
namespace UnityEngine.Events
{
    public delegate void UnityAction();
}
