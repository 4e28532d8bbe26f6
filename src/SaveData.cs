/*
 * Saves and loads the running match and the player settings as JSON through Unity's JsonUtility,
 * in two files under Application.persistentDataPath. SaveGame gathers LevelLogic, ResourceLogic,
 * UILogic and ColorLogic state into LevelData, each tile into TileData and each active enemy unit
 * into UnitData, then writes them as one GameData object. The three game getters each reread the
 * whole file and throw if it is missing, so call them only when IsLevelSaved is true. Settings
 * fall back to defaults when their file does not exist.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Game
{
    /// <summary>
    /// The running match and the settings, as JSON files under Application.persistentDataPath.
    /// </summary>
    public static class SaveData
    {
        private const string GAME_FILE = "game.json";
        private const string SETTINGS_FILE = "settings.json";

        public static bool IsLevelSaved()
        {
            return File.Exists(Path.Combine(Application.persistentDataPath, GAME_FILE));
        }

        public static LevelData GetLevelData()
        {
            // Each getter reads and parses the file again, so loading level, tiles and units costs
            // three reads.
            return Read<GameData>(GAME_FILE).level;
        }

        public static List<TileData> GetTilesData()
        {
            return Read<GameData>(GAME_FILE).tiles;
        }

        public static List<UnitData> GetUnitsData()
        {
            return Read<GameData>(GAME_FILE).units;
        }

        /// <summary>
        /// False when the file cannot be written.
        /// </summary>
        public static bool SaveGame()
        {
            LevelLogic level = LevelLogic.instance;
            GameData data = new GameData();
            data.level = new LevelData
            {
                constructed = level.constructed,
                unlocked = level.unlockedStructures,
                endStats = level.endStats,
                gameMode = level.gameMode,
                maxSeeders = level.maxSeeders,
                darkBarracksSpawned = level.darkBarracksSpawned,
                gameTime = level.gameTime,
                spawnTime = level.spawnTime,
                pauseTime = level.pauseTime,
                arriveOrder = level.arriveOrder,
                availableResources = ResourceLogic.instance.availableResources,
                resourceTime = ResourceLogic.instance.resourceTime,
                tutorialStep = UILogic.instance.tutorialPanel.step,
                palette = ColorLogic.instance.palette
            };
            // Every tile of every column is stored, NONE tiles included; TileLogic's loading skips
            // NONE when it transforms tiles.
            foreach (Tile[] column in TileLogic.instance.tiles)
            {
                foreach (Tile t in column)
                {
                    data.tiles.Add(new TileData { posX = t.posX, posY = t.posY, type = t.type, tag = t.tag, health = t.health });
                }
            }
            // activeEnemies also holds dark barracks tiles. isUnit keeps only the units, because
            // the barracks come back from the tile data.
            foreach (GameElement enemy in UnitLogic.instance.activeEnemies)
            {
                if (enemy.isUnit)
                {
                    // A unit is stored only by the tile it stands on, so its position within that
                    // tile is not kept.
                    data.units.Add(new UnitData { posX = enemy.standingTile.posX, posY = enemy.standingTile.posY, health = enemy.health });
                }
            }
            return Write(GAME_FILE, data);
        }

        public static bool ShouldShowTutorial()
        {
            return !GetSettingsData().tutorialDone;
        }

        public static SettingsData GetSettingsData()
        {
            // Without a settings file, the defaults are those of a new SettingsData: language EN,
            // the first enum value, and tutorialDone false, so ShouldShowTutorial returns true.
            return File.Exists(Path.Combine(Application.persistentDataPath, SETTINGS_FILE)) ? Read<SettingsData>(SETTINGS_FILE) : new SettingsData();
        }

        public static void SaveSettingsData(SettingsData settings)
        {
            // The result of Write is dropped, so a failed settings save shows only in the log.
            Write(SETTINGS_FILE, settings);
        }

        private static T Read<T>(string file)
        {
            // File.ReadAllText throws when the file is missing.
            return JsonUtility.FromJson<T>(File.ReadAllText(Path.Combine(Application.persistentDataPath, file)));
        }

        private static bool Write(string file, object data)
        {
            try
            {
                // Creating the folder first lets the write work before persistentDataPath exists;
                // CreateDirectory does nothing when the folder is already there.
                Directory.CreateDirectory(Application.persistentDataPath);
                File.WriteAllText(Path.Combine(Application.persistentDataPath, file), JsonUtility.ToJson(data));
                return true;
            }
            catch (Exception e)
            {
                // Any I/O or serialization error is logged and turned into false instead of being
                // thrown to the caller.
                Debug.Log("Save failed: " + e.Message);
                return false;
            }
        }

        /// <summary>
        /// The nested classes are [Serializable] so that JsonUtility writes their public fields;
        /// the lists start empty so SaveGame can add to them straight away.
        /// </summary>
        [Serializable]
        public class GameData
        {
            public LevelData level;
            public List<TileData> tiles = new List<TileData>();
            public List<UnitData> units = new List<UnitData>();
        }

        [Serializable]
        public class LevelData
        {
            public LevelLogic.ConstructedStructures constructed;
            public LevelLogic.UnlockedStructures unlocked;
            public LevelLogic.EndStats endStats;
            public GameMode gameMode;
            public int maxSeeders;
            public int darkBarracksSpawned;
            public float gameTime;
            public float spawnTime;
            public float pauseTime;
            /// <summary>
            /// Saving arriveOrder lets a restored game place its remaining dark barracks on the
            /// same corners, since TileLogic picks each corner with
            /// arriveOrder[darkBarracksSpawned].
            /// </summary>
            public List<int> arriveOrder;
            public MapResources availableResources;
            public MapResources resourceTime;
            public int tutorialStep;
            public int palette;
        }

        [Serializable]
        public class TileData
        {
            public int posX;
            public int posY;
            public TileType type;
            /// <summary>
            /// The tag is saved apart from the type because loading reapplies it after
            /// TransformTileTo, which otherwise derives the tag from the type.
            /// </summary>
            public string tag;
            public float health;
        }

        /// <summary>
        /// A dark unit: the tile it stands on and its health.
        /// </summary>
        [Serializable]
        public class UnitData
        {
            public int posX;
            public int posY;
            public float health;
        }

        [Serializable]
        public class SettingsData
        {
            public TextLanguage language;
            public bool tutorialDone;
        }
    }
}
