// Stand-in for the Unity engine, which cannot be had here: marks a private field that is saved
// with the scene and copied by Instantiate.
namespace UnityEngine
{
    public sealed class SerializeField : System.Attribute
    {
    }
}
