/*
 * Names the four sides of a tile and its centre, five values in all.
 */
namespace Game
{
    public enum RootSide
    {
        LEFT,
        RIGHT,
        TOP,
        BOTTOM,
        CENTER
    }
}
