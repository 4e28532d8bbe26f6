// Stand-in for the Unity engine, which cannot be had here: a UI image with its fill.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public float fillAmount = 1f;
        public Color color = Color.white;
    }
}
