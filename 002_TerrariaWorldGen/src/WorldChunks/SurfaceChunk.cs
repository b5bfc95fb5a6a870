using cope;

namespace TerrariaWorldGen.WorldChunks
{
    /// <summary>
    /// An implementation of a <see cref="WorldChunk{TGenerator}"/> that provides a basis for surface chunks.
    /// </summary>
    public abstract class SurfaceChunk : WorldChunk<SurfaceGenerator>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SurfaceChunk"/> class.
        /// </summary>
        /// <param name="gen">The <see cref="WorldGenerator"/> used to generate the world this instance will be placed
        /// in.</param>
        /// <param name="width">The width of the <see cref="SurfaceChunk"/>.</param>
        /// <param name="height">The height of the <see cref="SurfaceChunk"/></param>
        /// <param name="depth">The depth of the <see cref="SurfaceChunk"/>.</param>
        protected SurfaceChunk(SurfaceGenerator gen, int width, int height, int depth)
            : base(gen, width, height, depth)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SurfaceChunk"/> class.
        /// </summary>
        /// <param name="gen">The <see cref="WorldGenerator"/> used to generate the world this instance will be placed
        /// in.</param>
        protected SurfaceChunk(SurfaceGenerator gen) : base(gen)
        {
        }

        /// <summary>
        /// Gets the y-coordinate of the surface on the left side of the <see cref="SurfaceChunk"/>.
        /// </summary>
		[PrintValue]
        public int LeftSurfaceY { get; set; }

        /// <summary>
        /// Gets the y-coordinate of the surface on the right side of the <see cref="SurfaceChunk"/>.
        /// </summary>
		[PrintValue]
        public int RightSurfaceY { get; set; }

        /// <summary>
        /// Gets the <see cref="TileType"/> of the <see cref="SurfaceChunk"/>.
        /// </summary>
		[PrintValue]
        public TileType TileType { get; set; }

        /// <summary>
        /// Gets the <see cref="WallType"/> of the <see cref="SurfaceChunk"/>.
        /// </summary>
		[PrintValue]
        public WallType WallType { get; set; }
    }
}
