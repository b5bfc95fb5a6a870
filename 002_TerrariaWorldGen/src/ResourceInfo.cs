using System.Collections.Generic;
using cope;
using cope.Helper;

namespace TerrariaWorldGen
{
    /// <summary>
    /// Stores all information about a natural map element to be generated.
    /// </summary>
    public class ResourceInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ResourceInfo"/> class.
        /// </summary>
        public ResourceInfo()
        {
            // SkipList starts empty, so no tile type is excluded unless one is added.
            SkipList = new List<TileType>();
            OverrideList = new List<TileType>();
            // By default a deposit may overwrite dirt, grass and stone tiles.
            OverrideList.Add(TileType.Dirt, TileType.Grass, TileType.Stone);
        }

        /// <summary>
        /// Gets or sets a value defining the minimum depth, in percent of the world, the distribution can
        /// start at.
        /// </summary>
		[PrintValue]
        public double MinDepthInPercent { get; set; }

        /// <summary>
        /// Gets or sets a value defining the maximum depth, in percent of the world, the distribution can
        /// reach.
        /// </summary>
		[PrintValue]
        public double MaxDepthInPercent { get; set; }

        /// <summary>
        /// Gets or sets a value defining a lower-limit, as relative to the left of the world, the distribution can
        /// start at.
        /// </summary>
		[PrintValue]
        public double MinXInPercent { get; set; }

        /// <summary>
        /// Gets or sets a value defining an upper-limit, as relative to the left of the world, the distribution can
        /// reach.
        /// </summary>
		[PrintValue]
        public double MaxXInPercent { get; set; }

        /// <summary>
        /// Gets or sets a value defining the type of tile that should be distributed in a deposit.
        /// </summary>
		[PrintValue]
        public TileType TileType { get; set; }

        /// <summary>
        /// Gets or sets a value by which the quantity of the stuff to distribute during the world generation will be
        /// adjusted by.
        /// </summary>
		[PrintValue]
        public double QuantityFactor { get; set; }

        /// <summary>
        /// Gets or sets the size of the deposit.
        /// </summary>
		[PrintValue]
        public double DepositSize { get; set; }

        /// <summary>
        /// Gets a value defining a list of tile types the deposit is not allowed to generate in.
        /// </summary>
		[PrintValue]
        public List<TileType> SkipList { get; protected set; } // a list of TileTypes we are not to generate this map element in

        /// <summary>
        /// Gets a value defining a list of tile types that the deposit is allowed to override during the generation.
        /// </summary>
		[PrintValue]
        public List<TileType> OverrideList { get; protected set; } // a list of TileTypes we are allowed to generate this map element in even if they already exist
    }
}
