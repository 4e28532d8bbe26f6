/*
 * Each frame checks whether the target tile is inside the camera view and shows the arrow only
 * when it is not. When it is not, the marker moves to the point of the view rectangle closest to
 * the target. SetTarget must run before the first Update, which reads the target.
 */
using UnityEngine;
using UnityEngine.UI;
using Base;

namespace Game
{
    /// <summary>
    /// Points at a dark barracks while it is off screen, from the edge of the view.
    /// </summary>
    public class EnemyMarker : BaseMonoBehaviour
    {
        public GameObject arrow;
        public Text label;

        private Tile target;

        public void SetTarget(int index, Tile tile)
        {
            this.target = tile;
            // Labels are one-based, so index 0 shows 1.
            this.label.text = (index + 1).ToString();
        }

        private void Update()
        {
            Vector3 p = this.target.transform.position;
            bool offScreen = !Utility.InCamera(p);
            this.arrow.SetActive(offScreen);
            if (offScreen)
            {
                Vector3 c = Camera.main.transform.position;
                float height = Camera.main.orthographicSize;
                // Half the view width is half the orthographic height times the screen aspect;
                // size 5 on 1920x1080 gives about 8.9.
                float width = height * Screen.width / Screen.height;
                transform.position = new Vector3(Mathf.Clamp(p.x, c.x - width, c.x + width), Mathf.Clamp(p.y, c.y - height, c.y + height), 0f);
            }
        }
    }
}
