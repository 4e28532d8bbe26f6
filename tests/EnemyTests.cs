/*
 * Checks the enemy side of a match: dark barracks arriving on the spawn clock and lost to damage,
 * units killed by a Protector or a seeder blast according to range, and pooled effects ending on
 * time. Each test starts a match through TestGame, sets fields or spawns units directly, then
 * advances time before asserting.
 */
using Game;
using Host;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class EnemyTests
    {
        [Fact]
        public void BasesArriveOnScheduleAtTheArrivalCornersAndAreLostAtZeroHealth()
        {
            TestGame.StartMatch();
            LevelLogic level = LevelLogic.instance;
            level.arriveOrder = new System.Collections.Generic.List<int> { 2, 2 };
            level.constructed.roots = 5;
            // With pauseTime at 1, the first second of play leaves spawnTime at zero.
            level.pauseTime = 1f;
            Player.Run(1f);
            Assert.Equal(0f, level.spawnTime);
            // Just short of the 150 mark no barracks has come, and the spawn panel fill equals
            // spawnTime divided by 150.
            level.spawnTime = 149f;
            Player.Run(0.9f);
            Assert.Equal(0, level.darkBarracksSpawned);
            Assert.Equal((level.spawnTime - 0f) / 150f, UILogic.instance.spawnPanel.fill.fillAmount);

            // Crossing the mark puts the first barracks at (17, 3), tagged Enemy, active, parent
            // of the AI's first barracks tile, with one notification.
            Player.Run(0.2f);
            Tile first = TestGame.At(17, 3);
            Assert.Equal((1, TileType.DARK_BARRACKS, "Enemy"), (level.darkBarracksSpawned, first.type, first.tag));
            Assert.Contains(first, UnitLogic.instance.activeEnemies);
            Assert.Same(first, level.ai.darkBarracksTiles[0].parentTile);
            Assert.Equal(1, UILogic.instance.notificationPanel.transform.childCount);

            // At 271 a barracks appears at (17, 17) within a frame; later the count is 2 with four
            // active enemies.
            level.spawnTime = 271f;
            Player.Frame();
            Assert.Equal(TileType.DARK_BARRACKS, TestGame.At(17, 17).type);
            level.spawnTime = 1000f;
            Player.Run(5.2f);
            Assert.Equal(2, level.darkBarracksSpawned);
            Assert.Equal(4, UnitLogic.instance.activeEnemies.Count);

            // One point of damage clears the first barracks: tile NONE and Untagged, gone from
            // both lists, notifications still one.
            first.TakeDamage(1f, null);
            Player.Frame();
            Assert.Equal((TileType.NONE, "Untagged"), (first.type, first.tag));
            Assert.DoesNotContain(first, UnitLogic.instance.activeEnemies);
            Assert.Single(level.ai.darkBarracksTiles);
            Assert.Equal(1, UILogic.instance.notificationPanel.transform.childCount);
        }

        [Fact]
        public void ProtectorKillsTheDarkUnitInRangeAndIgnoresTheOneOutOfRange()
        {
            TestGame.StartMatch();
            TestGame.Build(11, 10, "Protector");
            Unit near = UnitLogic.instance.SpawnUnit(TestGame.At(13, 11));
            Unit far = UnitLogic.instance.SpawnUnit(TestGame.At(14, 10));

            Player.Run(8f);

            // near == null uses Object's == operator, which counts a destroyed object as null.
            Assert.True(near == null);
            Assert.Equal(new GameElement[] { far }, UnitLogic.instance.activeEnemies);
            Assert.Equal(1f, far.health);
        }

        [Fact]
        public void SeederBlastKillsOnlyTheUnitsInsideItsGrowingRadius()
        {
            TestGame.StartMatch();
            Unit near = UnitLogic.instance.SpawnUnit(TestGame.At(10, 12));
            Unit far = UnitLogic.instance.SpawnUnit(TestGame.At(0, 0));
            Object.Instantiate(TileLogic.instance.prefabSeederBlast).transform.position = TileLogic.instance.centerTile.transform.position;

            // The unit at (10, 12) dies between 1.45 s and 1.6 s, the one at (0, 0) only by 1.9 s.
            Player.Run(1.45f);
            Assert.True(near.alive);
            Player.Run(0.15f);
            Assert.False(near.alive);
            Assert.True(far.alive);
            Player.Run(0.3f);
            Assert.False(far.alive);
            Assert.Empty(UnitLogic.instance.activeEnemies);
        }

        [Fact]
        public void EffectsGoBackToTheirPoolOnceTheirParticlesDieAndTheTrailEndsAtTheCentre()
        {
            TestGame.StartMatch();
            Transform centre = TileLogic.instance.centerTile.transform;
            ParticleController blast = ParticleLogic.instance.GetBlast(centre);
            GameObject trail = ParticleLogic.instance.GetDarkTrail(TestGame.At(0, 0).transform);

            // At 2 s the blast is inactive, and the next GetBlast returns that same object, active
            // again.
            Player.Run(1f);
            Assert.True(blast.gameObject.activeSelf);
            Player.Run(1f);
            Assert.False(blast.gameObject.activeSelf);
            Assert.Same(blast, ParticleLogic.instance.GetBlast(centre));
            Assert.True(blast.gameObject.activeSelf);

            // The trail starts 10 to 12 units out, reaches the centre's x within 0.1 after 6 s,
            // and is destroyed 1.5 s later.
            Assert.InRange(Utility.Distance(trail.transform.position, centre.position), 10f, 12f);
            Player.Run(6f);
            Assert.Equal(centre.position.x, trail.transform.position.x, 0.1f);
            Player.Run(1.5f);
            Assert.True(trail == null);
        }
    }
}
