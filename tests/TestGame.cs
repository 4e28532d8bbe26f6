using System;
using System.IO;
using Game;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Starts the level as the host does, with its own save folder and a fixed seed.
    /// </summary>
    public static class TestGame
    {
        public static string UseNewSaveFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "level-tests", Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("GAME_DATA_PATH", folder);
            return folder;
        }

        public static void Load(int seed = 1)
        {
            UnityEngine.Random.InitState(seed);
            Application.isEditor = false;
            SceneBuilder.Build();
            Player.Run(1f);
        }

        /// <summary>
        /// A new level, its match started from the main menu's Play button.
        /// </summary>
        public static void StartMatch(int seed = 1)
        {
            UseNewSaveFolder();
            Load(seed);
            Assert.True(Player.Button("Play"));
            Player.Run(3f);
        }

        public static Tile At(int x, int y)
        {
            return TileLogic.instance.GetTile(x, y);
        }

        /// <summary>
        /// Clicks the tile and presses the build menu's button.
        /// </summary>
        public static void Build(int x, int y, string button)
        {
            Player.Click(x, y);
            Player.Run(0.04f);
            Player.Button(button);
            Player.Frame();
        }
    }
}
