/*
 * Runs a level's lifecycle and its per-frame rules. Start calls Init, which either restores state
 * from the saved level or creates fresh counters and a random arrival order, then initializes the
 * other logic singletons in a fixed order and picks the enemy arrival schedule by game mode.
 * TileReady and FirstZoomIn lead to StartGame, which sets gameStarted; only then does Update
 * advance game time, autosave, count down pauses and spawn dark barracks on schedule once more
 * than four workers exist. Pause freezes the time scale and swaps the panels shown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

using Base;

namespace Game
{
    public class LevelLogic : BaseSceneLogic
    {
        public ConfigLevel config;

        /// <summary>
        /// Applied to Time.timeScale on every running frame and restored by Pause on resume.
        /// </summary>
        [Range(1, 10)]
        public float timeScale;

        [HideInInspector]
        public ConstructedStructures constructed;

        [HideInInspector]
        public EndStats endStats;

        [HideInInspector]
        public UnlockedStructures unlockedStructures;

        /// <summary>
        /// Count of dark barracks spawned so far; it indexes arriveList, so spawning ends when it
        /// reaches arriveList.Count.
        /// </summary>
        [HideInInspector]
        public int darkBarracksSpawned;

        /// <summary>
        /// Set only by StartGame and cleared by Init; gameplay and input in Update run only while
        /// it is true.
        /// </summary>
        [HideInInspector]
        public bool gameStarted;

        /// <summary>
        /// True when Init restored from a save; TileReady then places the saved units.
        /// </summary>
        [HideInInspector]
        public bool loaded;

        /// <summary>
        /// Set in Start before the first Init; while true, TileReady shows the main menu instead of
        /// zooming in.
        /// </summary>
        [HideInInspector]
        public bool firstGame;

        [HideInInspector]
        public float gameTime;

        /// <summary>
        /// Accumulated time toward the next dark barracks; it advances only while pauseTime is zero
        /// and the spawn condition holds.
        /// </summary>
        [HideInInspector]
        public float spawnTime;

        /// <summary>
        /// Seconds left during which spawnTime stops advancing; Update counts it down to zero.
        /// </summary>
        [HideInInspector]
        public float pauseTime;

        [HideInInspector]
        public int maxSeeders;

        [HideInInspector]
        public AI ai;

        [HideInInspector]
        public GameMode gameMode;

        /// <summary>
        /// Spawn intervals from config for the current game mode; entry i is the gap before dark
        /// barracks i.
        /// </summary>
        [HideInInspector]
        public List<int> arriveList;

        /// <summary>
        /// Eight values drawn in a fresh Init, or the saved list when loading.
        /// </summary>
        [HideInInspector]
        public List<int> arriveOrder;


        /// <summary>
        /// Set in Awake so other components can reach the level once any Start runs.
        /// </summary>
        public static LevelLogic instance = null;

        /// <summary>
        /// Seconds since the last successful autosave.
        /// </summary>
        private float saveTime;

        protected override void Awake()
        {
            base.Awake();
            instance = this;
            this.ai = GetComponent<AI>();
        }

        private void Start()
        {
            this.firstGame = true;
            this.Init(true);
        }

        public void Init(bool load)
        {
            this.gameStarted = false;
            this.saveTime = 0f;

            // Passing false starts a new game even when a save exists.
            if (load && SaveData.IsLevelSaved())
            {
                this.loaded = true;
                SaveData.LevelData levelData = SaveData.GetLevelData();
                List<SaveData.TileData> tilesData = SaveData.GetTilesData();

                this.constructed = levelData.constructed;
                this.unlockedStructures = levelData.unlocked;
                this.endStats = levelData.endStats;
                this.gameMode = levelData.gameMode;
                this.maxSeeders = levelData.maxSeeders;
                this.ai.Init();
                this.darkBarracksSpawned = levelData.darkBarracksSpawned;
                this.gameTime = levelData.gameTime;
                this.spawnTime = levelData.spawnTime;
                this.pauseTime = levelData.pauseTime;
                this.arriveOrder = levelData.arriveOrder;

                // The other singletons are initialized in this order; ColorLogic and ResourceLogic
                // get the saved level data, and TileLogic also gets the saved tiles.
                ColorLogic.instance.Init(levelData);
                TileLogic.instance.Init(tilesData, levelData);
                UILogic.instance.Init();
                UnitLogic.instance.Init();
                ParticleLogic.instance.Init();
                ResourceLogic.instance.Init(levelData);

                UILogic.instance.tutorialPanel.step = levelData.tutorialStep;
            }
            else
            {
                this.loaded = false;
                this.constructed = new ConstructedStructures();
                this.unlockedStructures = new UnlockedStructures();
                this.endStats = new EndStats();
                this.darkBarracksSpawned = 0;
                this.gameTime = 0f;
                this.spawnTime = 0f;
                this.pauseTime = 0f;
                this.maxSeeders = 0;
                this.arriveOrder = new List<int>();

                // A fresh game draws eight values from a BaseRandomer built with 4 to form the
                // arrival order.
                BaseRandomer randomer = new BaseRandomer(4);
                for (int i = 0; i < 8; i++)
                {
                    this.arriveOrder.Add(randomer.GetRandomDivision());
                }

                ColorLogic.instance.Init();
                TileLogic.instance.Init();
                UILogic.instance.Init();
                UnitLogic.instance.Init();
                ParticleLogic.instance.Init();
                ResourceLogic.instance.Init(null);

                UILogic.instance.tutorialPanel.step = 0;
            }

            // Any mode other than EASY or NORMAL uses the hard list; a fresh game keeps whatever
            // gameMode it already had, since that branch does not assign it.
            if (this.gameMode == GameMode.EASY)
            {
                this.arriveList = this.config.enemy_arrivesEasy;
            }
            else if (this.gameMode == GameMode.NORMAL)
            {
                this.arriveList = this.config.enemy_arrivesNormal;
            }
            else
            {
                this.arriveList = this.config.enemy_arrivesHard;
            }

            this.ai.Init();
        }

        /// <summary>
        /// Called once the tiles are ready: on the first game it places saved units if loading and
        /// shows the main menu, otherwise it goes straight to FirstZoomIn.
        /// </summary>
        public void TileReady()
        {
            ParticleLogic.instance.InitStars();

            if (this.firstGame)
            {
                if (this.loaded)
                {
                    UnitLogic.instance.PlaceLoadedUnits(SaveData.GetUnitsData());
                }

                UILogic.instance.mainMenuPanel.Show(true);
            }
            else
            {
                this.FirstZoomIn();
            }
        }

        /// <summary>
        /// Picks the arrival list again from the current gameMode, as Init does. With the AI
        /// enabled the center tile becomes a sage and play starts at once; otherwise WaitZoom plays
        /// the timed intro first.
        /// </summary>
        public void FirstZoomIn()
        {
            UILogic.instance.mainMenuPanel.Show(false);

            if (this.gameMode == GameMode.EASY)
            {
                this.arriveList = this.config.enemy_arrivesEasy;
            }
            else if (this.gameMode == GameMode.NORMAL)
            {
                this.arriveList = this.config.enemy_arrivesNormal;
            }
            else
            {
                this.arriveList = this.config.enemy_arrivesHard;
            }

            UILogic.instance.CenterCamera(false);

            if (this.ai.enabled)
            {
                TileLogic.instance.centerTile.TransformTileTo(TileType.SAGE, false);
                this.StartGame();
            }
            else
            {
                // The coroutine is started by name, so this string must match the method name.
                StartCoroutine("WaitZoom");
            }
        }

        /// <summary>
        /// Intro timeline: wait 0.5 s, zoom to zoomMin, wait 1 s, turn the center tile into a sage
        /// with a sound, wait 1 s, then start. WaitForSeconds uses scaled time, so a time scale of
        /// zero would hold the sequence.
        /// </summary>
        private IEnumerator WaitZoom()
        {
            yield return new WaitForSeconds(0.5f);
            UILogic.instance.cameraLogic.ZoomCamera(UILogic.instance.cameraLogic.zoomMin, 1.5f);
            yield return new WaitForSeconds(1f);
            TileLogic.instance.centerTile.TransformTileTo(TileType.SAGE, false);
            UILogic.instance.PlaySound("build");
            yield return new WaitForSeconds(1f);
            this.StartGame();
        }

        /// <summary>
        /// Saves at once so a save exists from the moment play begins.
        /// </summary>
        public void StartGame()
        {
            this.gameStarted = true;
            SaveData.SaveGame();
            UILogic.instance.tutorialPanel.Show(true);
        }

        private void Update()
        {
            // --- GAMEPLAY
            if (!StateManager.instance.paused && this.gameStarted)
            {
                // Reapplied on every running frame, so a change to timeScale takes effect live.
                Time.timeScale = this.timeScale;
                this.gameTime += this.gameStarted ? Time.deltaTime : 0f;
                this.saveTime += this.gameStarted ? Time.deltaTime : 0f;

                // The timer resets only when SaveGame reports success, so a failed save is tried
                // again on the next frame.
                if (this.saveTime > 30f)
                {
                    if (SaveData.SaveGame())
                    {
                        this.saveTime = 0f;
                    }
                }

                // Clamped at zero so that the pauseTime <= 0 test below lets spawnTime advance
                // again.
                if (this.pauseTime > 0f)
                {
                    this.pauseTime -= this.gameStarted ? Time.deltaTime : 0f;
                    if (this.pauseTime < 0f)
                    {
                        this.pauseTime = 0f;
                    }
                }

                // Five structure types count as workers; barracks, dark barracks and altars do
                // not.
                int workersCount = this.constructed.water +
                                   this.constructed.nutrients +
                                   this.constructed.roots +
                                   this.constructed.seeders +
                                   this.constructed.protectors;

                // Spawning runs only while more than four workers exist and arriveList has entries
                // left; otherwise the spawn panel is hidden.
                if (workersCount > 4 && this.darkBarracksSpawned < this.arriveList.Count)
                {
                    this.spawnTime += this.gameStarted && this.pauseTime <= 0f ? Time.deltaTime : 0f;

                    // prevTime becomes the sum of entries 0 through darkBarracksSpawned, the total
                    // time of the next spawn, and arriveTime the sum before it, the time of the
                    // last one. Example: list 60, 40, 50 with one spawned gives 100 and 60.
                    int prevTime = 0;
                    int arriveTime = 0;

                    for (int i = 0; i <= this.darkBarracksSpawned && i < this.arriveList.Count; i++)
                    {
                        prevTime += this.arriveList[i];

                        if (i < this.darkBarracksSpawned)
                        {
                            arriveTime += this.arriveList[i];
                        }
                    }

                    // spawnTime is never reset, so each later spawn is checked against a larger
                    // running total.
                    if (this.spawnTime > prevTime)
                    {
                        SpawnDarkBarracks();
                        UILogic.instance.PlaySound("spawnBarracks");
                    }
                    else
                    {
                        UILogic.instance.spawnPanel.hidden = false;
                        UILogic.instance.spawnPanel.Show(true);
                        // The fraction goes from 0 at the last spawn to 1 at the next; in the
                        // example above, a spawnTime of 80 gives (80 - 60) / (100 - 60) = 0.5.
                        UILogic.instance.spawnPanel.UpdateSpawnTime((this.spawnTime - arriveTime) / (prevTime - arriveTime));
                    }
                }
                else
                {
                    UILogic.instance.spawnPanel.hidden = true;
                    UILogic.instance.spawnPanel.Show(false);
                }
            }

            // --- DEBUG
            if (Application.isEditor && Input.GetKeyDown(KeyCode.L))
            {
                // Editor-only: L cycles the language EN, ES, CH, JA, RU and back to EN, stores it
                // in settings and reloads the menu text, whether or not the game has started.
                if (TextLogic.instance.currentLanguage == TextLanguage.EN)
                {
                    TextLogic.instance.ChangeLanguage(TextLanguage.ES);
                }
                else if (TextLogic.instance.currentLanguage == TextLanguage.ES)
                {
                    TextLogic.instance.ChangeLanguage(TextLanguage.CH);
                }
                else if (TextLogic.instance.currentLanguage == TextLanguage.CH)
                {
                    TextLogic.instance.ChangeLanguage(TextLanguage.JA);
                }
                else if (TextLogic.instance.currentLanguage == TextLanguage.JA)
                {
                    TextLogic.instance.ChangeLanguage(TextLanguage.RU);
                }
                else if (TextLogic.instance.currentLanguage == TextLanguage.RU)
                {
                    TextLogic.instance.ChangeLanguage(TextLanguage.EN);
                }

                SaveData.SettingsData settings = SaveData.GetSettingsData();
                settings.language = TextLogic.instance.currentLanguage;
                SaveData.SaveSettingsData(settings);

                UILogic.instance.mainMenuPanel.LoadData();
            }

            // --- INPUT
            if (this.gameStarted)
            {
                if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.P))
                {
                    // Escape or P resumes only while the pause panel is up and the game is paused,
                    // and pauses only while the pause button is showing; this pause also saves.
                    if (UILogic.instance.pausePanel.gameObject.activeSelf && StateManager.instance.paused)
                    {
                        this.Pause(false, false);
                    }
                    else if (UILogic.instance.pauseButton.activeSelf && !StateManager.instance.paused)
                    {
                        this.Pause(true, true);
                    }
                }

                // --- CAMERA
                if (UILogic.instance.cameraLogic.canDrag)
                {
                    if (Application.isEditor)
                    {
                        // Editor-only shortcuts that show the victory or defeat panel.
                        if (Input.GetKeyDown(KeyCode.Y))
                        {
                            UILogic.instance.victoryPanel.Show(true);
                        }
                        else if (Input.GetKeyDown(KeyCode.U))
                        {
                            UILogic.instance.defeatPanel.Show(true);
                        }
                    }

                    if (Input.GetKey(KeyCode.Z))
                    {
                        // Holding Z or X zooms by one step per frame at the configured speed.
                        UILogic.instance.cameraLogic.ZoomIn(1, UILogic.instance.config.dragSpeedZoom);
                    }
                    else if (Input.GetKey(KeyCode.X))
                    {
                        UILogic.instance.cameraLogic.ZoomOut(1, UILogic.instance.config.dragSpeedZoom);
                    }

                    Vector2 direction = new Vector2();
                    // The two axes are read separately, so diagonals combine; on each axis the
                    // first listed key wins when both are held.
                    if (Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.LeftArrow))
                    {
                        direction.x = -1;
                    }
                    else if (Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.RightArrow))
                    {
                        direction.x = 1;
                    }

                    if (Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.DownArrow))
                    {
                        direction.y = -1;
                    }
                    else if (Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.UpArrow))
                    {
                        direction.y = 1;
                    }

                    if (direction != Vector2.zero)
                    {
                        // Pan distance grows with orthographicSize, so a zoomed-out camera moves
                        // farther per frame; because deltaTime is scaled, panning stops while
                        // Pause holds the time scale at zero.
                        UILogic.instance.cameraLogic.MoveCamera(
                            (Vector2)Camera.main.transform.position +
                            (direction * Camera.main.orthographicSize * (this.gameStarted ? Time.deltaTime : 0f) * 2f),
                            UILogic.instance.config.dragSpeed);
                    }
                }
            }
        }

        /// <summary>
        /// Creates a dark barracks tile, registers it with the AI and links a notification marker
        /// to it, passing the spawn index before the counter goes up, so the first marker gets 0.
        /// </summary>
        private void SpawnDarkBarracks()
        {
            DarkBarracks barracks = TileLogic.instance.GenerateDarkBarracksTile();
            this.ai.darkBarracksTiles.Add(barracks);

            EnemyMarker enemyMarker = Instantiate(UILogic.instance.notificationPanel.enemyMarkerPrefab).GetComponent<EnemyMarker>();
            UILogic.instance.notificationPanel.AddEnemyMarker(enemyMarker);
            enemyMarker.SetTarget(this.darkBarracksSpawned, barracks.parentTile);
            barracks.enemyMarker = enemyMarker;

            this.darkBarracksSpawned++;

            // The warning appears only once the tutorial is past step 5.
            if (UILogic.instance.tutorialPanel.step > 5)
            {
                UILogic.instance.warningPanel.ShowWarning();
            }

            AnalyticsManager.SpawnDarkBarracks();
        }

        /// <summary>
        /// Sets the paused flag and the time scale together. showPausePanel decides whether to save
        /// and show the pause panel; pausing without it only hides the other UI. Resuming shows
        /// every panel again, including the spawn panel, whose visibility Update corrects on the
        /// next running frame; the build menu stays hidden.
        /// </summary>
        public void Pause(bool pause, bool showPausePanel)
        {
            StateManager.instance.paused = pause;
            Time.timeScale = pause ? 0f : this.timeScale;
            if (pause)
            {
                if (showPausePanel)
                {
                    SaveData.SaveGame();
                }

                UILogic.instance.buildMenu.Hide();
                UILogic.instance.tutorialPanel.Show(false);
                UILogic.instance.notificationPanel.Show(false);
                UILogic.instance.resourcePanel.Show(false);
                UILogic.instance.spawnPanel.Show(false);
                UILogic.instance.warningPanel.Show(false);
                UILogic.instance.pausePanel.Show(showPausePanel);
                UILogic.instance.pauseButton.TransitionOut();
            }
            else
            {
                UILogic.instance.tutorialPanel.Show(true);
                UILogic.instance.notificationPanel.Show(true);
                UILogic.instance.resourcePanel.Show(true);
                UILogic.instance.spawnPanel.Show(true);
                UILogic.instance.warningPanel.Show(true);
                UILogic.instance.pausePanel.Show(false);
                UILogic.instance.pauseButton.TransitionIn();
            }
        }

        /// <summary>
        /// Protectors plus barracks minus dark barracks, which can be negative; for example 3, 2
        /// and 4 give 1.
        /// </summary>
        public float GetWinFactor()
        {
            float positive = this.constructed.protectors +
                             this.constructed.barracks;

            float negative = this.constructed.darkBarracks;

            return positive - negative;
        }

        /// <summary>
        /// Serializable because it is stored in and restored from the level save.
        /// </summary>
        [Serializable]
        public class ConstructedStructures
        {
            public int roots;
            public int protectors;
            public int nutrients;
            public int water;
            public int barracks;
            public int darkBarracks;
            public int seeders;
            /// <summary>
            /// A fresh game starts with 4.
            /// </summary>
            public int altars = 4;
        }

        [Serializable]
        public class EndStats
        {
            public int structuresLosts;
        }

        [Serializable]
        public class UnlockedStructures
        {
            /// <summary>
            /// Roots are unlocked from the start, and every other structure starts locked.
            /// </summary>
            public bool roots = true;
            public bool nutrientsExtractor;
            public bool waterExtractor;
            public bool barracks;
            public bool seeders;
            public bool protector;
        }
    }
}
