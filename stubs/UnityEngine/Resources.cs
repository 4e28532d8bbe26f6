// Stand-in for the Unity engine, which cannot be had here: loads text files from the Resources
// folder beside the program.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string[] files = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*") : new string[0];
            if (files.Length == 0 || typeof(T) != typeof(TextAsset))
            {
                return null;
            }
            return (T)(Object)new TextAsset { name = path, text = File.ReadAllText(files[0]) };
        }
    }
}
