// Stand-in for the Unity engine, which cannot be had here: a sound asset, known by its name.
namespace UnityEngine
{
    public class AudioClip : Object
    {
    }
}
