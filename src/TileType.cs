/*
 * Tile kinds, listed with NONE first, so an unset or default TileType value is NONE.
 */
namespace Game
{
    public enum TileType
    {
        NONE,
        ROOTS,
        SAGE,
        SEEDER,
        PROTECTOR,
        BARRACKS,
        WATER_EXTRACTOR,
        NUTRIENT_EXTRACTOR,
        ALTAR,
        DARK_BARRACKS,
        WATER_AVAILABLE,
        NUTRIENT_AVAILABLE,
        SEEDER_AVAILABLE,
        RESERVED
    }
}
