namespace TerrariaWorldGen.WorldChunks
{
    /// <summary>
    /// An implementation of a <see cref="SurfaceChunkInfo"/> class that defines a chunk of world that has a 
    /// hole.
    /// </summary>
    public class HoleSurfaceInfo : HillSurfaceInfo
    {
        private HoleSurfaceInfo()
        {
            // Holes use only depth. The height is forced to 0, so GetHeight yields 0.
            MinDepth = 5;
            MaxDepth = 25;

            MinHeight = 0;
            MaxHeight = 0;
        }

        /// <summary>
        /// Gets the name of this chunk implementation.
        /// </summary>
        public override string Name
        {
            get { return "Hole"; }
        }

        /// <summary>
        /// Creates a new <see cref="SurfaceChunk"/> instance that corresponds to the <see cref="SurfaceChunkInfo"/>
        /// instance used to create this instance.
        /// </summary>
        /// <param name="gen">The gen which will be using the resulting <see cref="SurfaceChunk"/> to generate the 
        /// world.</param>
        /// <param name="width">The preferred width of the <see cref="SurfaceChunk"/> instance.</param>
        /// <param name="height">The preferred height of the <see cref="SurfaceChunk"/> instance.</param>
        /// <param name="depth">The preferred depth of the <see cref="SurfaceChunk"/> instance.</param>
        public override SurfaceChunk MakeChunk(SurfaceGenerator gen, int width, int height, int depth)
        {
            // Recycle the method from the base class. Since we have 0 height, the slope is bound to be downhill,
            // and we can invert this chunk to get a proper hole.
            var chunk = (MultiSurfaceChunk)base.MakeChunk(gen, width, depth, height);
            // Depth is passed as the hill height and height (0) as the depth, so the base class
            // builds a bump. Reversing the order of its parts turns that into a descent followed
            // by a rise.
            chunk.InvertChunkOrder();
            return chunk;
        }

        /// <summary>
        /// Creates a new clean instance of the <see cref="HoleSurfaceInfo"/> class.
        /// </summary>
        public static HoleSurfaceInfo GetNewInstance()
        {
            return new HoleSurfaceInfo();
        }
    }
}
