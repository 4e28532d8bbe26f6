// Stand-in for the Unity engine, which cannot be had here: a component that can be disabled.
namespace UnityEngine
{
    public class Behaviour : Component
    {
        public bool enabled = true;
    }
}
