using Base;
using Game;
using Host;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class BuildTests
    {
        private static LayerRoot Segment(Tile tile, RootSide side)
        {
            return tile.rootLayer.Find(r => r.side == side);
        }

        private static Color Terrain(Tile tile)
        {
            // The true argument also searches inactive children, so a hidden terrain layer is
            // still found.
            return tile.GetComponentInChildren<LayerTerrain>(true).GetComponent<SpriteRenderer>().color;
        }

        [Fact]
        public void RootsThenAnExtractorNextToThemAreBoughtCountedAndConnected()
        {
            TestGame.StartMatch();
            MapResources r = ResourceLogic.instance.availableResources;
            (float seeds, float water, float nutrients) = (r.seeds, r.water, r.nutrients);

            TestGame.Build(11, 10, "Roots");
            TestGame.Build(12, 10, "NutrientExtractor");
            // The segment and terrain checks below are made after 1.5 s of play.
            Player.Run(1.5f);

            Tile roots = TestGame.At(11, 10), extractor = TestGame.At(12, 10);
            Assert.Equal((TileType.ROOTS, "Friendly", TileType.NUTRIENT_EXTRACTOR, "Friendly"), (roots.type, roots.tag, extractor.type, extractor.tag));
            // Roots and a nutrient extractor together cost 4 seeds and 1 water, and no nutrients.
            Assert.Equal((seeds - 4f, water - 1f, nutrients), (r.seeds, r.water, r.nutrients));
            Assert.Equal((1, 1), (LevelLogic.instance.constructed.roots, LevelLogic.instance.constructed.nutrients));
            // The roots' right side faces the extractor's left. Only the listed segments may be
            // shown, each in animation state 2.
            foreach (LayerRoot segment in new[] { Segment(roots, RootSide.LEFT), Segment(roots, RootSide.RIGHT), Segment(extractor, RootSide.LEFT), Segment(extractor, RootSide.CENTER) })
            {
                Assert.True(segment.gameObject.activeSelf);
                Assert.Equal(2, segment.GetComponent<Animator>().GetInteger("AnimState"));
            }
            Assert.False(Segment(roots, RootSide.TOP).gameObject.activeSelf);
            Assert.False(Segment(extractor, RootSide.RIGHT).gameObject.activeSelf);
            // Grass spreads from the roots to (11, 11), but (11, 12) must still be desert.
            Assert.Contains(Terrain(roots), ColorLogic.instance.grassRange);
            Assert.Contains(Terrain(TestGame.At(11, 11)), ColorLogic.instance.grassRange);
            Assert.Contains(Terrain(TestGame.At(11, 12)), ColorLogic.instance.desertRange);
        }

        [Fact]
        public void RefusedPlacementsChangeNothing()
        {
            TestGame.StartMatch();
            MapResources r = ResourceLogic.instance.availableResources;
            float seeds = r.seeds;

            // Every placement here must be refused. The tiles keep their types: (12, 10) is a
            // nutrient tile and (10, 12) a water tile.
            TestGame.Build(3, 15, "Roots");
            TestGame.Build(11, 10, "WaterExtractor");
            TestGame.Build(12, 10, "Protector");
            TestGame.Build(10, 12, "NutrientExtractor");

            Assert.Equal((TileType.NONE, TileType.NONE, TileType.NUTRIENT_AVAILABLE, TileType.WATER_AVAILABLE), (TestGame.At(3, 15).type, TestGame.At(11, 10).type, TestGame.At(12, 10).type, TestGame.At(10, 12).type));
            Assert.Equal(seeds, r.seeds);
            Assert.Equal(0, LevelLogic.instance.constructed.roots + LevelLogic.instance.constructed.protectors);
            // A refused placement must leave the build menu closed.
            Assert.False(UILogic.instance.buildMenu.gameObject.activeSelf);

            // Half a seed is too little for Roots, so this build must fail and leave every
            // resource untouched.
            r.seeds = 0.5f;
            (float water, float nutrients) = (r.water, r.nutrients);
            TestGame.Build(11, 10, "Roots");
            Assert.Equal((TileType.NONE, 0.5f, water, nutrients, 0), (TestGame.At(11, 10).type, r.seeds, r.water, r.nutrients, LevelLogic.instance.constructed.roots));
            Assert.False(UILogic.instance.buildMenu.gameObject.activeSelf);
        }

        [Fact]
        public void ProductionIsFasterWithMoreExtractorsAndStopsAtTheMaximum()
        {
            TestGame.StartMatch();
            TestGame.Build(10, 11, "Roots");
            TestGame.Build(10, 12, "WaterExtractor");
            MapResources r = ResourceLogic.instance.availableResources;
            // Restarts the production timers from a fresh MapResources, so the run below starts
            // from no elapsed time.
            ResourceLogic.instance.resourceTime = new MapResources();
            (float seeds, float water) = (r.seeds, r.water);
            // Nutrients begin at the maximum, so they must not grow any further.
            r.nutrients = LevelLogic.instance.config.resources_max.nutrients;

            Player.Run(8.1f);

            // A seed every 4 s gives 2 in 8.1 s. With one water extractor, water rises by 4. The
            // extra 0.1 s carries the run past the tick at 8 s.
            Assert.Equal((seeds + 2f, water + 4f), (r.seeds, r.water));
            Assert.Equal(LevelLogic.instance.config.resources_max.nutrients, r.nutrients);
            Assert.Equal(((int)r.water).ToString(), UILogic.instance.resourcePanel.waterLabel.text);
            // The seed bar shows how far the seed timer is through its 4 s period.
            Assert.Equal(ResourceLogic.instance.resourceTime.seeds / 4f, UILogic.instance.resourcePanel.seedsFill.fillAmount);
        }

        [Fact]
        public void NewSeederSetsOffABlastThatHealsADamagedFriendlyTile()
        {
            TestGame.StartMatch();
            // A chain of roots that ends at (10, 14), next to where the seeder goes at (10, 15).
            foreach ((int x, int y) in new[] { (10, 11), (11, 11), (11, 12), (11, 13), (11, 14), (10, 14) })
            {
                TestGame.Build(x, y, "Roots");
            }
            Tile damaged = TestGame.At(11, 11);
            // Half damage makes the tile's health bar appear.
            damaged.TakeDamage(0.5f, null);
            GameObject bar = damaged.GetComponentInChildren<BaseFillBar2D>().gameObject;
            Assert.True(bar.activeSelf);

            TestGame.Build(10, 15, "Seeder");
            Assert.Equal((1, 1), (LevelLogic.instance.constructed.seeders, LevelLogic.instance.maxSeeders));
            // After 1.4 s the blast has not yet healed the tile. By 3.4 s it must be back to full
            // health with its bar hidden.
            Player.Run(1.4f);
            Assert.Equal(0.5f, damaged.health);
            Player.Run(2f);

            Assert.Equal(damaged.maxHealth, damaged.health);
            Assert.False(bar.activeSelf);
        }
    }
}
