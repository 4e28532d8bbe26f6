// Stand-in for the Unity engine, which cannot be had here: the result of a 2D raycast.
namespace UnityEngine
{
    public struct RaycastHit2D
    {
        public BoxCollider2D collider;

        public Transform transform
        {
            get { return this.collider == null ? null : this.collider.transform; }
        }

        public static implicit operator bool(RaycastHit2D hit)
        {
            return hit.collider != null;
        }
    }
}
