// Stand-in for the Unity engine, which cannot be had here: the running player. The isEditor setter
// is the stand-in's own, for the host's editor option.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public static bool isEditor { get; set; }

        /// <summary>
        /// The folder in GAME_DATA_PATH, else ./save.
        /// </summary>
        public static string persistentDataPath
        {
            get { return Path.GetFullPath(Environment.GetEnvironmentVariable("GAME_DATA_PATH") ?? "save"); }
        }
    }
}
