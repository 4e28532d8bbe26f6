// Stand-in for the Unity engine, which cannot be had here: something drawn, in a sorting order.
// Nothing is drawn.
namespace UnityEngine
{
    public class Renderer : Component
    {
        public int sortingOrder;
    }
}
