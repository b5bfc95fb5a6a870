/*
 * Traces the outline of the ground from column MinX towards MaxX. It moves through empty tiles
 * while keeping solid ground on its clockwise side, and hands each solid tile it passes to
 * TileAction together with the side that faces the walker. Perform finds the starting air tile
 * above the first solid tile in MinX. It then loops, letting CheckNeighbours inspect a neighbour,
 * step and pick the next direction. The two methods share firstCheckPassed, which alternates
 * between testing the ground beside the walker and moving forward. Tiles whose type is in
 * IgnoreList count as empty, so the walk passes through them and never offers them to TileAction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using cope.Helper;

namespace TerrariaWorldGen
{
    public class SurfaceWalker
    {
        public SurfaceWalker()
        {
            IgnoreList = new List<TileType>();
        }

        public int MaxX
        { get; set; }

        public int MaxY
        { get; set; }

        public int MinX
        { get; set; }

        public int MinY
        { get; set; }

        /// <summary>
        /// Receives a solid tile and the side of it that faces the walker. Returning false stops
        /// the walk.
        /// </summary>
        public Func<TerrariaWorld.Tile, Orientation, bool> TileAction
        { get; set; }

        public List<TileType> IgnoreList
        { get; private set; }

        /// <summary>
        /// Lets a walk pass through trees, vines and other plants instead of treating them as
        /// ground.
        /// </summary>
        public void AddPlantIgnoreList()
        {
            IgnoreList.Add(
                TileType.Tree,
                TileType.UndergroundJunglePlant,
                TileType.UndergroundJungleThorn,
                TileType.UndergroundJungleVine,
                TileType.Plant,
                TileType.Plant2,
                TileType.Plant3,
                TileType.PlantsDecorative,
                TileType.CorruptionPlant,
                TileType.CorruptionVine,
                TileType.Vine,
                TileType.UndergroundMushroomPlant,
                TileType.UndergroundMushroomTree
                );
        }

        /// <summary>
        /// Works in two alternating phases. With firstCheckPassed false it looks only at the
        /// clockwise neighbour: a solid, non-ignored tile goes to TileAction, and a false result
        /// returns the reverse direction, which Perform treats as the stop signal. Otherwise it
        /// sets the flag and keeps the direction. With the flag set it tries to move forward.
        /// Reaching a missing neighbour at the world edge also returns the reverse direction.
        /// </summary>
        private Orientation CheckNeighbours(ref TerrariaWorld.Tile overTile, Orientation moveDir, ref bool firstCheckPassed)
        {
            var checkDir = moveDir.GetNextClockwise();
            
            if (!firstCheckPassed)
            {
                var t = overTile[checkDir];
                
                if (t != null && t.Active && !IgnoreList.Contains(t.Type) && !TileAction(t, checkDir.GetOpposite()))
                { return moveDir.GetOpposite(); }
                firstCheckPassed = true;
            }
            else
            {
                var t = overTile[moveDir];

                if (t == null)
                { return moveDir.GetOpposite(); }

                // The tile ahead is passable, so the walker steps into it and then checks whether
                // ground still lies on its clockwise side.
                if (!t.Active || IgnoreList.Contains(t.Type))
                {
                    overTile = t;
                    t = overTile[checkDir];

                    if (t == null)
                    { return moveDir.GetOpposite(); }

                    firstCheckPassed = false;

                    if (t.Active && !IgnoreList.Contains(t.Type))
                    { return moveDir; }

                    // The ground falls away beside the new tile, so the walker turns clockwise and
                    // steps once more. Moving right, it goes down into the tile below and keeps
                    // hugging the edge of the ledge it just left.
                    var newDir = moveDir.GetNextClockwise();
                    overTile = overTile[newDir];
                    return newDir;                                    
                }
                else
                { return moveDir.GetNextAntiClockwise(); }
            }

            return moveDir;
        }

        public void Perform(TerrariaWorld world)
        {
            Orientation moveDir = Orientation.Right;
            // The walk starts one tile above the first solid tile found in column MinX within MinY
            // and MaxY, so moving right, the first clockwise check lands on that ground tile.
            int startY = world.FindFirstSolidY(MinX, MinY, MaxY) - 1;
            int startX = MinX;

            var overTile = world.Tiles[startX, startY];
            bool firstCheckPassed = false;

            // One flag per direction. Once the start tile has been reached heading in all four
            // directions, or again heading a direction it was already reached in, the walker is
            // looping and the walk stops.
            bool[] passed = new bool[4];

            do
            {
                // The start tile is counted only at the beginning of a phase, so each visit there
                // is counted once.
                if (overTile.X == startX && overTile.Y == startY && !firstCheckPassed)
                {
                    if (passed[(int)moveDir])
                    { return; }
                    passed[(int)moveDir] = true;

                    if (passed.All(t => t))
                    { return; }
                }

                var nextDir = CheckNeighbours(ref overTile, moveDir, ref firstCheckPassed);
                // The reverse direction means TileAction refused a tile or the map edge was
                // reached.
                if (nextDir == moveDir.GetOpposite())
                { return; }

                if (nextDir != moveDir)
                {
                    // After any turn the phase resets, so the clockwise neighbour of the new
                    // direction is checked first. Turning up at a wall, for example, offers the
                    // wall tile with orientation Left.
                    firstCheckPassed = false;
                    moveDir = nextDir;
                }

            } while (overTile.X != MaxX);
        }
    }
}
