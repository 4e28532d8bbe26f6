// Stand-in for the Unity engine, which cannot be had here: the scene manager. The level imports
// its namespace and calls none of its members; the host builds the one scene.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
    }
}
