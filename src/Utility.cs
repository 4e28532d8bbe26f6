using UnityEngine;

namespace Game
{
    public static class Utility
    {
        public static float Distance(Vector2 a, Vector2 b)
        {
            return (a - b).magnitude;
        }

        /// <summary>
        /// Unit vector from 'from' toward 'to'.
        /// </summary>
        public static Vector2 GetDirection(Vector2 to, Vector2 from)
        {
            return (to - from).normalized;
        }

        /// <summary>
        /// True when the point is inside the main camera's view.
        /// </summary>
        public static bool InCamera(Vector3 point)
        {
            Vector3 p = Camera.main.WorldToViewportPoint(point);
            return p.x >= 0f && p.x <= 1f && p.y >= 0f && p.y <= 1f;
        }
    }
}
