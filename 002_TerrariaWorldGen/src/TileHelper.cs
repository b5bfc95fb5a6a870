using System.Diagnostics.CodeAnalysis;

namespace TerrariaWorldGen {
	/// <summary>
	/// Provides context methods regarding <see cref="TerrariaWorldGen.TileType"/>.
	/// </summary>
	internal static class TileHelper {
		/// <summary>
		/// Every table below has this many entries; a TileType value of 80 or more throws in the
		/// lookups.
		/// </summary>
		private const int NUM_TILE_TYPES = 80;
		private static readonly bool[] s_bFrameImportant;
		private static readonly bool[] s_bSolid;
		private static readonly bool[] s_bSolidTop;
		private static readonly bool[] s_bNoAttach;
		private static readonly bool[] s_bNoFail;
		private static readonly bool[] s_bLavaDeath;
		private static readonly bool[] s_bWaterDeath;
		private static readonly bool[] s_bTable;
		private static readonly bool[] s_bStone;
		private static readonly bool[] s_bDungeon;

		/// <summary>
		/// Static constructor initializing the boolean arrays.
		/// </summary>
		static TileHelper() {
			s_bFrameImportant = new bool[NUM_TILE_TYPES];
			s_bSolid = new bool[NUM_TILE_TYPES];
			s_bSolidTop = new bool[NUM_TILE_TYPES];
			s_bNoAttach = new bool[NUM_TILE_TYPES];
			s_bNoFail = new bool[NUM_TILE_TYPES];
			s_bLavaDeath = new bool[NUM_TILE_TYPES];
			s_bWaterDeath = new bool[NUM_TILE_TYPES];
			s_bTable = new bool[NUM_TILE_TYPES];
			s_bStone = new bool[NUM_TILE_TYPES];
			s_bDungeon = new bool[NUM_TILE_TYPES];
			// Each table is filled separately, so the call order does not matter.
			InitDungeon();
			InitFrameImportant();
			InitLavaDeath();
			InitNoAttach();
			InitNoFail();
			InitSolid();
			InitSolidTop();
			InitStone();
			InitTable();
			InitWaterDeath();
		}

		/// <summary>
		/// Initializes the list of dungeon tiles.
		/// </summary>
		private static void InitDungeon() {
			s_bDungeon[41] = true;
			s_bDungeon[43] = true;
			s_bDungeon[44] = true;
		}
		/// <summary>
		/// Initializes the list of frame-important tiles.
		/// </summary>
		private static void InitFrameImportant() {
			s_bFrameImportant[3] = true;
			s_bFrameImportant[5] = true;
			s_bFrameImportant[10] = true;
			s_bFrameImportant[11] = true;
			s_bFrameImportant[12] = true;
			s_bFrameImportant[13] = true;
			s_bFrameImportant[14] = true;
			s_bFrameImportant[15] = true;
			s_bFrameImportant[16] = true;
			s_bFrameImportant[17] = true;
			s_bFrameImportant[18] = true;
			s_bFrameImportant[20] = true;
			s_bFrameImportant[21] = true;
			s_bFrameImportant[24] = true;
			s_bFrameImportant[26] = true;
			s_bFrameImportant[27] = true;
			s_bFrameImportant[28] = true;
			s_bFrameImportant[29] = true;
			s_bFrameImportant[31] = true;
			s_bFrameImportant[33] = true;
			s_bFrameImportant[34] = true;
			s_bFrameImportant[35] = true;
			s_bFrameImportant[8] = true;
			s_bFrameImportant[42] = true;
			s_bFrameImportant[50] = true;
			s_bFrameImportant[55] = true;
			s_bFrameImportant[61] = true;
			s_bFrameImportant[71] = true;
			s_bFrameImportant[72] = true;
			s_bFrameImportant[73] = true;
			s_bFrameImportant[74] = true;
			s_bFrameImportant[77] = true;
			s_bFrameImportant[78] = true;
			s_bFrameImportant[79] = true;
		}

		/// <summary>
		/// Initializes the list of tiles that don't lead to map-generation failure.
		/// </summary>
		private static void InitNoFail() {
			s_bNoFail[3] = true;
			s_bNoFail[4] = true;
			s_bNoFail[24] = true;
			s_bNoFail[32] = true;
			s_bNoFail[50] = true;
		}
		/// <summary>
		/// Initializes the list of solid tiles.
		/// </summary>
		private static void InitSolid() {
			s_bSolid[0] = true;
			s_bSolid[1] = true;
			s_bSolid[2] = true;
			s_bSolid[3] = true;
			s_bSolid[4] = true;
			s_bSolid[5] = true;
			s_bSolid[6] = true;
			s_bSolid[7] = true;
			s_bSolid[8] = true;
			s_bSolid[9] = true;
			s_bSolid[10] = true;
			s_bSolid[11] = true;
			s_bSolid[19] = true;
			s_bSolid[22] = true;
			s_bSolid[23] = true;
			s_bSolid[25] = true;
			s_bSolid[30] = true;
			s_bSolid[37] = true;
			s_bSolid[38] = true;
			s_bSolid[39] = true;
			s_bSolid[40] = true;
			s_bSolid[41] = true;
			s_bSolid[43] = true;
			s_bSolid[44] = true;
			s_bSolid[45] = true;
			s_bSolid[46] = true;
			s_bSolid[47] = true;
			s_bSolid[53] = true;
			s_bSolid[54] = true;
			s_bSolid[56] = true;
			s_bSolid[57] = true;
			s_bSolid[58] = true;
			s_bSolid[59] = true;
			s_bSolid[60] = true;
			s_bSolid[63] = true;
			s_bSolid[64] = true;
			s_bSolid[65] = true;
			s_bSolid[66] = true;
			s_bSolid[67] = true;
			s_bSolid[68] = true;
			s_bSolid[70] = true;
			s_bSolid[75] = true;
			s_bSolid[76] = true;
		}
		/// <summary>
		/// Initializes the list of tiles that are solid on top.
		/// </summary>
		private static void InitSolidTop() {
			s_bSolidTop[19] = true;
			s_bSolidTop[14] = true;
			s_bSolidTop[18] = true;
			s_bSolidTop[16] = true;
		}

		/// <summary>
		/// Initializes the list of stone tiles.
		/// </summary>
		private static void InitStone() {
			s_bStone[63] = true;
			s_bStone[64] = true;
			s_bStone[65] = true;
			s_bStone[66] = true;
			s_bStone[67] = true;
			s_bStone[68] = true;
		}

		/// <summary>
		/// Initializes the list of table-tiles.
		/// </summary>
		private static void InitTable() {
			s_bTable[14] = true;
			s_bTable[18] = true;
			s_bTable[19] = true;
		}
		/// <summary>
		/// Initializes the list of non-attachable tiles.
		/// </summary>
		private static void InitNoAttach() {
			s_bNoAttach[20] = true;
			s_bNoAttach[19] = true;
			s_bNoAttach[13] = true;
			s_bNoAttach[14] = true;
			s_bNoAttach[15] = true;
			s_bNoAttach[16] = true;
			s_bNoAttach[17] = true;
			s_bNoAttach[18] = true;
			s_bNoAttach[21] = true;
			s_bNoAttach[27] = true;
			s_bNoAttach[50] = true;
			s_bNoAttach[10] = true;
			s_bNoAttach[3] = true;
			s_bNoAttach[4] = true;
		}

		/// <summary>
		/// Initializes the list which specifies whether or not water kills that tile.
		/// </summary>
		private static void InitWaterDeath() {
			s_bWaterDeath[4] = true;
			s_bWaterDeath[51] = true;
		}
		/// <summary>
		/// Initializes the list which specifies whether or not lava kills that tile.
		/// </summary>
		private static void InitLavaDeath() {
			s_bLavaDeath[3] = true;
			s_bLavaDeath[5] = true;
			s_bLavaDeath[10] = true;
			s_bLavaDeath[11] = true;
			s_bLavaDeath[12] = true;
			s_bLavaDeath[13] = true;
			s_bLavaDeath[14] = true;
			s_bLavaDeath[15] = true;
			s_bLavaDeath[16] = true;
			s_bLavaDeath[17] = true;
			s_bLavaDeath[18] = true;
			s_bLavaDeath[19] = true;
			s_bLavaDeath[20] = true;
			s_bLavaDeath[27] = true;
			s_bLavaDeath[28] = true;
			s_bLavaDeath[29] = true;
			s_bLavaDeath[32] = true;
			s_bLavaDeath[33] = true;
			s_bLavaDeath[34] = true;
			s_bLavaDeath[35] = true;
			s_bLavaDeath[36] = true;
			s_bLavaDeath[42] = true;
			s_bLavaDeath[49] = true;
			s_bLavaDeath[50] = true;
			s_bLavaDeath[52] = true;
			s_bLavaDeath[55] = true;
			s_bLavaDeath[61] = true;
			s_bLavaDeath[62] = true;
			s_bLavaDeath[69] = true;
			s_bLavaDeath[71] = true;
			s_bLavaDeath[72] = true;
			s_bLavaDeath[73] = true;
			s_bLavaDeath[74] = true;
			s_bLavaDeath[78] = true;
			s_bLavaDeath[79] = true;
		}

		/// <summary>
		/// Determines whether that type has a frame.
		/// </summary>
		/// <param name="type">The tile's type.</param>
		/// <returns>
		///   <c>true</c> if the type has a frame; otherwise, <c>false</c>.
		/// </returns>
		public static bool IsFrameImportant(TileType type) {
			// No range check: the cast value indexes the table directly.
			return s_bFrameImportant[(int) type];
		}
		/// <summary>
		/// Determines whether that tile type is solid.
		/// </summary>
		/// <param name="type">The tile's type.</param>
		/// <returns>
		///   <c>true</c> if the specified type is solid; otherwise, <c>false</c>.
		/// </returns>
		public static bool IsSolid(TileType type) {
			return s_bSolid[(int) type];
		}
		/// <summary>
		/// Determines whether that tile type is solid on top.
		/// </summary>
		/// <param name="type">The tile's type.</param>
		/// <returns>
		///   <c>true</c> if the specified type is solid on top; otherwise, <c>false</c>.
		/// </returns>
		public static bool IsSolidOnTop(TileType type) {
			return s_bSolidTop[(int)type];
		}
	}
}
