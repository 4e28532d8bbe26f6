// Stand-in for the Unity engine, which cannot be had here: an inspector attribute.
namespace UnityEngine
{
    public sealed class RangeAttribute : System.Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }
}
