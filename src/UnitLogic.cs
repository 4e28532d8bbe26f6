/*
 * Keeps the list of enemy elements and answers target searches in batches. Elements enqueue a
 * FindTargetElement, and the next Update drains the whole queue, handing each requester a target
 * or null. Spawned dark units and pooled protector bullets both become children of this object,
 * and a Unit removes itself from activeEnemies when it dies. Init clears the lists and destroys
 * every child, ready for a new level.
 */
using System.Collections.Generic;
using UnityEngine;
using Base;

namespace Game
{
    /// <summary>
    /// Keeps the enemies, answers target requests, spawns dark units and pools the bullets.
    /// </summary>
    public class UnitLogic : BaseMonoBehaviour
    {
        public static UnitLogic instance = null;

        public GameObject prefabUnit;
        public GameObject prefabProtectorBullet;

        [HideInInspector]
        public List<GameElement> activeEnemies = new List<GameElement>();

        [HideInInspector]
        public Queue<FindTargetElement> findTargetQueue = new Queue<FindTargetElement>();

        private List<ProtectorBullet> bullets = new List<ProtectorBullet>();

        private void Awake()
        {
            instance = this;
        }

        public void Init()
        {
            this.activeEnemies.Clear();
            this.findTargetQueue.Clear();
            this.bullets.Clear();
            // Destroy takes effect after the current frame, so childCount does not shrink inside
            // this loop and every child is reached, units and pooled bullets alike.
            for (int i = 0; i < transform.childCount; i++)
            {
                Destroy(transform.GetChild(i).gameObject);
            }
        }

        /// <summary>
        /// Each request gets the nearest living enemy within its range, or null.
        /// </summary>
        private void Update()
        {
            while (this.findTargetQueue.Count > 0)
            {
                FindTargetElement request = this.findTargetQueue.Dequeue();
                GameElement found = null;
                // Range is counted in tiles. With range 3 and tileSizeX 2 the search radius is 6
                // world units, and because the test below is strict, an enemy exactly 6 units away
                // is not found.
                float best = request.range * UILogic.instance.config.tileSizeX;
                foreach (GameElement enemy in this.activeEnemies)
                {
                    float distance = Utility.Distance(request.element.bulletTarget.transform.position, enemy.bulletTarget.transform.position);
                    // An enemy qualifies only if it is alive and of a kind the request asks for:
                    // findUnits applies to units, and findStructures applies to everything else.
                    if (enemy.alive && (enemy.isUnit ? request.findUnits : request.findStructures) && distance < best)
                    {
                        found = enemy;
                        // When findNearest is false, best becomes -1, so no later distance can
                        // pass the test and the first qualifying enemy in list order is kept.
                        best = request.findNearest ? distance : -1f;
                    }
                }
                // This runs for every request, so a search with nothing in range still sets a null
                // target and clears lookingForTarget.
                request.element.SetTarget(found);
                request.element.lookingForTarget = false;
            }
        }

        public ProtectorBullet GetProtectorBullet()
        {
            // The first inactive bullet is reused; a new bullet is created and added to the pool
            // only when all existing ones are active.
            ProtectorBullet bullet = this.bullets.Find(b => !b.gameObject.activeSelf);
            if (bullet == null)
            {
                bullet = Instantiate(this.prefabProtectorBullet).GetComponent<ProtectorBullet>();
                bullet.transform.SetParent(transform);
                this.bullets.Add(bullet);
            }
            bullet.gameObject.SetActive(true);
            return bullet;
        }

        /// <summary>
        /// A dark unit on the tile, counted among the enemies.
        /// </summary>
        public Unit SpawnUnit(Tile tile)
        {
            // standingTile is set here, before the unit's Start runs and reads standingTile.order
            // to place its birth effect.
            Unit unit = Instantiate(this.prefabUnit).GetComponent<Unit>();
            unit.transform.SetParent(transform);
            unit.transform.position = tile.transform.position;
            unit.standingTile = tile;
            this.activeEnemies.Add(unit);
            return unit;
        }

        public void PlaceLoadedUnits(List<SaveData.UnitData> units)
        {
            foreach (SaveData.UnitData data in units)
            {
                Unit unit = SpawnUnit(TileLogic.instance.GetTile(data.posX, data.posY));
                // The saved health overrides the prefab's value, and the bar is refreshed to show
                // it.
                unit.health = data.health;
                unit.UpdateHealthBar();
            }
        }

        public class FindTargetElement
        {
            public GameElement element;
            public bool findUnits;
            public bool findStructures;
            public bool findNearest;
            public float range;

            public FindTargetElement(GameElement element, bool findUnits, bool findStructures, bool findNearest, float range)
            {
                this.element = element;
                this.findUnits = findUnits;
                this.findStructures = findStructures;
                this.findNearest = findNearest;
                this.range = range;
            }
        }
    }
}
