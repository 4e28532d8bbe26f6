// Stand-in for the Unity engine, which cannot be had here: what a coroutine can yield.
namespace UnityEngine
{
    public class YieldInstruction
    {
    }
}
