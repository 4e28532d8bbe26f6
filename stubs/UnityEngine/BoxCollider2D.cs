// Stand-in for the Unity engine, which cannot be had here: a box that Physics2D.Raycast can hit.
namespace UnityEngine
{
    public class BoxCollider2D : Behaviour
    {
        public Vector2 size = new Vector2(1f, 1f);

        internal bool Contains(Vector2 point)
        {
            Vector3 c = this.transform.position;
            return Mathf.Abs(point.x - c.x) <= this.size.x / 2f && Mathf.Abs(point.y - c.y) <= this.size.y / 2f;
        }
    }
}
