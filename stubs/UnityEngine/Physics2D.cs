// Stand-in for the Unity engine, which cannot be had here: a point raycast over the active
// BoxCollider2D components; the nearest to the camera (lowest z) is hit.
namespace UnityEngine
{
    public static class Physics2D
    {
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            RaycastHit2D hit = new RaycastHit2D();
            foreach (BoxCollider2D box in Object.FindObjectsOfType<BoxCollider2D>())
            {
                if (box.enabled && box.Contains(origin) && (hit.collider == null || box.transform.position.z < hit.collider.transform.position.z))
                {
                    hit.collider = box;
                }
            }
            return hit;
        }
    }
}
