namespace TerrariaWorldGen {
	/// <summary>
	/// The wall behind a tile, written to the world file as a byte; 0 is no wall.
	/// </summary>
	public enum WallType : byte {
		None = 0,
		NoWall = 0,
		Dirt = 2
	}
}
