/*
 * Drives the main menu through Player and checks how a match starts. The first test checks the
 * menu before Play, then the board, camera, save and tutorial after it. The second picks Hard
 * before Play and checks the arrival list. The third steps through the tutorial, reloads, and
 * checks that it stays hidden.
 */
using System.Linq;
using Game;
using Host;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class StartTests
    {
        [Fact]
        public void PlayOnTheMainMenuStartsTheMatchWithTheSageAtTheCentre()
        {
            // A fresh save folder has no saved level, so the menu shows Play and no match has
            // started.
            TestGame.UseNewSaveFolder();
            TestGame.Load();
            Assert.True(UILogic.instance.mainMenuPanel.gameObject.activeSelf);
            Assert.Equal("Play", UILogic.instance.mainMenuPanel.playButton.GetComponentInChildren<UnityEngine.UI.Text>().text);
            Assert.False(LevelLogic.instance.gameStarted);

            Assert.True(Player.Button("Play"));
            Player.Run(3f);

            Tile centre = TileLogic.instance.centerTile;
            Assert.True(LevelLogic.instance.gameStarted);
            Assert.False(UILogic.instance.mainMenuPanel.gameObject.activeSelf);
            Assert.Equal((10, 10, TileType.SAGE, "Friendly"), (centre.posX, centre.posY, centre.type, centre.tag));
            // The camera must be centred on the sage's tile at its minimum zoom.
            Assert.Equal((10f, 10f, UILogic.instance.cameraLogic.zoomMin), (Camera.main.transform.position.x, Camera.main.transform.position.y, Camera.main.orthographicSize));
            var types = TileLogic.instance.tiles.SelectMany(column => column).GroupBy(t => t.type).ToDictionary(g => g.Key, g => g.Count());
            // The expected counts follow from the generator: 6 water is 2 fixed plus 2 in each of
            // the two rings, nutrients likewise, plus 3 seeders, 4 reserved and 4 altars.
            Assert.Equal((6, 6, 3, 4, 4), (types[TileType.WATER_AVAILABLE], types[TileType.NUTRIENT_AVAILABLE], types[TileType.SEEDER_AVAILABLE], types[TileType.RESERVED], types[TileType.ALTAR]));
            // Starting a match must write a save at once, without waiting for an autosave.
            Assert.True(SaveData.IsLevelSaved());
            Assert.True(UILogic.instance.tutorialPanel.gameObject.activeSelf);
        }

        [Fact]
        public void ModeChosenBeforePlayGivesItsArrivalList()
        {
            TestGame.UseNewSaveFolder();
            TestGame.Load();
            Player.Button("Hard");
            Player.Button("Play");
            Player.Run(3f);

            Assert.Equal(GameMode.HARD, LevelLogic.instance.gameMode);
            // Same checks that the arrival list is the config's hard list itself, not an equal
            // copy.
            Assert.Same(LevelLogic.instance.config.enemy_arrivesHard, LevelLogic.instance.arriveList);
        }

        [Fact]
        public void TutorialEndsAfterItsLastStepAndIsNotShownAgain()
        {
            TestGame.StartMatch();
            TutorialPanel tutorial = UILogic.instance.tutorialPanel;
            // Each press moves step to i and shows the text "tutorial" + i. With steps = 4,
            // presses show tutorial1 to tutorial3 and the fourth press hides the panel.
            for (int i = 1; i < tutorial.steps; i++)
            {
                Player.Button("Next");
                Assert.Equal(i, tutorial.step);
                Assert.Equal(TextLogic.instance.GetText("tutorial" + i), tutorial.label.text);
            }
            Player.Button("Next");
            Assert.False(tutorial.gameObject.activeSelf);
            Assert.False(SaveData.ShouldShowTutorial());

            // The save folder is kept, so the finished tutorial is remembered. After Play the
            // panel stays hidden and its step reads steps.
            TestGame.Load();
            Player.Button("Play");
            Player.Run(3f);
            tutorial = UILogic.instance.tutorialPanel;
            Assert.True(LevelLogic.instance.gameStarted);
            Assert.False(tutorial.gameObject.activeSelf);
            Assert.Equal(tutorial.steps, tutorial.step);
        }
    }
}
