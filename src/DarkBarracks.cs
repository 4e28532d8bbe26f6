using UnityEngine;
using Base;

namespace Game
{
    /// <summary>
    /// An enemy base on a tile; while the match runs it spawns a dark unit every cycle.
    /// </summary>
    public class DarkBarracks : BaseMonoBehaviour
    {
        [HideInInspector]
        public Tile parentTile;

        [HideInInspector]
        public EnemyMarker enemyMarker;

        private float time;

        private void Update()
        {
            if (LevelLogic.instance.gameStarted && this.parentTile.alive)
            {
                this.time += Time.deltaTime;
                if (this.time >= LevelLogic.instance.config.darkBarracks_cycle)
                {
                    this.time -= LevelLogic.instance.config.darkBarracks_cycle;
                    UnitLogic.instance.SpawnUnit(this.parentTile);
                }
            }
        }
    }
}
