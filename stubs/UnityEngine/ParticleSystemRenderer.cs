// Stand-in for the Unity engine, which cannot be had here: the renderer of a particle system.
namespace UnityEngine
{
    public class ParticleSystemRenderer : Renderer
    {
    }
}
