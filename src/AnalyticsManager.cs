using UnityEngine;

namespace Game
{
    /// <summary>
    /// Stand-in for the analytics service, which cannot be had here: it logs each event.
    /// </summary>
    public static class AnalyticsManager
    {
        public static void SpawnDarkBarracks()
        {
            Debug.Log("[analytics] spawnDarkBarracks " + LevelLogic.instance.darkBarracksSpawned);
        }
    }
}
