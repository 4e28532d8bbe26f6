using UnityEngine;

namespace Game
{
    /// <summary>
    /// Holds the markers that point at the dark barracks.
    /// </summary>
    public class NotificationPanel : UIPanel
    {
        public GameObject enemyMarkerPrefab;

        public void AddEnemyMarker(EnemyMarker marker)
        {
            marker.transform.SetParent(transform);
        }
    }
}
