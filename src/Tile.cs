/*
 * Models a map cell that owns the terrain, trunk, structure and root layer components found among
 * its children in Awake. TransformTileTo sets the type, derives the tag, restores full health,
 * starts the layer transitions and refreshes the terrain of the tile and its four neighbours.
 * TakeDamage runs the reverse when health reaches zero. Neighbours are found through
 * TileLogic.GetTile by posX and posY, so those must be set before either method runs. A transform
 * that is not instant also updates LevelLogic's build counts.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Game
{
    /// <summary>
    /// One cell of the map with its terrain, root, trunk and structure layers.
    /// </summary>
    public class Tile : GameElement
    {
        /// <summary>
        /// This is the grid column, matching the tile's index in TileLogic.tiles;
        /// TileLogic.CreateTiles sets it.
        /// </summary>
        [HideInInspector]
        public int posX;

        [HideInInspector]
        public int posY;

        [HideInInspector]
        public TileType type;

        /// <summary>
        /// Sorting order of the tile; effects on it draw above it.
        /// </summary>
        [HideInInspector]
        public int order;

        [HideInInspector]
        public List<LayerRoot> rootLayer;

        private LayerTerrain terrainLayer;
        private LayerTrunk trunkLayer;
        private LayerStructure structureLayer;

        private void Awake()
        {
            // Inactive children are included, so layers that start hidden are still found.
            this.rootLayer = new List<LayerRoot>(GetComponentsInChildren<LayerRoot>(true));
            this.terrainLayer = GetComponentInChildren<LayerTerrain>(true);
            this.trunkLayer = GetComponentInChildren<LayerTrunk>(true);
            this.structureLayer = GetComponentInChildren<LayerStructure>(true);
        }

        /// <summary>
        /// True when this tile or one of its four neighbours is tagged Friendly (for true) or
        /// Enemy (for false).
        /// </summary>
        public bool IsConnected(bool friendly)
        {
            string side = friendly ? "Friendly" : "Enemy";
            // Neighbours(true) includes this tile, so a tagged tile counts as connected to its own
            // side.
            foreach (Tile t in Neighbours(true))
            {
                if (t.tag == side)
                {
                    return true;
                }
            }
            return false;
        }

        private List<Tile> Neighbours(bool self)
        {
            List<Tile> list = new List<Tile>();
            // GetTile returns null off the grid and those entries are dropped below, so an edge
            // tile has three neighbours and a corner tile two, plus itself when self is true.
            Tile[] around = { self ? this : null, TileLogic.instance.GetTile(this.posX - 1, this.posY), TileLogic.instance.GetTile(this.posX + 1, this.posY), TileLogic.instance.GetTile(this.posX, this.posY - 1), TileLogic.instance.GetTile(this.posX, this.posY + 1) };
            foreach (Tile t in around)
            {
                if (t != null)
                {
                    list.Add(t);
                }
            }
            return list;
        }

        /// <summary>
        /// Instant (a restored save) puts the layers straight in their settled state and counts
        /// nothing, since the saved counts are restored apart.
        /// </summary>
        public void TransformTileTo(TileType type, bool instant)
        {
            this.type = type;
            // DARK_BARRACKS is the only type tagged Enemy; NONE, the three AVAILABLE kinds and
            // RESERVED stay Untagged, and every other type is Friendly.
            if (type == TileType.DARK_BARRACKS)
            {
                this.tag = "Enemy";
            }
            else
            {
                this.tag = type == TileType.NONE || type == TileType.WATER_AVAILABLE || type == TileType.NUTRIENT_AVAILABLE || type == TileType.SEEDER_AVAILABLE || type == TileType.RESERVED ? "Untagged" : "Friendly";
            }
            // Transforming always revives the tile at full health, even after it was destroyed.
            this.alive = true;
            this.health = this.maxHealth;
            UpdateHealthBar();

            this.structureLayer.StartTransformIn();
            this.trunkLayer.StartTransformIn();
            foreach (LayerRoot root in this.rootLayer)
            {
                root.StartTransformIn(true);
            }
            // Each layer runs its start step before its end step, both in this same call.
            if (instant)
            {
                this.structureLayer.EndTransformIn();
                this.trunkLayer.EndTransformIn();
                foreach (LayerRoot root in this.rootLayer)
                {
                    root.EndTransformIn();
                }
            }
            // Terrain is refreshed on this tile and on each of its up to four neighbours.
            UpdateTerrains();

            // The null check stops a second Protector from being added; TakeDamage leaves the
            // component in place, so a rebuilt protector reuses it.
            if (type == TileType.PROTECTOR && GetComponent<Protector>() == null)
            {
                gameObject.AddComponent<Protector>();
            }

            if (!instant)
            {
                Count(type);
                // The birth effect sorts at order + 2, so it draws above the tile.
                ParticleLogic.instance.GetTreeBirth(transform, UILogic.instance.config.healthBarColorFriendly, this.order + 2);
            }
        }

        private void UpdateTerrains()
        {
            foreach (Tile t in Neighbours(true))
            {
                t.terrainLayer.UpdateTerrain();
            }
        }

        /// <summary>
        /// Counts a built structure; a seeder above the most ever built sets off a blast here.
        /// </summary>
        private void Count(TileType type)
        {
            LevelLogic.ConstructedStructures c = LevelLogic.instance.constructed;
            switch (type)
            {
            case TileType.ROOTS:
                c.roots++;
                break;
            case TileType.WATER_EXTRACTOR:
                c.water++;
                break;
            case TileType.NUTRIENT_EXTRACTOR:
                c.nutrients++;
                break;
            case TileType.PROTECTOR:
                c.protectors++;
                break;
            case TileType.BARRACKS:
                c.barracks++;
                break;
            case TileType.DARK_BARRACKS:
                c.darkBarracks++;
                break;
            case TileType.SEEDER:
                c.seeders++;
                // maxSeeders keeps the peak count. With a peak of 3, losing one seeder and
                // building it again brings the count back to 3 and gives no blast; a fourth seeder
                // gives one.
                if (c.seeders > LevelLogic.instance.maxSeeders)
                {
                    LevelLogic.instance.maxSeeders = c.seeders;
                    Instantiate(TileLogic.instance.prefabSeederBlast).transform.position = transform.position;
                }
                break;
            }
        }

        public void Press()
        {
            // A tap opens the build menu only during a running match that is not paused.
            if (LevelLogic.instance.gameStarted && !StateManager.instance.paused)
            {
                UILogic.instance.buildMenu.Show(this);
            }
        }

        public override void SetTarget(GameElement t)
        {
            this.target = t;
        }

        /// <summary>
        /// Negative damage heals, never above maxHealth. At zero the structure is lost and the
        /// tile goes back to NONE.
        /// </summary>
        public override void TakeDamage(float damage, GameElement source)
        {
            // Min caps healing: health 8 of max 10 healed by 5 gives 10, not 13. Damage has no
            // floor here, so health can drop below zero.
            this.health = Mathf.Min(this.health - damage, this.maxHealth);
            UpdateHealthBar();
            // The alive check makes the loss run once; later hits on a dead tile only lower its
            // health.
            if (this.alive && this.health <= 0f)
            {
                this.alive = false;
                UpdateHealthBar();
                this.structureLayer.StartTransformOut();
                this.trunkLayer.StartTransformOut();
                foreach (LayerRoot root in this.rootLayer)
                {
                    root.StartTransformOut(true);
                }
                // A lost dark barracks leaves both enemy lists and loses its marker and its
                // spawning component, so it stops spawning units.
                DarkBarracks barracks = GetComponent<DarkBarracks>();
                if (barracks != null)
                {
                    UnitLogic.instance.activeEnemies.Remove(this);
                    LevelLogic.instance.ai.darkBarracksTiles.Remove(barracks);
                    if (barracks.enemyMarker != null)
                    {
                        Destroy(barracks.enemyMarker.gameObject);
                    }
                    Destroy(barracks);
                }
                // Type and tag are reset after the layers begin transforming out, and then the
                // surrounding terrain is refreshed to match.
                this.type = TileType.NONE;
                this.tag = "Untagged";
                UpdateTerrains();
            }
        }
    }
}
