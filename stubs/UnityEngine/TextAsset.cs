// Stand-in for the Unity engine, which cannot be had here: a text file loaded as an asset.
namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text;
    }
}
