// Stand-in for the Unity engine, which cannot be had here: a UI button; the host presses it by
// invoking onClick.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }
}
