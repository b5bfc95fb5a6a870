/*
 * Special-ground zone that uses sand as its ground tile.
 */
namespace TerrariaWorldGen.SurfaceZones
{
    class DesertZone : SpecialGroundZone
    {
        public DesertZone(SurfaceZoneInfo zoneInfo,  SurfaceGenerator generator, int x, int y, int w, int h)
            : base(zoneInfo, generator, x, y, w, h)
        { GroundTile = TileType.Sand; }
    }
}
