/*
 * Checks the map generator's output under a fixed random seed. A default-config level is built,
 * and the generator is asked for its tile list through a callback. The engine loop is then stepped
 * until that callback fires. The first twelve tiles must match fixed positions, and every later
 * tile must have the expected type and distance from the centre (10,10).
 */
using System.Collections.Generic;
using System.Linq;
using Game;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class MapGeneratorTests
    {
        [Fact]
        public void GeneratesFixedTilesAndEachRingsResourcesInsideTheRing()
        {
            EngineLoop.Reset();
            UnityEngine.Random.InitState(3);
            GameObject level = new GameObject("LevelLogic");
            // The component is added while the object is inactive and is then disabled, so its
            // config is set before the object is activated again.
            level.SetActive(false);
            LevelLogic levelLogic = level.AddComponent<LevelLogic>();
            levelLogic.enabled = false;
            levelLogic.config = new ConfigLevel();
            level.SetActive(true);
            List<MapGenerator.TileInfo> result = null;
            new GameObject("Generator").AddComponent<MapGenerator>().Generate(tiles => result = tiles);

            // The result only arrives through the callback, so the loop keeps stepping in 0.02 s
            // frames until it does, at most 2000 frames (40 s).
            for (int i = 0; i < 2000 && result == null; i++)
            {
                EngineLoop.Step(0.02f);
            }

            Assert.NotNull(result);
            // The fixed tiles sit two cells off the centre (resources), six off on both axes
            // (reserved) and nine off (altars, at the corners).
            var fixedTiles = result.Take(12).Select(t => (t.type, t.posX, t.posY)).ToList();
            Assert.Equal(new[]
            {
                (TileType.NUTRIENT_AVAILABLE, 12, 10), (TileType.NUTRIENT_AVAILABLE, 8, 10),
                (TileType.WATER_AVAILABLE, 10, 12), (TileType.WATER_AVAILABLE, 10, 8),
                (TileType.RESERVED, 3, 3), (TileType.RESERVED, 3, 17), (TileType.RESERVED, 17, 3), (TileType.RESERVED, 17, 17),
                (TileType.ALTAR, 1, 1), (TileType.ALTAR, 1, 19), (TileType.ALTAR, 19, 1), (TileType.ALTAR, 19, 19)
            }, fixedTiles);

            // Ring 0 (0..5 from the centre): 2 water, 2 nutrients; ring 1 (5..9): the same; then
            // the seeds, 1 in ring 0 and 2 in ring 1.
            var placed = result.Skip(12).ToList();
            // Each entry is the ring of the placed tile at the same index: 0 means 0 to 5 from
            // (10,10), 1 means 5 to 9. InRange is inclusive, so a tile at (14,13), at distance
            // exactly 5, passes either ring.
            int[] rings = { 0, 0, 0, 0, 1, 1, 1, 1, 0, 1, 1 };
            Assert.Equal(rings.Length, placed.Count);
            TileType w = TileType.WATER_AVAILABLE, n = TileType.NUTRIENT_AVAILABLE, s = TileType.SEEDER_AVAILABLE;
            Assert.Equal(new[] { w, n, w, n, w, n, w, n, s, s, s }, placed.Select(t => t.type));
            for (int i = 0; i < placed.Count; i++)
            {
                float distance = new Vector2(placed[i].posX - 10, placed[i].posY - 10).magnitude;
                Assert.InRange(distance, rings[i] == 0 ? 0f : 5f, rings[i] == 0 ? 5f : 9f);
            }
        }
    }
}
