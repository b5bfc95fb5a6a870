namespace TerrariaWorldGen {
	/// <summary>
	/// The four directions from a tile to its neighbours.
	/// </summary>
	public enum Orientation {
		Up,
		Down,
		Left,
		Right
	}
}
