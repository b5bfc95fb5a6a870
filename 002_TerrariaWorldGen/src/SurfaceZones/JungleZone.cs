/*
 * Builds a jungle zone in three steps that must run in this order. The inherited ground pass turns
 * the zone's standard tile into mud. A SurfaceWalker pass with PlaceGrass turns exposed mud into
 * jungle grass. A second pass with the same walker decorates that grass with trees, jungle flowers
 * or jungle plants. Plants are ignored during the decoration pass, so new trees and plants are not
 * treated as ground.
 */
using System;
using cope.Helper;

namespace TerrariaWorldGen.SurfaceZones
{
    class JungleZone : SpecialGroundZone
    {
        public JungleZone(SurfaceZoneInfo zoneInfo, SurfaceGenerator generator, int x, int y, int w, int h)
            : base(zoneInfo, generator, x, y, w, h)
        {
            // Mud is what the base ground pass writes, and what PlaceGrass looks for afterwards.
            GroundTile = TileType.Mud;
        }

        /// <summary>
        /// Always returns true, so it never stops the walk. Ceilings (o Down) and every tile that
        /// isn't mud are left alone. Side faces get the vertical roll and, if it fails, the normal
        /// grass roll.
        /// </summary>
        private bool PlaceGrass(TerrariaWorld.Tile t, Orientation o)
        {
            var zoneInfo = ZoneInfo as JungleZoneInfo;

            if (o != Orientation.Down)
            {
                if (t.Type != TileType.Mud)
                { return true; }

                if (o != Orientation.Up &&
                    WorldGen.Random.NextBool(zoneInfo.ChanceForVerticalGrass))
                { t.Type = TileType.UndergroundJungleGrass; }
                else if (WorldGen.Random.NextBool(zoneInfo.ChanceForGrass))
                { t.Type = TileType.UndergroundJungleGrass; }
            }
            return true;
        }

        public override void GenerateSurface(TerrariaWorld world)
        {
            base.GenerateSurface(world);
            
            var surfaceWalker = new SurfaceWalker
            {
                MaxX = RightX,
                MinX = LeftX,
                MaxY = LowerY,
                MinY = UpperY
            };

            surfaceWalker.TileAction = PlaceGrass;

            surfaceWalker.Perform(world);
            
            var zoneInfo = ZoneInfo as JungleZoneInfo;

            // Last tree column. Starting at LeftX also keeps trees out of the zone's first
            // columns.
            var lastTree = LeftX;
            surfaceWalker.TileAction = (t, o) =>
            {
                // Only uncovered top faces of jungle grass can carry an object.
                if (o != Orientation.Up || t.Type != TileType.UndergroundJungleGrass || t.UpperNeighbor.Active)
                { return true; }

                var r = WorldGen.Random.NextDouble();

                var adjChanceForTrees = zoneInfo.ChanceForTrees;
                // Trees are suppressed within three columns of the previous one, for example
                // columns 37 to 43 when lastTree is 40.
                if (Math.Abs(t.X - lastTree) <= 3)
                {
                    adjChanceForTrees = 0;
                }
                
                // With TreeChance 0.05 and DetailChance 0.7, r below 0.05 tries a tree, r from
                // 0.05 up to 0.75 places a detail, and higher values leave the tile bare.
                if (r < adjChanceForTrees)
                {
                    var x = world.PlaceElement(MapElements.Tree.Instance, t.X, t.Y - 1, WorldGen);
                    if (x >= 0)
                    { lastTree = x; }
                }
                else if (r < adjChanceForTrees + zoneInfo.ChanceForDetails)
                {
                    // Below ChanceForFlowers the detail is a jungle flower; otherwise it is a
                    // jungle plant. There is no mushroom case here.
                    if (WorldGen.Random.NextDouble() < zoneInfo.ChanceForFlowers)
                    {
                        MapElements.JungleFlower.Instance.PlaceAt(t.X, t.Y - 1, world, WorldGen);
                    }
                    else
                    {
                        MapElements.JunglePlant.Instance.PlaceAt(t.X, t.Y - 1, world, WorldGen);
                    }
                }

                return true;
            };
            
            surfaceWalker.AddPlantIgnoreList();

            surfaceWalker.Perform(world);
        }
    }
}
