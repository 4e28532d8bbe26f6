/*
 * Builds the level's scene in code. Each top-level object is made inactive by Root, given its
 * components and references, and activated only at the end, in a fixed list order, so every
 * script's Awake runs with its fields already set and in that order. Prefab templates hang under
 * the "Prefabs" holder, which is left out of that list and so stays inactive, keeping the
 * templates from running. Object names matter, because "button" input finds buttons by name. Main
 * in Program calls Build once before the first frame.
 */
using System.Collections.Generic;
using Game;
using Base;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// Does Unity's part of loading the level: builds the scene and its prefabs in code, with the
    /// values the inspector would hold and blank art. Prefabs sit under an inactive holder. The
    /// scene's objects are built inactive and then activated in the order their scripts awake.
    /// </summary>
    public static class SceneBuilder
    {
        /// <summary>
        /// Each name becomes one AudioClip in UILogic.clips; BuildMenu plays "build" by this name.
        /// </summary>
        public static readonly string[] Sounds = { "build", "shoot", "blast", "spawnBarracks" };

        public static void Build()
        {
            // Reset runs before any object is created, so the loop starts with none from an
            // earlier build.
            EngineLoop.Reset();
            ConfigLevel configLevel = new ConfigLevel();
            ConfigUI configUI = new ConfigUI();
            // This holder is missing from the activation list, so it and every template under it
            // stay inactive.
            GameObject prefabs = Root("Prefabs");

            GameObject level = Root("LevelLogic");
            LevelLogic levelLogic = level.AddComponent<LevelLogic>();
            levelLogic.config = configLevel;
            levelLogic.timeScale = 1f;
            // The AI is added but disabled, so its updates do not run in the level.
            level.AddComponent<AI>().enabled = false;

            GameObject state = Root("StateManager");
            state.AddComponent<StateManager>();
            GameObject text = Root("TextLogic");
            text.AddComponent<TextLogic>();

            GameObject color = Root("ColorLogic");
            ColorLogic colorLogic = color.AddComponent<ColorLogic>();
            ConfigColor night = new ConfigColor();
            night.desertColorA = new Color(0.6f, 0.55f, 0.5f);
            night.desertColorB = new Color(0.7f, 0.65f, 0.55f);
            night.grassColorA = new Color(0.2f, 0.45f, 0.35f);
            night.grassColorB = new Color(0.25f, 0.55f, 0.4f);
            // Palette 0 keeps ConfigColor's defaults; palette 1 changes only its desert and grass
            // colours. ColorLogic picks between them by index.
            colorLogic.palettes = new List<ConfigColor> { new ConfigColor(), night };

            GameObject ui = Root("UILogic");
            UILogic uiLogic = ui.AddComponent<UILogic>();
            uiLogic.config = configUI;
            uiLogic.audioSource = ui.AddComponent<AudioSource>();
            uiLogic.clips = new List<AudioClip>();
            foreach (string sound in Sounds)
            {
                // The clips have names and no sound data.
                uiLogic.clips.Add(new AudioClip { name = sound });
            }
            // Both bars are templates under the inactive holder; each gets a child "Fill" renderer
            // that the bar scales.
            uiLogic.prefabHealthFillBar = Bar("HealthBar", prefabs);
            uiLogic.prefabProgressFillBar = Bar("ProgressBar", prefabs);

            GameObject tiles = Root("TileLogic");
            TileLogic tileLogic = tiles.AddComponent<TileLogic>();
            tiles.AddComponent<MapGenerator>();
            // The tile template is built by TilePrefab with the collider sized from configUI.
            tileLogic.prefabTile = TilePrefab(prefabs, configUI);
            tileLogic.prefabSeederBlast = Child("SeederBlast", prefabs);
            tileLogic.prefabSeederBlast.AddComponent<SeederBlast>();

            GameObject units = Root("UnitLogic");
            UnitLogic unitLogic = units.AddComponent<UnitLogic>();
            unitLogic.prefabUnit = Child("DarkUnit", prefabs);
            // The unit template is tagged "Enemy".
            unitLogic.prefabUnit.tag = "Enemy";
            unitLogic.prefabUnit.AddComponent<SpriteRenderer>();
            // The bullet target is a child of the unit, so it moves with the unit.
            unitLogic.prefabUnit.AddComponent<Unit>().bulletTarget = Child("BulletTarget", unitLogic.prefabUnit);
            unitLogic.prefabProtectorBullet = Child("ProtectorBullet", prefabs);
            unitLogic.prefabProtectorBullet.AddComponent<SpriteRenderer>();
            unitLogic.prefabProtectorBullet.AddComponent<ProtectorBullet>();

            GameObject particles = Root("ParticleLogic");
            ParticleLogic particleLogic = particles.AddComponent<ParticleLogic>();
            // Each effect's seconds are how long its particles last after it plays; see Effect.
            particleLogic.blast = Effect("Blast", prefabs, 1.5f);
            particleLogic.treeBirth = Effect("TreeBirth", prefabs, 1f);
            particleLogic.treeDeath = Effect("TreeDeath", prefabs, 1f);
            particleLogic.darkTreeBirth = Effect("DarkTreeBirth", prefabs, 1f);
            particleLogic.darkTreeDeath = Effect("DarkTreeDeath", prefabs, 1f);
            particleLogic.win = Effect("Win", prefabs, 3f);
            particleLogic.lose = Effect("Lose", prefabs, 3f);
            particleLogic.dust = Effect("Dust", prefabs, 0.5f);
            particleLogic.smoke = Child("Smoke", prefabs);
            DarkTrail trail = particleLogic.smoke.AddComponent<DarkTrail>();
            // The trail keeps a reference to its own particle system, and the loop flag keeps it
            // emitting.
            trail.ps = particleLogic.smoke.AddComponent<ParticleSystem>();
            trail.ps.loop = true;
            particleLogic.smoke.AddComponent<ParticleSystemRenderer>();
            trail.speed = 2f;
            particleLogic.winLight = Child("WinLight", prefabs);
            particleLogic.winLight.AddComponent<ParticleSystem>();
            particleLogic.winLight.AddComponent<ParticleSystemRenderer>();
            // Stars is a root, not a template, so it is activated with the scene and its looping
            // particles run from the start.
            GameObject stars = Root("Stars");
            stars.AddComponent<ParticleSystem>().loop = true;
            particleLogic.stars = stars;

            GameObject resources = Root("ResourceLogic");
            resources.AddComponent<ResourceLogic>();

            GameObject camera = Root("Main Camera");
            // The "MainCamera" tag is what Camera.main finds, and Player and Program both reach
            // the camera through Camera.main.
            camera.tag = "MainCamera";
            camera.transform.position = new Vector3(0f, 0f, -10f);
            camera.AddComponent<Camera>();
            // UILogic gets the camera's LevelCameraLogic directly, not through a lookup.
            uiLogic.cameraLogic = camera.AddComponent<LevelCameraLogic>();

            GameObject back = Root("BackPlane");
            // The back plane is centred on the map and pushed to z 10; for a 10-by-8 map of unit
            // tiles it sits at (5, 4). Its 1000-by-1000 collider catches a click that hits no
            // tile.
            back.transform.position = new Vector3(configLevel.tilesX * configUI.tileSizeX / 2f, configLevel.tilesY * configUI.tileSizeY / 2f, 10f);
            back.AddComponent<BoxCollider2D>().size = new Vector2(1000f, 1000f);
            back.AddComponent<BackPlane>();

            GameObject canvas = Root("Canvas");
            BuildPanels(uiLogic, canvas, prefabs);

            // Activation, and with it each Awake, follows this list, so LevelLogic wakes first and
            // the Canvas last.
            foreach (GameObject root in new[] { level, state, text, color, ui, tiles, units, particles, stars, resources, camera, back, canvas })
            {
                root.SetActive(true);
            }
        }

        /// <summary>
        /// Builds every panel under the canvas and hands each to UILogic; the object names given
        /// here are the ones "button" input must use.
        /// </summary>
        private static void BuildPanels(UILogic uiLogic, GameObject canvas, GameObject prefabs)
        {
            MainMenuPanel menu = Add<MainMenuPanel>("MainMenu", canvas);
            // The menu's "mode" text is a child that no field references.
            Add<Text>("mode", menu.gameObject);
            // The button object is named "Easy", which "button Easy" finds; its label text is a
            // child named "easy".
            menu.easyButton = LabelledButton("Easy", "easy", menu.gameObject);
            menu.normalButton = LabelledButton("Normal", "normal", menu.gameObject);
            menu.hardButton = LabelledButton("Hard", "hard", menu.gameObject);
            menu.playButton = LabelledButton("Play", "play", menu.gameObject);
            uiLogic.mainMenuPanel = menu;

            TutorialPanel tutorial = Add<TutorialPanel>("Tutorial", canvas);
            tutorial.label = Add<Text>("Label", tutorial.gameObject);
            tutorial.nextButton = Add<Button>("Next", tutorial.gameObject);
            uiLogic.tutorialPanel = tutorial;

            ResourcePanel resources = Add<ResourcePanel>("Resources", canvas);
            resources.seedsLabel = Add<Text>("Seeds", resources.gameObject);
            resources.waterLabel = Add<Text>("Water", resources.gameObject);
            resources.nutrientsLabel = Add<Text>("Nutrients", resources.gameObject);
            resources.seedsFill = Add<Image>("SeedsFill", resources.gameObject);
            resources.waterFill = Add<Image>("WaterFill", resources.gameObject);
            resources.nutrientsFill = Add<Image>("NutrientsFill", resources.gameObject);
            uiLogic.resourcePanel = resources;

            SpawnPanel spawn = Add<SpawnPanel>("Spawn", canvas);
            spawn.fill = Add<Image>("Fill", spawn.gameObject);
            uiLogic.spawnPanel = spawn;

            NotificationPanel notifications = Add<NotificationPanel>("Notifications", canvas);
            // The marker is a template under the inactive holder; the notification panel gets its
            // object, not the component.
            EnemyMarker marker = Add<EnemyMarker>("EnemyMarker", prefabs);
            marker.arrow = Child("Arrow", marker.gameObject);
            marker.arrow.AddComponent<SpriteRenderer>();
            marker.label = Add<Text>("Label", marker.gameObject);
            notifications.enemyMarkerPrefab = marker.gameObject;
            uiLogic.notificationPanel = notifications;

            WarningPanel warning = Add<WarningPanel>("Warning", canvas);
            warning.warning = Child("WarningText", warning.gameObject);
            warning.label = warning.warning.AddComponent<Text>();
            // The warning text starts hidden.
            warning.warning.SetActive(false);
            uiLogic.warningPanel = warning;

            uiLogic.pausePanel = Add<UIPanel>("PausePanel", canvas);
            uiLogic.victoryPanel = Add<UIPanel>("VictoryPanel", canvas);
            uiLogic.defeatPanel = Add<UIPanel>("DefeatPanel", canvas);
            uiLogic.pauseButton = Add<PauseButton>("Pause", canvas);
            // The pause object gets a Button so it can be found and clicked like the others.
            uiLogic.pauseButton.gameObject.AddComponent<Button>();

            BuildMenu build = Add<BuildMenu>("BuildMenu", canvas);
            build.rootsButton = Add<Button>("Roots", build.gameObject);
            build.waterExtractorButton = Add<Button>("WaterExtractor", build.gameObject);
            build.nutrientExtractorButton = Add<Button>("NutrientExtractor", build.gameObject);
            build.seederButton = Add<Button>("Seeder", build.gameObject);
            build.protectorButton = Add<Button>("Protector", build.gameObject);
            build.barracksButton = Add<Button>("Barracks", build.gameObject);
            uiLogic.buildMenu = build;
        }

        /// <summary>
        /// The tile: Tile and its collider on the root, its bullet target, and one child a layer.
        /// </summary>
        private static GameObject TilePrefab(GameObject prefabs, ConfigUI configUI)
        {
            // The tile template: Tile and its collider on the root, its bullet target, and one
            // child per layer.
            GameObject tile = Child("Tile", prefabs);
            Tile t = tile.AddComponent<Tile>();
            // The collider matches one tile's size, so a raycast at a point hits the tile under
            // it.
            tile.AddComponent<BoxCollider2D>().size = new Vector2(configUI.tileSizeX, configUI.tileSizeY);
            t.bulletTarget = Child("BulletTarget", tile);
            // The bullet target sits 0.3 above the tile's centre.
            t.bulletTarget.transform.localPosition = new Vector3(0f, 0.3f, 0f);
            Add<SpriteRenderer>("LayerTerrain", tile).gameObject.AddComponent<LayerTerrain>();
            // One root layer per side, five in all, each with its side and a controller named
            // after it, such as "RootLEFT".
            foreach (RootSide side in new[] { RootSide.LEFT, RootSide.RIGHT, RootSide.TOP, RootSide.BOTTOM, RootSide.CENTER })
            {
                GameObject root = Layer("LayerRoot" + side, tile);
                LayerRoot layer = root.AddComponent<LayerRoot>();
                layer.side = side;
                layer.rootAnimator = Controller("Root" + side);
            }
            // One trunk layer and one structure layer follow, each with its own renderer and
            // animator from Layer.
            Layer("LayerTrunk", tile).AddComponent<LayerTrunk>().trunkAnimator = Controller("Trunk");
            LayerStructure structure = Layer("LayerStructure", tile).AddComponent<LayerStructure>();
            structure.protectorAnimator = Controller("Protector");
            structure.barracksAnimator = Controller("Barracks");
            structure.darkBarracksAnimator = Controller("DarkBarracks");
            structure.seederAnimator = Controller("Seeder");
            structure.sageAnimator = Controller("Sage");
            structure.altarAnimator = Controller("Altar");
            structure.waterExtractorAnimator = Controller("WaterExtractor");
            structure.nutrientsExtractorAnimator = Controller("NutrientsExtractor");
            return tile;
        }

        private static GameObject Layer(string name, GameObject parent)
        {
            GameObject layer = Child(name, parent);
            layer.AddComponent<SpriteRenderer>();
            layer.AddComponent<Animator>();
            return layer;
        }

        /// <summary>
        /// The controller holds only its name, which names the animation it stands for.
        /// </summary>
        private static RuntimeAnimatorController Controller(string name)
        {
            return new RuntimeAnimatorController { name = name };
        }

        private static GameObject Bar(string name, GameObject prefabs)
        {
            GameObject bar = Child(name, prefabs);
            // The fill renderer is a child named "Fill", scaled by the bar's percent.
            bar.AddComponent<BaseFillBar2D>().fill = Add<SpriteRenderer>("Fill", bar);
            return bar;
        }

        /// <summary>
        /// A pooled particle effect whose particles live for the given seconds after it plays.
        /// </summary>
        private static GameObject Effect(string name, GameObject prefabs, float seconds)
        {
            GameObject effect = Child(name, prefabs);
            ParticleSystem ps = effect.AddComponent<ParticleSystem>();
            // Duration and lifetime are each half the time, so a particle born at the end of
            // emission fades at the full time: for Blast, 0.75 s of emission plus 0.75 s of life
            // gives 1.5 s.
            ps.duration = seconds / 2f;
            ps.startLifetime = seconds / 2f;
            effect.AddComponent<ParticleSystemRenderer>();
            ParticleController controller = effect.AddComponent<ParticleController>();
            controller.ps = ps;
            // The effect is marked for pooling.
            controller.pool = true;
            return effect;
        }

        private static Button LabelledButton(string name, string key, GameObject parent)
        {
            Button button = Add<Button>(name, parent);
            Add<Text>(key, button.gameObject);
            return button;
        }

        private static GameObject Root(string name)
        {
            // New roots start inactive so no script on them wakes before Build has set its fields.
            GameObject go = new GameObject(name);
            go.SetActive(false);
            return go;
        }

        private static GameObject Child(string name, GameObject parent)
        {
            GameObject go = new GameObject(name);
            // worldPositionStays is false, so the child keeps a zero local position and sits on
            // its parent.
            go.transform.SetParent(parent.transform, false);
            return go;
        }

        /// <summary>
        /// Makes a named child of the parent and returns the one component added to it.
        /// </summary>
        private static T Add<T>(string name, GameObject parent) where T : Component
        {
            return Child(name, parent).AddComponent<T>();
        }
    }
}
