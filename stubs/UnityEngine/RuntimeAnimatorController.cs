// Stand-in for the Unity engine, which cannot be had here: an animation controller asset, known by
// its name.
namespace UnityEngine
{
    public class RuntimeAnimatorController : Object
    {
    }
}
