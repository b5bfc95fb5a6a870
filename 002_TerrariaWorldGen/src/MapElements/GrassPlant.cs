namespace TerrariaWorldGen.MapElements
{
	/// <summary>
	/// An implementation of a <see cref="MapElementPrototype{TAncestor}"/> that generates a grass plant into the map.
	/// </summary>
	public class GrassPlant : MapElementPrototype<bool>
	{
		private static GrassPlant s_instance;

		/// <summary>
		/// Gets the one and only <see cref="GrassPlant"/> instance.
		/// </summary>
		public static GrassPlant Instance
		{
			// The instance is created lazily with no locking, the same as the other map element
			// singletons.
			get { return s_instance ?? (s_instance = new GrassPlant()); }
		}

		/// <summary>
		/// Gets the name of the <see cref="GrassPlant"/> instance.
		/// </summary>
		public override string Name
		{
			get { return "Grass plant"; }
		}

	    /// <summary>
		/// Attempts to generate a <see cref="GrassPlant"/> tile at the specifiec location on the map and
		/// returns a success indicator as a <see cref="bool"/>.
		/// </summary>
		/// <param name="x">The x-coordinate in the world.</param>
		/// <param name="y">The y-coordinate in the world.</param>
		/// <param name="world">The <see cref="TerrariaWorld"/> instance representing the world which is being generated.</param>
		/// <param name="random">A <see cref="IRandomProvider"/> that provides a source for random numbers.</param>
		public override bool PlaceAt(int x, int y, TerrariaWorld world, IRandomProvider random)
		{
			world.Tiles[x, y].Type = TileType.Plant;
			// Next(0, 6) picks frames 0 to 5, which give FrameX 0 to 90 in steps of 18. This stays
			// clear of frames 6 and 7, which Flower uses.
			world.Tiles[x, y].FrameX = (short)(random.Random.Next(0, 6) * 18);

			return true;
		}
	}
}
