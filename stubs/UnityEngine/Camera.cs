// Stand-in for the Unity engine, which cannot be had here: an orthographic camera looking along +z.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        internal static List<Camera> all = new List<Camera>();
        public float orthographicSize = 5f;

        public Camera()
        {
            all.Add(this);
        }

        /// <summary>
        /// The first active camera tagged MainCamera.
        /// </summary>
        public static Camera main
        {
            get { return all.Find(c => c && c.enabled && c.gameObject.activeInHierarchy && c.tag == "MainCamera"); }
        }

        private float UnitsPerPixel
        {
            get { return 2f * this.orthographicSize / Screen.height; }
        }

        /// <summary>
        /// Camera rotation and projection mode are ignored here, so the view is always orthographic
        /// along +z, whereas Unity applies the camera's rotation and projection.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 c = this.transform.position;
            return new Vector3(c.x + (position.x - Screen.width / 2f) * UnitsPerPixel, c.y + (position.y - Screen.height / 2f) * UnitsPerPixel, c.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 c = this.transform.position;
            return new Vector3((position.x - c.x) / UnitsPerPixel + Screen.width / 2f, (position.y - c.y) / UnitsPerPixel + Screen.height / 2f, position.z - c.z);
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 s = WorldToScreenPoint(position);
            return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z);
        }
    }
}
