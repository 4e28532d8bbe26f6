// Stand-in for the Unity engine, which cannot be had here: a sprite's tint (the art is blank).
namespace UnityEngine
{
    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }
}
