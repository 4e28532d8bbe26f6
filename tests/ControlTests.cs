/*
 * Plays the game through simulated keys, buttons, scrolling and drags, then checks pausing, the
 * camera's limits and the editor-only language switch. Each test sets up a game through TestGame,
 * moves time on with Player.Frame or Player.Run, and asserts on the singletons that hold the
 * game's state. The language test reloads the game to see that the saved choice survives.
 */
using Game;
using Host;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class ControlTests
    {
        [Fact]
        public void PauseKeyStopsTheMatchAndPressedAgainResumesIt()
        {
            TestGame.UseNewSaveFolder();
            TestGame.Load();
            // Pressed on the menu before any match, Pause must leave the game unpaused.
            Player.Button("Pause");
            Assert.False(StateManager.instance.paused);
            Assert.True(Player.Button("Play"));
            Player.Run(3f);
            UILogic ui = UILogic.instance;
            MapResources r = ResourceLogic.instance.availableResources;
            Player.Key(KeyCode.P);
            Player.Frame();

            // One frame after P, only the pause panel shows; the pause button and the resource,
            // tutorial and notification panels are hidden.
            Assert.True(StateManager.instance.paused);
            Assert.Equal((true, false, false, false, false), (ui.pausePanel.gameObject.activeSelf, ui.pauseButton.activeSelf, ui.resourcePanel.gameObject.activeSelf, ui.tutorialPanel.gameObject.activeSelf, ui.notificationPanel.gameObject.activeSelf));
            (float seeds, float time) = (r.seeds, LevelLogic.instance.gameTime);
            // Ten paused seconds must move neither the seeds nor the game time captured just
            // before.
            Player.Run(10f);
            Assert.Equal((seeds, time), (r.seeds, LevelLogic.instance.gameTime));

            // Escape also resumes; ten seconds later the hidden panels, tutorial aside, are back
            // and seeds have grown.
            Player.Key(KeyCode.Escape);
            Player.Run(10f);
            Assert.False(StateManager.instance.paused);
            Assert.Equal((false, true, true, true), (ui.pausePanel.gameObject.activeSelf, ui.pauseButton.activeSelf, ui.resourcePanel.gameObject.activeSelf, ui.notificationPanel.gameObject.activeSelf));
            Assert.True(r.seeds > seeds);

            Assert.True(Player.Button("Pause"));
            Assert.True(StateManager.instance.paused);
            Assert.True(ui.pausePanel.gameObject.activeSelf);
        }

        [Fact]
        public void CameraStaysInsideItsBoundsAndZoomRange()
        {
            // Holding X, A and DownArrow for ten seconds drives the camera to its left and bottom
            // bounds and its largest size, checked to three decimals, so none passes its limit.
            TestGame.StartMatch();
            LevelCameraLogic cam = UILogic.instance.cameraLogic;
            Input.SetKey(KeyCode.X, true);
            Input.SetKey(KeyCode.A, true);
            Input.SetKey(KeyCode.DownArrow, true);
            Player.Run(10f);
            Assert.Equal(cam.leftBound, Camera.main.transform.position.x, 3);
            Assert.Equal(cam.bottomBound, Camera.main.transform.position.y, 3);
            Assert.Equal(cam.zoomMax, Camera.main.orthographicSize, 3);

            Input.SetKey(KeyCode.X, false);
            Input.SetKey(KeyCode.A, false);
            Input.SetKey(KeyCode.DownArrow, false);
            Input.SetKey(KeyCode.Z, true);
            Player.Run(10f);
            Assert.Equal(cam.zoomMin, Camera.main.orthographicSize, 3);
            Input.SetKey(KeyCode.Z, false);

            // One frame with a scroll of -1 zooms out by exactly one zoomStep from zoomMin.
            Input.Scroll(-1f);
            Player.Frame();
            Assert.Equal(cam.zoomMin + cam.zoomStep, Camera.main.orthographicSize, 3);

            // Dragging by (-3, -2) moves the camera the opposite way, +3 and +2 from the bounds,
            // without opening the build menu.
            Player.Drag(0f, 0f, -3f, -2f);
            Player.Run(0.06f);
            Assert.Equal(cam.leftBound + 3f, Camera.main.transform.position.x, 3);
            Assert.Equal(cam.bottomBound + 2f, Camera.main.transform.position.y, 3);
            Assert.False(UILogic.instance.buildMenu.gameObject.activeSelf);
        }

        [Fact]
        public void EditorLanguageKeyCyclesTheLanguagesAndSavesTheChoice()
        {
            TestGame.UseNewSaveFolder();
            TestGame.Load();
            // Outside the editor L changes nothing, so English stays.
            Player.Key(KeyCode.L);
            Player.Frame();
            Assert.Equal(TextLanguage.EN, TextLogic.instance.currentLanguage);

            Application.isEditor = true;
            Player.Key(KeyCode.L);
            Player.Frame();
            Assert.Equal(TextLanguage.ES, SaveData.GetSettingsData().language);
            Assert.Equal("Jugar", UILogic.instance.mainMenuPanel.playButton.GetComponentInChildren<UnityEngine.UI.Text>().text);
            // L steps through ES, CH, JA, RU, EN and wraps back to ES.
            foreach (TextLanguage next in new[] { TextLanguage.CH, TextLanguage.JA, TextLanguage.RU, TextLanguage.EN, TextLanguage.ES })
            {
                Player.Key(KeyCode.L);
                Player.Frame();
                Assert.Equal(next, TextLogic.instance.currentLanguage);
            }

            // Reloading reads the saved setting, so Spanish and its Play label return.
            TestGame.Load();
            Assert.Equal(TextLanguage.ES, TextLogic.instance.currentLanguage);
            Assert.Equal("Jugar", UILogic.instance.mainMenuPanel.playButton.GetComponentInChildren<UnityEngine.UI.Text>().text);
        }
    }
}
