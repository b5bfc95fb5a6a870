/*
 * Dresses a grassland zone with two SurfaceWalker passes. The first turns exposed dirt into grass.
 * The second reuses the same walker with a new TileAction that places trees, flowers, mushrooms or
 * grass plants on that grass, so it finds nothing unless the first pass has run. Plants are added
 * to the ignore list before the second pass, so newly placed trees and plants are walked through
 * instead of being treated as ground.
 */
using System;
using cope.Helper;

namespace TerrariaWorldGen.SurfaceZones
{
    class GrassLandZone : SurfaceZone
    {
        public GrassLandZone(GrassLandZoneInfo zoneInfo, SurfaceGenerator generator, int x, int y, int w, int h)
            : base(zoneInfo, generator, x, y, w, h)
        { }

        public override void GenerateSurface(TerrariaWorld world)
        {
            var zoneInfo = ZoneInfo as GrassLandZoneInfo;
            
            var surfaceWalker = new SurfaceWalker
            {
                MaxX = RightX,
                MinX = LeftX,
                MaxY = LowerY,
                MinY = UpperY,
                TileAction = (t, o) =>
                {
                    // o is the side of the tile that faces the walker. Down means the dirt is seen
                    // from below as a ceiling, which gets no grass.
                    if (o != Orientation.Down && t.Type == TileType.Dirt)
                    {
                        // Side faces first get the vertical-grass roll and, if it fails, the
                        // normal grass roll, so they have two chances.
                        if (o != Orientation.Up &&
                            WorldGen.Random.NextBool(zoneInfo.ChanceForVerticalGrass))
                        { t.Type = TileType.Grass; }
                        else if (WorldGen.Random.NextBool(zoneInfo.ChanceForGrass))
                        { t.Type = TileType.Grass; }
                    }
                    return true;
                }
            };

            surfaceWalker.Perform(world);

            // Holds the column returned by the last placed tree. Starting at LeftX keeps trees out
            // of the first columns of the zone as well.
            var lastTree = LeftX;
            surfaceWalker.TileAction = (t, o) =>
            {
                // Only the top face of grass with nothing directly above it can carry an object.
                if (o != Orientation.Up || t.Type != TileType.Grass || t.UpperNeighbor.Active)
                { return true; }

                var r = WorldGen.Random.NextDouble();
                
                var adjChanceForTrees = zoneInfo.ChanceForTrees;
                // No tree within three columns of the last one: with lastTree 40, columns 37 to 43
                // get a tree chance of 0.
                if (Math.Abs(t.X - lastTree) <= 3)
                {
                    adjChanceForTrees = 0;
                }
                
                // One draw decides. With TreeChance 0.05 and DetailChance 0.7, r below 0.05 tries
                // a tree, r from 0.05 up to 0.75 places a detail, and anything higher leaves the
                // tile bare.
                if (r < adjChanceForTrees)
                {
                    var x = world.PlaceElement(MapElements.Tree.Instance, t.X, t.Y - 1, WorldGen);
                    // A failed placement returns -1 and leaves lastTree unchanged.
                    if (x >= 0)
                    { lastTree = x; }
                }
                else if (r < adjChanceForTrees + zoneInfo.ChanceForDetails)
                {
                    // A second draw picks the detail. With FlowerChance 0.3 and MushroomChance
                    // 0.02, r2 = 0.31 gives a mushroom and r2 = 0.5 a grass plant.
                    var r2 = WorldGen.Random.NextDouble();
                    if (r2 < zoneInfo.ChanceForFlowers)
                    {
                        MapElements.Flower.Instance.PlaceAt(t.X, t.Y - 1, world, WorldGen);
                    }
                    else if (r2 < zoneInfo.ChanceForFlowers + zoneInfo.ChanceForMushrooms)
                    {
                        MapElements.OrangeMushroom.Instance.PlaceAt(t.X, t.Y - 1, world, WorldGen);
                    }
                    else
                    {
                        MapElements.GrassPlant.Instance.PlaceAt(t.X, t.Y - 1, world, WorldGen);
                    }
                }
                
                return true;
            };
            
            surfaceWalker.AddPlantIgnoreList();

            surfaceWalker.Perform(world);
        }
    }
}
