/*
 * Owns the tile grid, a jagged array indexed [x][y] of Tiles parented under this object. For a new
 * map, it clears the old children, lets MapGenerator produce tile infos, and builds and transforms
 * the grid in the generator's callback. A saved map is rebuilt directly: each tile's type, tag and
 * health are restored, and DarkBarracks components are added back. Both paths end with
 * LevelLogic.TileReady. During play, GenerateDarkBarracksTile turns a corner tile into a new enemy
 * base and registers it with UnitLogic.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Base;

namespace Game
{
    /// <summary>
    /// Creates the map's tiles, from the MapGenerator or from a save, and places the dark barracks.
    /// </summary>
    public class TileLogic : BaseMonoBehaviour
    {
        public static TileLogic instance = null;

        public GameObject prefabTile;
        public GameObject prefabSeederBlast;

        [HideInInspector]
        public Tile[][] tiles;

        [HideInInspector]
        public Tile centerTile;

        private void Awake()
        {
            instance = this;
        }

        public Tile GetTile(int x, int y)
        {
            // Out-of-range coordinates, or a grid not created yet, return null; Tile.Neighbours
            // relies on this at the edges.
            if (this.tiles != null && x >= 0 && x < this.tiles.Length && y >= 0 && y < this.tiles[x].Length)
            {
                return this.tiles[x][y];
            }
            return null;
        }

        /// <summary>
        /// A new map: the generator's callback creates the tiles, on a later frame.
        /// </summary>
        public void Init()
        {
            Clear();
            // tiles stays null after Clear until this callback runs and creates the grid.
            GetComponent<MapGenerator>().Generate(generated =>
            {
                CreateTiles();
                foreach (MapGenerator.TileInfo info in generated)
                {
                    // These are instant, so generated tiles appear settled and add nothing to the
                    // build counts.
                    this.tiles[info.posX][info.posY].TransformTileTo(info.type, true);
                }
                LevelLogic.instance.TileReady();
            });
        }

        /// <summary>
        /// A saved map, rebuilt at once with each tile settled; TileReady comes on the next frame.
        /// </summary>
        public void Init(List<SaveData.TileData> tilesData, SaveData.LevelData levelData)
        {
            Clear();
            CreateTiles();
            foreach (SaveData.TileData data in tilesData)
            {
                Tile t = this.tiles[data.posX][data.posY];
                if (data.type != TileType.NONE)
                {
                    t.TransformTileTo(data.type, true);
                    // Tag and health are set after TransformTileTo, which would otherwise leave
                    // the tag derived from the type and health full.
                    t.tag = data.tag;
                    t.health = data.health;
                    t.UpdateHealthBar();
                }
                if (data.type == TileType.DARK_BARRACKS)
                {
                    // Only the component is added here; enemy registration and the marker wait for
                    // WaitTileReady.
                    t.gameObject.AddComponent<DarkBarracks>().parentTile = t;
                }
            }
            StartCoroutine(WaitTileReady());
        }

        private IEnumerator WaitTileReady()
        {
            // Waiting one frame lets Unity's deferred Destroy calls from Clear take effect, so the
            // search below finds only the new tiles' barracks.
            yield return null;
            int index = 0;
            foreach (DarkBarracks barracks in GetComponentsInChildren<DarkBarracks>())
            {
                UnitLogic.instance.activeEnemies.Add(barracks.parentTile);
                barracks.enemyMarker = Instantiate(UILogic.instance.notificationPanel.enemyMarkerPrefab).GetComponent<EnemyMarker>();
                UILogic.instance.notificationPanel.AddEnemyMarker(barracks.enemyMarker);
                // Markers are numbered in child order starting at 0, and EnemyMarker shows index +
                // 1.
                barracks.enemyMarker.SetTarget(index++, barracks.parentTile);
            }
            LevelLogic.instance.TileReady();
        }

        private void Clear()
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                // Destroy takes effect at the end of the frame, so childCount stays the same while
                // this loop runs.
                Destroy(transform.GetChild(i).gameObject);
            }
            this.tiles = null;
            this.centerTile = null;
        }

        private void CreateTiles()
        {
            ConfigLevel config = LevelLogic.instance.config;
            this.tiles = new Tile[config.tilesX][];
            for (int x = 0; x < config.tilesX; x++)
            {
                this.tiles[x] = new Tile[config.tilesY];
                for (int y = 0; y < config.tilesY; y++)
                {
                    Tile t = Instantiate(this.prefabTile).GetComponent<Tile>();
                    t.name = "Tile " + x + "," + y;
                    t.transform.SetParent(transform);
                    t.transform.position = new Vector3(x * UILogic.instance.config.tileSizeX, y * UILogic.instance.config.tileSizeY, 0f);
                    t.posX = x;
                    t.posY = y;
                    // Lower rows get a higher sorting order, ten steps a row. With 21 rows, row 0
                    // gets 210 and row 20 gets 10, so tiles nearer the bottom draw in front.
                    t.order = (config.tilesY - y) * 10;
                    this.tiles[x][y] = t;
                }
            }
            // Integer division picks the middle for odd sizes: 21 gives 10.
            this.centerTile = this.tiles[config.tilesX / 2][config.tilesY / 2];
        }

        /// <summary>
        /// The next base goes on the RESERVED corner that arriveOrder picks, or the next free one.
        /// </summary>
        public DarkBarracks GenerateDarkBarracksTile()
        {
            ConfigLevel config = LevelLogic.instance.config;
            // tilesX / 2 * 2 rounds down to an even number, so with 21 and an offset of 3 the far
            // column is 20 - 3 = 17. The corners then sit 3 from each edge of the 0 to 20 range.
            int far = config.tilesX / 2 * 2 - config.darkbarracks_distanceFromCorner;
            int farY = config.tilesY / 2 * 2 - config.darkbarracks_distanceFromCorner;
            int near = config.darkbarracks_distanceFromCorner;
            Tile[] corners = { GetTile(near, near), GetTile(near, farY), GetTile(far, near), GetTile(far, farY) };
            // arriveOrder is indexed by how many bases have spawned, so each entry must be 0 to 3
            // and there must be one for each spawn.
            int corner = LevelLogic.instance.arriveOrder[LevelLogic.instance.darkBarracksSpawned];
            Tile tile = corners[corner];
            // If the chosen corner is not RESERVED, the loop tries the next corners in wrapping
            // order, at most three more. Starting at 2, it tries 3, 0, then 1, and if none is
            // reserved it stays on 1.
            for (int i = 1; i < corners.Length && tile.type != TileType.RESERVED; i++)
            {
                tile = corners[(corner + i) % corners.Length];
            }

            // This transform is not instant, so darkBarracks is counted and the birth effect
            // plays.
            tile.TransformTileTo(TileType.DARK_BARRACKS, false);
            DarkBarracks barracks = tile.gameObject.AddComponent<DarkBarracks>();
            barracks.parentTile = tile;
            UnitLogic.instance.activeEnemies.Add(tile);
            return barracks;
        }
    }
}
