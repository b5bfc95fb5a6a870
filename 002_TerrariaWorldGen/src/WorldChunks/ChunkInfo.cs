using System.Xml;
using cope;
using cope.Helper;

namespace TerrariaWorldGen.WorldChunks
{
    /// <summary>
    /// An abstract class that provides a framework for defining generator world chunks. This is suitable
    /// for both defining sub-chunks, which are placed directly to the world, and super-chunks, which are
    /// placed into a larger chunk space such that the individual sub-chunks do not intersect each other.
    /// </summary>
    /// <typeparam name="TChunk">The type of world chunk that should be performed by this chunk info object.</typeparam>
    /// <typeparam name="TGenerator">The type of <see cref="WorldGenerator"/> that will perform the generation.</typeparam>
    public abstract class ChunkInfo<TChunk, TGenerator>
    {
        /// <summary>
        /// Gets the name of the chunk.
        /// </summary>
		[PrintValue]
        public abstract string Name { get; }

        /// <summary>
        /// Creates a <typeparamref name="TChunk"/> instance from this <see cref="ChunkInfo{TChunk,TGenerator}"/>
        /// instance.
        /// </summary>
        /// <param name="gen">The <see cref="WorldGenerator"/> for which this <typeparamref name="TChunk"/> is being created.</param>
        /// <param name="width">The width of the chunk.</param>
        /// <param name="height">The height of the chunk.</param>
        /// <param name="depth">The depth of the chunk.</param>
        public abstract TChunk MakeChunk(TGenerator gen, int width, int height, int depth);

        /// <summary>
        /// Gets the width this <see cref="ChunkInfo{TChunk,TGenerator}"/> expects the next generated
        /// <see cref="WorldChunk{TGenerator}"/> to have. For instance, a hollow might return the required
        /// width of the hole.
        /// </summary>
        /// <param name="gen">The gen for which these calculations will be performed.</param>
        public abstract int GetWidth(TGenerator gen);

        /// <summary>
        /// Gets the height this <see cref="ChunkInfo{TChunk,TGenerator}"/> expects the next generated
        /// <see cref="WorldChunk{TGenerator}"/> to have. For instance, a mountain might return the required
        /// height of the hill.
        /// </summary>
        /// <param name="gen">The gen for which these calculations will be performed.</param>
        public abstract int GetHeight(TGenerator gen);

        /// <summary>
        /// Gets the depth this <see cref="ChunkInfo{TChunk,TGenerator}"/> expects the next generated
        /// <see cref="WorldChunk{TGenerator}"/> to have. For instance, a crater might return the required
        /// depth of the hole.
        /// </summary>
        /// <param name="gen">The gen for which these calculations will be performed.</param>
        public abstract int GetDepth(TGenerator gen);

        /// <summary>
        /// Gets the minimum width the chunk should have.
        /// </summary>
        public int MinWidth { get; protected set; }

        /// <summary>
        /// Gets the maximum width the chunk should have.
        /// </summary>
        public int MaxWidth { get; protected set; }

        /// <summary>
        /// Gets the minimum height the chunk should have.
        /// </summary>
        public int MinHeight { get; protected set; }

        /// <summary>
        /// Gets the maximum height the chunk should have.
        /// </summary>
        public int MaxHeight { get; protected set; }

        /// <summary>
        /// Gets the minimum depth the chunk should have.
        /// </summary>
        public int MinDepth { get; protected set; }

        /// <summary>
        /// Gets the maximum depth the chunk should have.
        /// </summary>
        public int MaxDepth { get; protected set; }

        /// <summary>
        /// Gets or sets the <see cref="TileType"/> of the tiles.
        /// </summary>
		[PrintValue]
        public TileType TileType { get; set; }

        /// <summary>
        /// Gets or sets the <see cref="WallType"/> of the walls.
        /// </summary>
		[PrintValue]
        public WallType WallType { get; set; }

        /// <summary>
        /// Gets the canonical weight of the chunk. This is used in the generation of each subsequent sub-chunk
        /// inside of a super-chunk.
        /// </summary>
		[PrintValue]
        public double Weight { get; protected set; }

        /// <summary>
        /// Gets the method in which the width of the generated result will be distributed.
        /// </summary>
		[PrintValue]
        public DistributionType WidthDistribution { get; protected set; }

        /// <summary>
        /// Gets the method in which the height of the generated result will be distributed.
        /// </summary>
		[PrintValue]
        public DistributionType HeightDistribution { get; protected set; }

        /// <summary>
        /// Gets the method in which the depth of the generated result will be distributed.
        /// </summary>
		[PrintValue]
        public DistributionType DepthDistribution { get; protected set; }

        /// <summary>
        /// Gets a value indicating whether or not the current <see cref="ChunkInfo{TChunk,TGenerator}"/> instance
        /// can be placed into the world.
        /// </summary>
        /// <param name="gen">The gen for which these calculations will be performed.</param>
        public virtual bool CanBePlaced(TGenerator gen)
        {
            // By default every chunk may be placed. Subclasses narrow this, for example by looking
            // at the previously placed chunk.
            return true;
        }

        /// <summary>
        /// Gets a value by which the contribution this instance is multiplied by during calculation of the
        /// canonical weight during selection of the subsequent generation should. A value outside of the
        /// range [0.0, 1.0] could result in an inconsistency in the chance the canonical weights are achived.
        /// </summary>
        /// <param name="gen">The gen for which these calculations will be performed.</param>
        public virtual double GetWeightMultiplier(TGenerator gen)
        {
            // A value of 1 leaves the canonical weight unchanged. Overrides scale it up or down
            // depending on where earlier chunks were placed.
            return 1;
        }

        /// <summary>
        /// Generates a formatted string containing information about this <see cref="ChunkInfo{TChunk,TGenerator}"/>
        /// instance.
        /// </summary>
        /// <param name="indentLevel">The indentation level that should be used.</param>
        public virtual string ToString(int indentLevel)
        {
            // The output holds only the members marked with PrintValue.
            return this.GetPrintValues(indentLevel);
        }

        /// <summary>
        /// Loads the appropriate base information from the specified <see cref="XmlNode"/> into this
        /// <see cref="ChunkInfo{TChunk,TGenerator}"/>.
        /// </summary>
        /// <param name="node">The node containing attributes that describe this instance.</param>
        public virtual void Load(XmlNode node)
        {
            // Every size bound defaults to 0 when its attribute is absent, so a node that omits
            // them resets any bounds a subclass constructor set before calling Load. Nothing here
            // checks that a minimum stays at or below its maximum.
            MinDepth = node.ReadInt("MinDepth", 0);
            MaxDepth = node.ReadInt("MaxDepth", 0);
            MinHeight = node.ReadInt("MinHeight", 0);
            MaxHeight = node.ReadInt("MaxHeight", 0);
            MinWidth = node.ReadInt("MinWidth", 0);
            MaxWidth = node.ReadInt("MaxWidth", 0);
            
            // A distribution missing from the node falls back to NoPreference.
            DepthDistribution = node.ReadEnum("DepthDistribution", DistributionType.NoPreference);
            HeightDistribution = node.ReadEnum("HeightDistribution", DistributionType.NoPreference);
            WidthDistribution = node.ReadEnum("WidthDistribution", DistributionType.NoPreference);

            // Weight defaults to 1.0, so every chunk without a Weight attribute has the same
            // canonical weight.
            Weight = node.ReadDouble("Weight", 1.0);
        }
    }
}
