namespace TerrariaWorldGen {
	/// <summary>
	/// The type of a tile, written to the world file as a byte. Each value is the tile id that the
	/// tables of <see cref="TileHelper"/> index.
	/// </summary>
	public enum TileType : byte {
		Dirt = 0,
		Stone = 1,
		Grass = 2,
		Plant = 3,
		Tree = 5,
		Iron = 6,
		Copper = 7,
		Gold = 8,
		Silver = 9,
		Door1 = 10,
		Chest = 21,
		Demonite = 22,
		CorruptionGrass = 23,
		CorruptionPlant = 24,
		Pot = 28,
		CorruptionVine = 32,
		Vine = 52,
		Sand = 53,
		Sign = 55,
		Mud = 59,
		UndergroundJungleGrass = 60,
		UndergroundJunglePlant = 61,
		UndergroundJungleVine = 62,
		Sapphire = 63,
		Ruby = 64,
		Emerald = 65,
		Topaz = 66,
		Amethyst = 67,
		Diamond = 68,
		UndergroundJungleThorn = 69,
		UndergroundMushroomPlant = 71,
		UndergroundMushroomTree = 72,
		Plant2 = 73,
		Plant3 = 74,
		PlantsDecorative = 78,
		/// <summary>
		/// No tile: setting it clears a tile's Active flag.
		/// </summary>
		Unknown = 255
	}
}
