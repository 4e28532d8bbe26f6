/*
 * Reads the run length and flags from the command line and timed input events from standard input,
 * then builds the scene with SceneBuilder. It steps fixed frames of Player.FrameTime and, before
 * each frame, hands every event that falls due to Feed, which routes it to Player or Input. Events
 * are sorted by time first, so lines may come in any order. After the last frame, Report reads the
 * level, tile, resource, unit and camera singletons that Build created and prints them, so it must
 * come after Build.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Game;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// Starts the level: dotnet run --project host [seconds] [--editor] [--seed N]. Input comes on
    /// standard input, one event a line: "&lt;seconds&gt; key &lt;KeyCode&gt;", "&lt;seconds&gt; click &lt;x&gt; &lt;y&gt;"
    /// (a world point), "&lt;seconds&gt; drag &lt;x1&gt; &lt;y1&gt; &lt;x2&gt; &lt;y2&gt;", "&lt;seconds&gt; wheel &lt;delta&gt;"
    /// or "&lt;seconds&gt; button &lt;name&gt;". At the end it prints the map and the
    /// match's figures.
    /// </summary>
    public static class Program
    {
        private const string Letters = ".r@SPBWNAXwnsx";

        public static int Main(string[] args)
        {
            // Both defaults are set to the invariant culture so float.Parse accepts "0.5" and
            // ToString("0.00") writes a dot on any machine locale.
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            // The first argument is the run length only when it is not a flag, so "--editor" alone
            // gives the default of 10 seconds.
            float seconds = args.Length > 0 && !args[0].StartsWith("--") ? float.Parse(args[0]) : 10f;
            Application.isEditor = args.Contains("--editor");
            // The seed is the argument right after "--seed"; seeding makes the random choices,
            // such as the palette, repeat between runs.
            int seed = Array.IndexOf(args, "--seed");
            if (seed >= 0)
            {
                UnityEngine.Random.InitState(int.Parse(args[seed + 1]));
            }

            List<string[]> events = new List<string[]>();
            // Standard input is read only when redirected, so a run from a terminal does not wait
            // for typed lines.
            if (Console.IsInputRedirected)
            {
                string line;
                while ((line = Console.ReadLine()) != null)
                {
                    string[] parts = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                    // Lines with fewer than three fields, such as blank lines, are dropped; every
                    // event needs a time, a kind and at least one value.
                    if (parts.Length >= 3)
                    {
                        events.Add(parts);
                    }
                }
            }
            // OrderBy is a stable sort, so events with the same time keep their input order.
            events = events.OrderBy(e => float.Parse(e[0])).ToList();

            SceneBuilder.Build();
            int next = 0;
            // The half-frame slack keeps float rounding from adding or losing a frame: 10 seconds
            // gives frames 0 to 499, 500 in all.
            for (int frame = 0; frame * Player.FrameTime < seconds - Player.FrameTime / 2f; frame++)
            {
                // An event goes to the nearest frame start: one at 0.025 misses frame 0 (limit
                // 0.01) and is fed before frame 1 (limit 0.03).
                for (; next < events.Count && float.Parse(events[next][0]) <= frame * Player.FrameTime + Player.FrameTime / 2f; next++)
                {
                    // Input is fed before Player.Frame so that frame's step sees the press; Player
                    // releases it after the step.
                    Feed(events[next]);
                }
                Player.Frame();
            }
            Report();
            return 0;
        }

        /// <summary>
        /// The second field picks the kind; an unknown kind is echoed and otherwise ignored.
        /// </summary>
        private static void Feed(string[] e)
        {
            Console.WriteLine("[input] " + string.Join(" ", e));
            if (e[1] == "key")
            {
                Player.Key(Enum.Parse<KeyCode>(e[2]));
            }
            else if (e[1] == "click")
            {
                Player.Click(float.Parse(e[2]), float.Parse(e[3]));
            }
            else if (e[1] == "drag")
            {
                Player.Drag(float.Parse(e[2]), float.Parse(e[3]), float.Parse(e[4]), float.Parse(e[5]));
            }
            else if (e[1] == "wheel")
            {
                Input.Scroll(float.Parse(e[2]));
            }
            else if (e[1] == "button" && !Player.Button(e[2]))
            {
                // Player.Button returns false when no enabled Button has that name, and the run
                // goes on.
                Console.WriteLine("[input] no button " + e[2] + " is shown");
            }
        }

        private static void Report()
        {
            LevelLogic level = LevelLogic.instance;
            Tile[][] tiles = TileLogic.instance.tiles;
            // The legend takes each TileType's letter at its numeric value in Letters, so Letters
            // needs a character for every value.
            Console.WriteLine("map (" + string.Join(" ", Enum.GetValues<TileType>().Select(t => Letters[(int)t] + "=" + t)) + "):");
            // Rows print from the highest y down, so the top of the map is on top; when tiles is
            // null no rows print.
            for (int y = level.config.tilesY - 1; tiles != null && y >= 0; y--)
            {
                // tiles is indexed [x][y], so one row takes the y-th tile of each column, left to
                // right.
                Console.WriteLine(new string(tiles.Select(column => Letters[(int)column[y].type]).ToArray()));
            }
            LevelLogic.ConstructedStructures c = level.constructed;
            MapResources r = ResourceLogic.instance.availableResources;
            Console.WriteLine("game time: " + level.gameTime.ToString("0.00") + "  started: " + level.gameStarted + "  paused: " + StateManager.instance.paused + "  mode: " + level.gameMode);
            Console.WriteLine("resources: seeds " + r.seeds.ToString("0.00") + "  water " + r.water.ToString("0.00") + "  nutrients " + r.nutrients.ToString("0.00"));
            Console.WriteLine("constructed: roots " + c.roots + "  water " + c.water + "  nutrients " + c.nutrients + "  seeders " + c.seeders + "  protectors " + c.protectors + "  barracks " + c.barracks + "  darkBarracks " + c.darkBarracks + "  altars " + c.altars);
            Console.WriteLine("bases spawned: " + level.darkBarracksSpawned + "  enemies alive: " + UnitLogic.instance.activeEnemies.Count);
            Console.WriteLine("camera: " + Camera.main.transform.position + "  size " + Camera.main.orthographicSize.ToString("0.00"));
            Console.WriteLine("shown panels: " + string.Join(" ", UnityEngine.Object.FindObjectsOfType<UIPanel>().Select(p => p.name)));
        }
    }
}
