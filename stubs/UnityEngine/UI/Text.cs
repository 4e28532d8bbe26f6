// Stand-in for the Unity engine, which cannot be had here: a UI label.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }
}
