namespace TerrariaWorldGen.MapElements
{
    /// <summary>
    /// An implementation of a <see cref="MapElementPrototype{TAncestor}"/> that generates a flower into the map.
    /// </summary>
    public class Flower : MapElementPrototype<bool>
    {
        private static Flower s_instance;

        /// <summary>
        /// Gets the one and only <see cref="Flower"/> instance.
        /// </summary>
        public static Flower Instance
        {
            // The instance is created lazily on first access. There is no locking, so two threads
            // reaching this at once could each build an instance.
            get { return s_instance ?? (s_instance = new Flower()); }
        }

        /// <summary>
        /// Gets the name of the <see cref="Flower"/> instance.
        /// </summary>
        public override string Name
        {
            get { return "Flower"; }
        }

        /// <summary>
        /// Generates a Flower tile at the specified location and returns a success indicator as a 
        /// <see cref="bool"/>.
        /// </summary>
        /// <param name="x">The x-coordinate in the world.</param>
        /// <param name="y">The y-coordinate in the world.</param>
        /// <param name="world">The <see cref="TerrariaWorld"/> instance representing the world which is being
        /// generated.</param>
        /// <param name="random">A <see cref="IRandomProvider"/> that provides a source for random numbers.</param>
        public override bool PlaceAt(int x, int y, TerrariaWorld world, IRandomProvider random)
        {
            world.Tiles[x, y].Type = TileType.Plant;
            // The frame is 18 times a value from Next(6, 8), which has an exclusive upper bound.
            // It picks frame 6 or 7, giving FrameX 108 or 126.
            world.Tiles[x, y].FrameX = (short)(random.Random.Next(6, 8) * 18);

            return true;
        }
    }
}
