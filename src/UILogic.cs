/*
 * Collects the level's UI references and publishes them through a static instance that Awake sets.
 * Init puts every panel into its start state: the resource, notification and warning panels are
 * shown, and the other panels and the build menu are hidden. CenterCamera and PlaySound pass calls
 * on to the camera logic and the audio source.
 */
using System.Collections.Generic;
using UnityEngine;
using Base;

namespace Game
{
    /// <summary>
    /// The level's UI: its panels, sounds, bar prefabs and the camera.
    /// </summary>
    public class UILogic : BaseMonoBehaviour
    {
        public static UILogic instance = null;

        public ConfigUI config;
        public LevelCameraLogic cameraLogic;
        public GameObject prefabHealthFillBar;
        public GameObject prefabProgressFillBar;
        public AudioSource audioSource;
        public List<AudioClip> clips;

        public MainMenuPanel mainMenuPanel;
        public TutorialPanel tutorialPanel;
        public ResourcePanel resourcePanel;
        public SpawnPanel spawnPanel;
        public NotificationPanel notificationPanel;
        public WarningPanel warningPanel;
        public UIPanel pausePanel;
        public UIPanel victoryPanel;
        public UIPanel defeatPanel;
        public PauseButton pauseButton;
        public BuildMenu buildMenu;

        private void Awake()
        {
            // Each Awake overwrites the static field, so if there are several UILogic objects, the
            // one awoken last is the one other code reaches.
            instance = this;
        }

        /// <summary>
        /// Panels to their start state.
        /// </summary>
        public void Init()
        {
            this.mainMenuPanel.Show(false);
            this.tutorialPanel.Show(false);
            this.resourcePanel.Show(true);
            this.spawnPanel.hidden = true;
            this.spawnPanel.Show(false);
            this.notificationPanel.Show(true);
            this.warningPanel.Show(true);
            this.pausePanel.Show(false);
            this.victoryPanel.Show(false);
            this.defeatPanel.Show(false);
            this.pauseButton.TransitionIn();
            this.buildMenu.Hide();
        }

        public void CenterCamera(bool instant)
        {
            // An instant move passes a speed of 0; otherwise config.interactiveSpeed goes to
            // MoveCamera.
            this.cameraLogic.MoveCamera(TileLogic.instance.centerTile.transform.position, instant ? 0f : this.config.interactiveSpeed);
        }

        public void PlaySound(string name)
        {
            // The clip is matched by exact name, and when two clips share a name the first one in
            // clips is used.
            this.audioSource.PlayOneShot(this.clips.Find(c => c.name == name));
        }
    }
}
