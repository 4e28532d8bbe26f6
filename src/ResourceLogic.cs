/*
 * Holds the seed, water and nutrient stock and the timers that refill it. Init either restores
 * both from saved level data or starts from the configured amounts with zeroed timers. Once the
 * game has started, Update advances each timer every frame and grants a configured batch when a
 * timer passes its cycle, then passes the timer values to the resource panel. Tile purchases look
 * up a per-type cost in the level config, check it against the stock and then apply it.
 */
using UnityEngine;
using Base;

namespace Game {
  public class ResourceLogic: BaseMonoBehaviour {
    public static ResourceLogic instance = null;
    [HideInInspector]
    public MapResources availableResources = new MapResources();
    [HideInInspector]
    public MapResources resourceTime = new MapResources();

    void Awake() {
      instance = this;
    }

    public void Init(SaveData.LevelData levelData) {
      if (levelData != null) {
        // The saved objects are assigned by reference, not copied, so later changes here also
        // appear in levelData.
        availableResources = levelData.availableResources;
        resourceTime = levelData.resourceTime;
      } else {
        availableResources.seeds = LevelLogic.instance.config.resources_start.seeds;
        availableResources.water = LevelLogic.instance.config.resources_start.water;
        availableResources.nutrients = LevelLogic.instance.config.resources_start.nutrients;

        resourceTime.seeds = 0;
        resourceTime.nutrients = 0;
        resourceTime.water = 0;
      }
    }

    void Update() {
      if (LevelLogic.instance.gameStarted) {
        Produce();
      }
    }

    void Produce() {
      // No time accrues while stock is at or above the cap, but a single batch can push the stock
      // past it.
      if (availableResources.seeds < LevelLogic.instance.config.resources_max.seeds) {
        // Speed scales with built seeders: with 2 seeders and a 0.1 s frame the timer gains 0.3.
        // At seeder_cycle one batch is added and the cycle is subtracted, so the remainder carries
        // over; at most one batch is added per frame.
        resourceTime.seeds += (LevelLogic.instance.gameStarted ? Time.deltaTime : 0f) * (1 + LevelLogic.instance.constructed.seeders);
        if (resourceTime.seeds >= LevelLogic.instance.config.seeder_cycle) {
          availableResources.seeds += LevelLogic.instance.config.seeder_perCycle;
          resourceTime.seeds -= LevelLogic.instance.config.seeder_cycle;
        }
      }
      if (availableResources.water < LevelLogic.instance.config.resources_max.water) {
        resourceTime.water += (LevelLogic.instance.gameStarted ? Time.deltaTime : 0f) * (1 + LevelLogic.instance.constructed.water);
        if (resourceTime.water >= LevelLogic.instance.config.waterExtractor_cycle) {
          availableResources.water += LevelLogic.instance.config.waterExtractor_perCycle;
          resourceTime.water -= LevelLogic.instance.config.waterExtractor_cycle;
        }
      }
      if (availableResources.nutrients < LevelLogic.instance.config.resources_max.nutrients) {
        resourceTime.nutrients += (LevelLogic.instance.gameStarted ? Time.deltaTime : 0f) * (1 + LevelLogic.instance.constructed.nutrients);
        if (resourceTime.nutrients >= LevelLogic.instance.config.nutrientsExtractor_cycle) {
          availableResources.nutrients += LevelLogic.instance.config.nutrientsExtractor_perCycle;
          resourceTime.nutrients -= LevelLogic.instance.config.nutrientsExtractor_cycle;
        }
      }

      // Update time
      UILogic.instance.resourcePanel.UpdateAvailableResourceLabels(resourceTime.seeds, resourceTime.water, resourceTime.nutrients);
    }

    public bool HaveEnoughToBuyTile(TileType type) {
      MapResources cost = GetCost(type);
      // Costs are added to the stock, so they are held as negative amounts; a type with no cost
      // counts as affordable.
      return cost == null || (availableResources.seeds + cost.seeds >= 0 && availableResources.water + cost.water >= 0 && availableResources.nutrients + cost.nutrients >= 0);
    }

    public MapResources GetCost(TileType type) {
      MapResources res = null;

      // Any type not listed here gets null.
      if (type == TileType.BARRACKS) res = LevelLogic.instance.config.barracks_cost;
      else if (type == TileType.NUTRIENT_EXTRACTOR) res = LevelLogic.instance.config.nutrientsExtractor_cost;
      else if (type == TileType.PROTECTOR) res = LevelLogic.instance.config.protector_cost;
      else if (type == TileType.SEEDER) res = LevelLogic.instance.config.seeder_cost;
      else if (type == TileType.WATER_EXTRACTOR) res = LevelLogic.instance.config.waterExtractor_cost;
      else if (type == TileType.ROOTS) res = LevelLogic.instance.config.roots_cost;

      return res;
    }

    public bool BuyTile(TileType type) {
      if (HaveEnoughToBuyTile(type)) {
        MapResources cost = GetCost(type);

        // A type with no cost passes the check above but is still refused here.
        if (cost != null) {
          availableResources.seeds += cost.seeds;
          availableResources.water += cost.water;
          availableResources.nutrients += cost.nutrients;

          return true;
        }

        return false;
      }
      return false;
    }
  }
}
