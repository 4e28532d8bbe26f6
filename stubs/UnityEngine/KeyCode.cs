// Stand-in for the Unity engine, which cannot be had here: the keys the level reads.
namespace UnityEngine
{
    public enum KeyCode
    {
        A, D, L, P, S, U, W, X, Y, Z, Escape, LeftArrow, RightArrow, UpArrow, DownArrow
    }
}
