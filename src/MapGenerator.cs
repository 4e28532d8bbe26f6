/*
 * Builds a random layout of special tiles for a new level and hands the changed tiles to a
 * callback. GenerateMap creates a fresh grid and places the fixed centre resources, corner
 * reservations and altars. It then runs GenerateResourceTiles, which scatters water, nutrient and
 * seeder spots ring by ring and quadrant by quadrant. If any spot cannot be found, the whole grid
 * is discarded and rebuilt, with no limit on retries. The callback receives only the tiles whose
 * type was set, in placement order.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Base;

namespace Game
{
	public class MapGenerator : BaseMonoBehaviour 
	{
		public void Generate(System.Action<List<TileInfo>> cb)
		{ 
			// The callback is kept in a field because the coroutine calls it several frames later.
			callback = cb;
			StartCoroutine ("GenerateMap");
		}

		TileInfo GetTile (int x, int y)
		{
			// Out-of-range coordinates return null, and callers skip such cells.
			if (tiles != null && x >= 0 && x < LevelLogic.instance.config.tilesX && y >= 0 && y < LevelLogic.instance.config.tilesY) {
				return tiles [x] [y];
			}
			return null;
		}

		private void ChangeTile(TileInfo tile, TileType t)
		{
			tile.type = t;
			// A tile that is changed twice is listed twice.
			generatedTiles.Add (tile);
		}

		IEnumerator GenerateMap()
		{
			do {
				generatedTiles = new List<TileInfo> ();
				int maxTilesX = LevelLogic.instance.config.tilesX;
				int maxTilesY = LevelLogic.instance.config.tilesY;
				tiles = new TileInfo [maxTilesX] [];
				for (int posX = 0; posX < maxTilesX; posX++) {
					tiles[posX] = new TileInfo [maxTilesY];
					for (int posY = 0; posY < maxTilesY; posY++) {
						tiles [posX] [posY] = new TileInfo ();
						tiles [posX] [posY].posX = posX;
						tiles [posX] [posY].posY = posY;
					}
				}

				// The flag is cleared before each attempt. GenerateResourceTiles sets it when a
				// placement fails.
				this.failed = false;
				GenerateFixedTiles ();
				// Waiting on the nested coroutine means failed is read only after placement has
				// finished or stopped.
				yield return StartCoroutine ("GenerateResourceTiles");
			} while(failed);
			callback (generatedTiles);
		}

		private void GenerateFixedTiles()
		{
			// Integer division happens first, so CeilToInt has no effect and odd sizes
			// round down. For example, a width of 11 gives 10, so the centre is x 5.
			int tilesX0 = Mathf.CeilToInt(LevelLogic.instance.config.tilesX / 2) * 2;
			int tilesY0 = Mathf.CeilToInt(LevelLogic.instance.config.tilesY / 2) * 2;
			int posX0 = tilesX0 / 2;
			int posY0 = tilesY0 / 2;

			// Quadrants and ring distances are all measured from this tile.
			centerTile = GetTile (posX0, posY0);

			// Two nutrient spots sit two tiles left and right of the centre, and two water spots
			// sit two tiles above and below it.
			ChangeTile (GetTile (posX0 + 2, posY0), TileType.NUTRIENT_AVAILABLE);
			ChangeTile (GetTile (posX0 - 2, posY0), TileType.NUTRIENT_AVAILABLE);
			ChangeTile (GetTile (posX0, posY0 + 2), TileType.WATER_AVAILABLE);
			ChangeTile (GetTile (posX0, posY0 - 2), TileType.WATER_AVAILABLE);

			int cornerSeparation = LevelLogic.instance.config.darkbarracks_distanceFromCorner;
			ChangeTile (GetTile (cornerSeparation, cornerSeparation), TileType.RESERVED);
			// The far corners are measured from the rounded size. With a width of 11, rounded to
			// 10, and a distance of 2, the columns are 2 and 8.
			ChangeTile (GetTile (cornerSeparation, tilesY0 - cornerSeparation), TileType.RESERVED);
			ChangeTile (GetTile (tilesX0 - cornerSeparation, cornerSeparation), TileType.RESERVED);
			ChangeTile (GetTile (tilesX0 - cornerSeparation, tilesY0 - cornerSeparation), TileType.RESERVED);

			cornerSeparation = LevelLogic.instance.config.altar_distanceFromCorner;
			// If both corner distances are equal, altars overwrite the reserved tiles, and each of
			// those tiles appears twice in the list.
			ChangeTile (GetTile (cornerSeparation, cornerSeparation), TileType.ALTAR);
			ChangeTile (GetTile (cornerSeparation, tilesY0 - cornerSeparation), TileType.ALTAR);
			ChangeTile (GetTile (tilesX0 - cornerSeparation, cornerSeparation), TileType.ALTAR);
			ChangeTile (GetTile (tilesX0 - cornerSeparation, tilesY0 - cornerSeparation), TileType.ALTAR);
		}

		private IEnumerator GenerateResourceTiles()
		{
			// Each resource keeps its own randomer for choosing quadrant indices.
			BaseRandomer seedsRandomer = new BaseRandomer (4);
			BaseRandomer waterRandomer = new BaseRandomer (4);
			BaseRandomer nutrientsRandomer = new BaseRandomer (4);
			TileInfo tile = null;
			for (int i = 0; i < LevelLogic.instance.config.tiles_ringsResources.Count; i++) {
				int waterCount = Mathf.RoundToInt (LevelLogic.instance.config.tiles_ringsResources [i].resources.water);
				int nutrientsCount = Mathf.RoundToInt (LevelLogic.instance.config.tiles_ringsResources [i].resources.nutrients);
				// Water and nutrients alternate within a ring until both counts run out. For
				// example, 3 water and 1 nutrient are placed as water, nutrient, water, water.
				while (waterCount + nutrientsCount > 0) {
					if (waterCount > 0) {
						int q = waterRandomer.GetOrderedDivision ();
						tile = FindAdequateTile (TileType.WATER_AVAILABLE, q, i);
						if (tile != null) {
							ChangeTile (tile, TileType.WATER_AVAILABLE);
						} else {
							// Any failure abandons the attempt, and GenerateMap sees failed and
							// starts over.
							failed = true;
							yield break;
						}
						waterCount--;
						// Yielding after each placement spreads the work over several frames.
						yield return new WaitForSeconds (0.00001f);
					}
					if (nutrientsCount > 0) {
						int q = nutrientsRandomer.GetOrderedDivision ();
						tile = FindAdequateTile (TileType.NUTRIENT_AVAILABLE, q, i);
						if (tile != null) {
							ChangeTile (tile, TileType.NUTRIENT_AVAILABLE);
						} else {
							failed = true;
							yield break;
						}
						nutrientsCount--;
						yield return new WaitForSeconds (0.00001f);
					}
				}
			}

			// Seeders are placed after all water and nutrients, because a seeder spot needs one of
			// them within three tiles.
			for (int i = 0; i < LevelLogic.instance.config.tiles_ringsResources.Count; i++) {
				int seedsCount = Mathf.RoundToInt (LevelLogic.instance.config.tiles_ringsResources [i].resources.seeds);
				while (seedsCount > 0) {
					if (seedsCount > 0) {
						int q = seedsRandomer.GetOrderedDivision ();
						tile = FindAdequateTile (TileType.SEEDER_AVAILABLE, q, i);
						if (tile != null) {
							ChangeTile (tile, TileType.SEEDER_AVAILABLE);
						} else {
							failed = true;
							yield break;
						}
						seedsCount--;
						yield return new WaitForSeconds (0.00001f);
					}
				}
			}
		}

		private TileInfo FindAdequateTile(TileType type, int q, int r)
		{
			// The search starts from a random point on the ring's outer edge in quadrant q, then
			// widens around that point.
			TileInfo t = GetRandomTileInQuadrantAndRing (q, r);
			int x = t.posX;
			int y = t.posY;
			int ring = 0;
			do {
				// Each pass scans the whole square of half-width ring, so inner cells are checked
				// again. The first match in column-then-row order wins. The last radius tried is
				// the larger grid size minus one.
				for (int i = -ring; i <= ring; i++) {
					for (int j = -ring; j <= ring; j++) {
						t = GetTile (x + i, y + j);
						if (IsTileInQuadrantAndRing (t, q, r) && IsAdequateTile (t, type)) {
							return t;
						}
					}
				}
				ring += 1;
			} while(ring < LevelLogic.instance.config.tilesX || ring < LevelLogic.instance.config.tilesY);
			return null;
		}

		private bool IsAdequateTile (TileInfo tile, TileType type)
		{
			// Only NONE tiles qualify, and any requested type other than the three below returns
			// false.
			if (tile != null && tile.type == TileType.NONE) {
				float value = 0f;
				switch (type) {
				case TileType.SEEDER_AVAILABLE:
					// The exclusion radii and the resource-within-3 test use Manhattan distance.
					// Water and nutrients are banned within 2, so the resource a seeder needs must
					// be exactly 3 away.
					if (OnDistanceToTile (tile, TileType.SAGE, 5) > 0
					    || OnDistanceToTile (tile, TileType.SEEDER_AVAILABLE, 5) > 0
					    || OnDistanceToTile (tile, TileType.WATER_AVAILABLE, 2) > 0
					    || OnDistanceToTile (tile, TileType.NUTRIENT_AVAILABLE, 2) > 0
					    || OnDistanceToTile (tile, TileType.ALTAR, 2) > 0
					    || OnDistanceToTile (tile, TileType.RESERVED, 3) > 0) {
						return false;
					}
					value = 0;
					value += OnDistanceToTile (tile, TileType.WATER_AVAILABLE, 3);
					value += OnDistanceToTile (tile, TileType.NUTRIENT_AVAILABLE, 3);
					return (value >= 1);
				case TileType.WATER_AVAILABLE:
					// Water needs a nutrient exactly 3 away, because a nutrient within 2 rules the
					// tile out. Nutrients below need water in the same way.
					if (OnDistanceToTile (tile, TileType.SAGE, 2) > 0
					    || OnDistanceToTile (tile, TileType.SEEDER_AVAILABLE, 2) > 0
					    || OnDistanceToTile (tile, TileType.WATER_AVAILABLE, 2) > 0
					    || OnDistanceToTile (tile, TileType.NUTRIENT_AVAILABLE, 2) > 0
					    || OnDistanceToTile (tile, TileType.ALTAR, 2) > 0
					    || OnDistanceToTile (tile, TileType.RESERVED, 3) > 0) {
						return false;
					}
					value = 0;
					value += OnDistanceToTile (tile, TileType.NUTRIENT_AVAILABLE, 3);
					return (value >= 1);
				case TileType.NUTRIENT_AVAILABLE:
					if (OnDistanceToTile (tile, TileType.SAGE, 2) > 0
					    || OnDistanceToTile (tile, TileType.SEEDER_AVAILABLE, 2) > 0
					    || OnDistanceToTile (tile, TileType.WATER_AVAILABLE, 2) > 0
					    || OnDistanceToTile (tile, TileType.NUTRIENT_AVAILABLE, 2) > 0
					    || OnDistanceToTile (tile, TileType.ALTAR, 2) > 0
					    || OnDistanceToTile (tile, TileType.RESERVED, 3) > 0) {
						return false;
					}
					value = 0;
					value += OnDistanceToTile (tile, TileType.WATER_AVAILABLE, 3);
					return (value >= 1);
				}
			}
			return false;
		}

		//---

		private int OnDistanceToTile (TileInfo tile, TileType t, int d)
		{
			// Counts tiles of type t at Manhattan distance 1 to d from the tile, skipping cells
			// off the grid. With d = 2, that covers up to 12 cells.
			int count = 0;
			if (tile != null) {
				for (int i = -d; i <= d; i++) {
					for (int j = -d; j <= d; j++) {
						if (Mathf.Abs (i) + Mathf.Abs (j) <= d) {
							if (i != 0 || j != 0) {
								TileInfo t0 = GetTile (tile.posX + i, tile.posY + j);
								if (t0 != null) {
									if (t0.type == t) {
										count++;
									}
								}
							}
						}
					}
				}
			}
			return count;
		}

		private TileInfo GetRandomTileInQuadrantAndRing (int q, int r)
		{
			TileInfo startTile = null;
			// Quadrant 0 points to +x,+y, 1 to +x,-y, 2 to -x,+y and 3 to -x,-y.
			int signX = (q == 0 || q == 1) ? 1 : -1;
			int signY = (q == 0 || q == 2) ? 1 : -1;
			int minDistance = 0;
			// The ring's inner radius is the sum of the sizes of all the rings inside it.
			for (int i = 0; i < r; i++) {
				minDistance += LevelLogic.instance.config.tiles_ringsResources[i].size;
			}
			// Draws repeat until the point lands on the grid.
			while (startTile == null) {
				Vector2 v = new Vector2 (Random.value, Random.value);
				int maxDistance = LevelLogic.instance.config.tiles_ringsResources [r].size + minDistance;
				// The random direction is normalised and scaled to the outer radius, so the point
				// lies on the outer edge. With ring sizes 3 and 4, ring 1 has a radius of 7.
				// Direction (0.6, 0.8) gives 4.2 and 5.6, which round to offsets 4 and 6.
				int startTilePosX = centerTile.posX + signX * Mathf.RoundToInt (v.normalized.x * maxDistance);
				int startTilePosY = centerTile.posY + signY * Mathf.RoundToInt (v.normalized.y * maxDistance);
				startTile = GetTile (startTilePosX, startTilePosY);
			}
			return startTile;
		}

		private bool IsTileInQuadrantAndRing (TileInfo tile, int q, int r)
		{
			if (tile != null) {
				int disX = tile.posX - centerTile.posX;
				int disY = tile.posY - centerTile.posY;
				int minDistance = 0;
				for (int i = 0; i < r; i++) {
					minDistance += LevelLogic.instance.config.tiles_ringsResources[i].size;
				}
				Vector2 v = new Vector2 (disX, disY);
				// A tile on an axis, at offset 0, passes the checks for both sides, so
				// neighbouring quadrants share it.
				if (q == 0 || q == 1) {
					if (disX < 0) {
						return false;
					}
				}
				if (q == 2 || q == 3) {
					if (disX > 0) {
						return false;
					}
				}
				if (q == 0 || q == 2) {
					if (disY < 0) {
						return false;
					}
				}
				if (q == 1 || q == 3) {
					if (disY > 0) {
						return false;
					}
				}
				// The Euclidean distance from the centre must lie within the ring, both ends
				// included, so a boundary circle belongs to two rings.
				if (v.magnitude >= minDistance && v.magnitude <= LevelLogic.instance.config.tiles_ringsResources [r].size + minDistance) {
					return true;
				}
			}
			return false;
		}

		//---

		private TileInfo[][] tiles;
		private bool failed;

		private TileInfo centerTile;
		private System.Action<List<TileInfo>> callback;

		[HideInInspector]
		private List<TileInfo> generatedTiles;

		//---

		public class TileInfo
		{
			public int posX;
			public int posY;
			public TileType type;
		}
	}
}
