/*
 * Holds the serializable tuning values for one level: map size, corner offsets for the altar and
 * the dark barracks, resource rings, enemy arrival schedules for each difficulty, starting and
 * maximum resources, production cycles, building costs, and protector and dark barracks timings.
 * Other code reads them through LevelLogic.instance.config. For example, TileLogic sizes and
 * places the tile grid from tilesX, tilesY and the corner offsets, and ResourcePanel divides cycle
 * progress by the cycle lengths.
 */
using System;
using System.Collections.Generic;

namespace Game
{
    /// <summary>
    /// The level's settings. Costs are negative amounts, because ResourceLogic.BuyTile adds them.
    /// </summary>
    [Serializable]
    public class ConfigLevel
    {
        /// <summary>
        /// The default 21 by 21 is odd, so TileLogic's centre tile at tilesX / 2, tilesY / 2 is
        /// (10, 10), the exact middle.
        /// </summary>
        public int tilesX = 21;
        public int tilesY = 21;
        /// <summary>
        /// TileLogic puts the dark barracks corners at this offset from the low edge and at tilesX
        /// / 2 * 2 minus it from the high edge; with 21 and 3 that gives columns 3 and 17.
        /// </summary>
        public int darkbarracks_distanceFromCorner = 3;
        public int altar_distanceFromCorner = 1;

        public List<ResourceRing> tiles_ringsResources = new List<ResourceRing>
        {
            new ResourceRing { size = 5, resources = new MapResources { seeds = 1, water = 2, nutrients = 2 } },
            new ResourceRing { size = 4, resources = new MapResources { seeds = 2, water = 2, nutrients = 2 } }
        };

        /// <summary>
        /// Seconds between dark barracks; the list length is the number of bases in a match.
        /// </summary>
        public List<int> enemy_arrivesEasy = new List<int> { 150, 120 };
        public List<int> enemy_arrivesNormal = new List<int> { 120, 90, 90 };
        /// <summary>
        /// Hard brings four bases, as many as the corners TileLogic.GenerateDarkBarracksTile can
        /// pick from.
        /// </summary>
        public List<int> enemy_arrivesHard = new List<int> { 90, 60, 60, 60 };

        public MapResources resources_start = new MapResources { seeds = 20, water = 20, nutrients = 20 };
        public MapResources resources_max = new MapResources { seeds = 100, water = 100, nutrients = 100 };

        /// <summary>
        /// A production cycle lasts cycle seconds and yields perCycle units. ResourcePanel shows
        /// elapsed time over cycle as a fill, so 2 seconds into a 4 second cycle shows half full.
        /// </summary>
        public float seeder_cycle = 4f;
        public float seeder_perCycle = 1f;
        public float waterExtractor_cycle = 4f;
        public float waterExtractor_perCycle = 1f;
        public float nutrientsExtractor_cycle = 4f;
        public float nutrientsExtractor_perCycle = 1f;

        /// <summary>
        /// For example, 20 seeds plus roots_cost leaves 19, and a barracks takes 6 seeds, 3 water
        /// and 3 nutrients.
        /// </summary>
        public MapResources roots_cost = new MapResources { seeds = -1 };
        public MapResources waterExtractor_cost = new MapResources { seeds = -3, nutrients = -1 };
        public MapResources nutrientsExtractor_cost = new MapResources { seeds = -3, water = -1 };
        public MapResources seeder_cost = new MapResources { water = -4, nutrients = -4 };
        public MapResources protector_cost = new MapResources { seeds = -4, water = -2, nutrients = -2 };
        public MapResources barracks_cost = new MapResources { seeds = -6, water = -3, nutrients = -3 };

        public float protector_cycle = 1.5f;
        /// <summary>
        /// In tiles.
        /// </summary>
        public float protector_range = 3f;
        /// <summary>
        /// The protector deals this much once every protector_cycle seconds: 0.25 every 1.5 s is
        /// about 0.17 a second.
        /// </summary>
        public float protector_damagePerCycle = 0.25f;
        public float unitSearchForTargetTime = 0.5f;

        /// <summary>
        /// Seconds between the dark units a dark barracks spawns.
        /// </summary>
        public float darkBarracks_cycle = 5f;
    }
}
