namespace TerrariaWorldGen.MapElements
{
	/// <summary>
	/// An implementation of a <see cref="MapElementPrototype{TAncestor}"/> that generates a corrupted mushrom
    /// into the map.
	/// </summary>
	public class CorruptedMushroom : MapElementPrototype<bool>
	{
		private static CorruptedMushroom s_instance;

		/// <summary>
		/// Gets the one and only <see cref="CorruptedMushroom"/> instance.
		/// </summary>
		public static CorruptedMushroom Instance
		{
			get { return s_instance ?? (s_instance = new CorruptedMushroom()); }
		}

		/// <summary>
		/// Gets the name of the <see cref="CorruptedMushroom"/> instance.
		/// </summary>
		public override string Name
		{
			// This name string is the one the element reports.
			get { return "Corrupted mushrom"; }
		}

	    /// <summary>
		/// Attempts to generate a <see cref="CorruptedMushroom"/> tile at the specifiec location on the map and
		/// returns a success indicator as a <see cref="bool"/>.
		/// </summary>
		/// <param name="x">The x-coordinate in the world.</param>
		/// <param name="y">The y-coordinate in the world.</param>
		/// <param name="world">The <see cref="TerrariaWorld"/> instance representing the world which is being generated.</param>
		/// <param name="random">A <see cref="IRandomProvider"/> that provides a source for random numbers.</param>
		public override bool PlaceAt(int x, int y, TerrariaWorld world, IRandomProvider random)
		{
			world.Tiles[x, y].Type = TileType.CorruptionPlant;
			// The frame value is fixed, so every corrupted mushroom uses the same sprite frame.
			world.Tiles[x, y].FrameX = 144;

			return true;
		}
	}
}
