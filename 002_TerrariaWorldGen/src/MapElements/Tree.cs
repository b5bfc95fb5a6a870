/*
 * Builds a tree as a column of tree tiles whose frame coordinates choose trunk, branch, root and
 * top pieces. PlaceAt draws a height and asks FindPlace for a spot three tiles wide that
 * CanBePlacedAt accepts. It then stacks trunk tiles upward in the middle column and afterwards
 * overwrites the bottom and top tiles with their end pieces. MakeTreeTile reports whether it grew
 * a branch, and PlaceAt uses that to keep branches spaced apart. The result is the left column of
 * the placed area, or -1 when no spot was found.
 */
using System;
using cope.Helper;

namespace TerrariaWorldGen.MapElements
{
    public class Tree : MapElementPrototype<int>
    {
        /// <summary>
        /// Step between neighbouring frame cells. Every frame coordinate written here is a multiple
        /// of it, for example FrameX 88 is cell 4 and FrameY 198 is cell 9.
        /// </summary>
        private const int FRAME_SIZE = 22;

        public override string Name
        { get { return "Tree"; } }

        private static Tree s_instance;
        /// <summary>
        /// One shared instance, so changing MinHeight or any chance property affects every tree
        /// placed afterwards.
        /// </summary>
        public static Tree Instance
        { get { return s_instance ?? (s_instance = new Tree()); } }

        public int MaxHeight
        { get; set; }

        public int MinHeight
        { get; set; }
        
        /// <summary>
        /// Number of consecutive branchless trunk tiles required before another branch may grow.
        /// </summary>
        public int MinTilesBetweenBranches
        { get; set; }

        public double ChanceForLeaves
        { get; set; }

        public double ChanceForGreenTreeTops
        { get; set; }

        public double ChanceForBranches
        { get; set; }

        private Tree()
        {
            MaxHeight = 35;
            MinHeight = 10;
            MinTilesBetweenBranches = 3;
            ChanceForLeaves = 0.7;
            ChanceForGreenTreeTops = 0.7;
            ChanceForBranches = 0.7;
        }

        protected override bool CanBePlacedAt(TerrariaWorld world, int x, int y, int w, int h)
        {
            // Rejects areas whose right edge or ground row would run off the map, or whose top
            // would go above row 0.
            if (x + w >= world.TilesX) { return false; }
            if (y + 1 >= world.TilesY || y - h < 0) { return false; }

            bool check = true;
            // The region is passed with a negative height, matching the upward bound check on y -
            // h. Any active tile, wall or liquid in it rules the spot out.
            foreach(var tile in world.Tiles.Rectangle(x, y, w, -h))
            {
                if (tile.Active) { check = false; }
                else if (tile.WallType != WallType.None) { check = false; }
                else if (tile.HasLiquid) { check = false; }

                if (!check) break;
            }

            if (check)
            {
                // Each of the w columns needs solid grass, corruption grass or jungle grass in row
                // y + 1 directly beneath. For w = 3 at x = 10, y = 100 these are tiles 10 to 12 in
                // row 101.
                for (int xx = 0; xx < w; xx++)
                {
                    var tile = world.Tiles[x + xx, y + 1];
                    if (!tile.IsSolid() || 
                        (tile.Type != TileType.CorruptionGrass &&
                         tile.Type != TileType.Grass && 
                         tile.Type != TileType.UndergroundJungleGrass)) 
                    { return false; }
                }

                return true;
            }
            else
            { return false; }
        }

        /// <summary>
        /// Turns one tile into trunk and picks its frame as FRAME_SIZE times (type, style); for
        /// example type 4 and style 2 give (88, 44). Returns true only when a branch was added,
        /// which PlaceAt uses to reset its spacing counter.
        /// </summary>
        private bool MakeTreeTile(int x, int y, TerrariaWorld world, IRandomProvider random, bool allowBranches)
        {
            var tile = world.Tiles[x, y];
            tile.Type = TileType.Tree;

            bool returnVal = false;
            int type = 0;
            int style = random.Random.Next(0, 3);

            // On the first coin flip the tile gets a plain trunk frame; only when it fails can a
            // branch be considered.
            if (random.Random.NextBool(0.5))
            {
                style = random.Random.Next(0, 6);
                if (style >= 3) 
                { type = random.Random.Next(0, 2); }
                else 
                { type = random.Random.Next(0, 1); }
            }
            else if (allowBranches && random.Random.NextBool(ChanceForBranches))
            {
                // Branch tiles are written to the left or right neighbour without checks. They lie
                // in the outer columns of the three-wide area that CanBePlacedAt found empty.
                returnVal = true;
                var branchType = random.Random.Next(0, 3);
                // 0 grows a branch to the left, 1 to the right and 2 on both sides. Each branch
                // gets a leafy frame (rows from 198) with ChanceForLeaves, and a bare frame
                // otherwise.
                if (branchType == 0)
                {
                    var l = tile.LeftNeighbor;
                    l.Type = TileType.Tree;

                    if (random.Random.NextBool(ChanceForLeaves))
                    {
                        l.FrameX = 44;
                        l.FrameY = (short)(198 + FRAME_SIZE * random.Random.Next(0, 3));
                    }
                    else
                    {
                        l.FrameX = 66;
                        l.FrameY = (short)(FRAME_SIZE * random.Random.Next(0, 3));
                    }
                    type = 4;
                    style = random.Random.Next(0, 3);
                }
                else if (branchType == 1)
                {
                    var r = tile.RightNeighbor;
                    r.Type = TileType.Tree;

                    if (random.Random.NextBool(ChanceForLeaves))
                    {
                        r.FrameX = 66;
                        r.FrameY = (short)(198 + FRAME_SIZE * random.Random.Next(0, 3));
                    }
                    else
                    {
                        r.FrameX = 88;
                        r.FrameY = (short)(FRAME_SIZE * (3 + random.Random.Next(0, 3)));
                    }
                    type = 3;
                    style = 3 + random.Random.Next(0, 3);
                }
                else
                {
                    var l = tile.LeftNeighbor;
                    l.Type = TileType.Tree;                    
                    
                    if (random.Random.NextBool(ChanceForLeaves))
                    {
                        l.FrameX = 44;
                        l.FrameY = (short)(198 + FRAME_SIZE * random.Random.Next(0, 3));
                    }
                    else
                    {
                        l.FrameX = 66;
                        l.FrameY = (short)(FRAME_SIZE * random.Random.Next(0, 3));
                    }

                    var r = tile.RightNeighbor;
                    r.Type = TileType.Tree;
                    
                    if (random.Random.NextBool(ChanceForLeaves))
                    {
                        r.FrameX = 66;
                        r.FrameY = (short)(198 + FRAME_SIZE * random.Random.Next(0, 3));
                    }
                    else
                    {
                        r.FrameX = 88;
                        r.FrameY = (short)(FRAME_SIZE * (3 + random.Random.Next(0, 3)));
                    }
                    type = 2;
                    style = random.Random.Next(0, 3);
                }
            } 

            // The trunk frame is written last because the branch cases above change type and
            // style.
            tile.FrameX = (short)(FRAME_SIZE * type);
            tile.FrameY = (short)(FRAME_SIZE * style);

            return returnVal;
        }

        /// <summary>
        /// Overwrites the frame of the bottom trunk tile with a root piece. It does not set that
        /// tile's Type and depends on the trunk loop having already made it a tree tile. The left,
        /// right or both neighbours become root tiles as well.
        /// </summary>
        private void MakeLowerTreeEnd(int x, int y, TerrariaWorld world, IRandomProvider random)
        {
            var t = world.Tiles[x, y];
            var l = t.LeftNeighbor;
            var r = t.RightNeighbor;

            // Root frames lie in rows 132, 154 or 176.
            t.FrameY = (short)(random.Random.Next(3) * FRAME_SIZE + 132);

            var type = random.Random.Next(3);

            if (type == 0)
            {
                t.FrameX = 66;

                l.Type = TileType.Tree;
                l.FrameX = 44;
                l.FrameY = (short)(random.Random.Next(3) * FRAME_SIZE + 132);
            }
            else if (type == 1)
            {
                t.FrameX = 0;

                r.Type = TileType.Tree;
                r.FrameX = 22;
                r.FrameY = (short)(random.Random.Next(3) * FRAME_SIZE + 132);
            }
            else
            {
                t.FrameX = 88;

                l.Type = TileType.Tree;
                l.FrameX = 44;
                l.FrameY = (short)(random.Random.Next(3) * FRAME_SIZE + 132);

                r.Type = TileType.Tree;
                r.FrameX = 22;
                r.FrameY = (short)(random.Random.Next(3) * FRAME_SIZE + 132);
            }
        }

        /// <summary>
        /// Gives the top tile a green or plain top frame, in row 198 or 220.
        /// </summary>
        private void MakeUpperTreeEnd(int x, int y, TerrariaWorld world, IRandomProvider random)
        {
            var t = world.Tiles[x, y];
            var l = t.LeftNeighbor;
            var r = t.RightNeighbor;

            if (random.Random.NextBool(ChanceForGreenTreeTops))
            {
                t.FrameX = 22;
                t.FrameY = 198;
            }
            else
            {
                t.FrameX = 0;
                t.FrameY = 198;
            }
            t.Type = TileType.Tree;
            t.FrameY += (short)(random.Random.Next(2) * FRAME_SIZE);
        }

        /// <summary>
        /// Returns the left column of the placed area; the trunk stands in column x + 1 and grows
        /// upward from row y.
        /// </summary>
        public override int PlaceAt(int lowerLeftX, int lowerLeftY, TerrariaWorld world, IRandomProvider random)
        {
            // Height counts every tile of the column: height - 1 trunk tiles plus the top.
            int height = random.Random.Next(MinHeight, MaxHeight);

            int x = lowerLeftX;
            int y = lowerLeftY;

            // FindPlace may move x and y; every later step uses the adjusted values.
            if (!FindPlace(world, ref x, ref y, width: 3, height: height))
            { return -1; }

            int tilesWithoutBranch = 0;
            // Trunk rows run from y up to y - (height - 2); the top row y - height + 1 is left for
            // MakeUpperTreeEnd.
            for (int i = 0; i < height - 1; i++)
            {
                // The counter starts at 0, so the bottom MinTilesBetweenBranches tiles never
                // branch. With the default 3, the first possible branch is at i = 3, and after a
                // branch the next three tiles are branchless again.
                bool withBranches = tilesWithoutBranch >= MinTilesBetweenBranches;
                var branch = MakeTreeTile(x + 1, y - i, world, random, withBranches);

                if (branch)
                { tilesWithoutBranch = 0; }
                else
                { tilesWithoutBranch++; }
            }

            // Must run after the trunk loop, because it only rewrites frames of the bottom tile
            // that the loop has already made a tree tile.
            MakeLowerTreeEnd(x + 1, y, world, random);

            // Placed one row above the last trunk tile, so the whole tree is exactly height tiles
            // tall.
            MakeUpperTreeEnd(x + 1, y - height + 1, world, random);

            return x;
        }
    }
}
