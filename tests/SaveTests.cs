/*
 * Checks that a saved match is resumed and that a failed save is retried. The first test builds up
 * match state, saves it and reloads with another seed. After Play it compares a text snapshot and
 * selected health values. The second test makes a save fail through an unusable path and checks
 * that a later frame saves once a new folder is set.
 */
using System.IO;
using System.Linq;
using Game;
using Host;
using Xunit;

namespace Tests
{
    public class SaveTests
    {
        [Fact]
        public void SavedMatchIsResumedByTheNextStart()
        {
            TestGame.StartMatch();
            TestGame.Build(11, 10, "Roots");
            TestGame.Build(12, 10, "NutrientExtractor");
            LevelLogic.instance.constructed.roots = 5;
            LevelLogic.instance.spawnTime = 150f;
            Player.Frame();
            // The unit loses 0.25 and the roots tile 0.5, so after resuming their health must read
            // 0.75 and 0.5.
            Unit unit = UnitLogic.instance.SpawnUnit(TestGame.At(5, 5));
            unit.TakeDamage(0.25f, null);
            TestGame.At(11, 10).TakeDamage(0.5f, null);
            Player.Run(1f);
            Assert.True(SaveData.SaveGame());
            string before = Snapshot();

            // Seed 99 differs from the seed used to start the match, so the map must come from the
            // save rather than from the same random sequence.
            TestGame.Load(seed: 99);
            // Before Play there are two enemies: the spawned unit and a non-unit enemy that later
            // must be the first dark barracks tile's parent.
            Assert.Equal(2, UnitLogic.instance.activeEnemies.Count);
            Assert.Equal(1, UILogic.instance.notificationPanel.transform.childCount);
            Player.Button("Play");
            Player.Run(3f);

            Assert.Equal(before, Snapshot());
            Assert.Equal(0.5f, TestGame.At(11, 10).health);
            Assert.Equal(0.75f, UnitLogic.instance.activeEnemies.Find(e => e.isUnit).health);
            Assert.Same(LevelLogic.instance.ai.darkBarracksTiles[0].parentTile, UnitLogic.instance.activeEnemies.Find(e => !e.isUnit));
        }

        /// <summary>
        /// Each tile becomes one letter ('a' plus its type's value), taken column by column. The
        /// counters, resources cast to int, mode, arrival order, palette and tutorial step follow,
        /// separated by spaces.
        /// </summary>
        private static string Snapshot()
        {
            LevelLogic level = LevelLogic.instance;
            MapResources r = ResourceLogic.instance.availableResources;
            string map = string.Concat(TileLogic.instance.tiles.SelectMany(column => column).Select(t => (char)('a' + (int)t.type)));
            return string.Join(" ", map, level.constructed.roots, level.constructed.nutrients, level.constructed.darkBarracks, level.darkBarracksSpawned,
                (int)r.seeds, (int)r.water, (int)r.nutrients, level.gameMode, string.Join(",", level.arriveOrder), ColorLogic.instance.palette, UILogic.instance.tutorialPanel.step);
        }

        [Fact]
        public void FailedSaveReturnsFalseAndTheAutosaveTriesAgainNextFrame()
        {
            TestGame.StartMatch();
            // GetTempFileName creates a real file, so a save folder placed under it has a file as
            // its parent and the save returns false.
            string file = Path.GetTempFileName();
            System.Environment.SetEnvironmentVariable("GAME_DATA_PATH", Path.Combine(file, "save"));
            Assert.False(SaveData.SaveGame());
            Player.Run(30f);

            // After switching to a writable folder, one frame is enough for the stored game time
            // to equal the current one.
            TestGame.UseNewSaveFolder();
            Player.Frame();

            Assert.True(SaveData.IsLevelSaved());
            Assert.Equal(LevelLogic.instance.gameTime, SaveData.GetLevelData().gameTime);
        }
    }
}
