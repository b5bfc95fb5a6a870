namespace TerrariaWorldGen {
	/// <summary>
	/// Class which provides some helper  functions regarding <see cref="WallType"/>
	/// </summary>
	internal static class WallHelper {

		/// <summary>
		/// The wall values indicating that a wall was part of a user-generated building
		/// </summary>
		private static readonly bool[] s_bHouseWall;

		/// <summary>
		/// Initializes the <see cref="WallHelper"/> class.
		/// </summary>
		static WallHelper() {
			// Indexed by the WallType value, so types of 15 or above throw in IsHouseWall.
			s_bHouseWall = new bool[15];

			InitHouseWalls();
		}

		/// <summary>
		/// Inits the house walls.
		/// </summary>
		private static void InitHouseWalls() {
			s_bHouseWall[1] = true;
			s_bHouseWall[4] = true;
			s_bHouseWall[5] = true;
			s_bHouseWall[6] = true;
			s_bHouseWall[10] = true;
			s_bHouseWall[11] = true;
			s_bHouseWall[12] = true;
		}

		/// <summary>
		/// Determines whether the specified type is a house wall.
		/// </summary>
		/// <param name="type">The type.</param>
		/// <returns>
		///   <c>true</c> if the specified type is house wall; otherwise, <c>false</c>.
		/// </returns>
		public static bool IsHouseWall(WallType type) {
			return s_bHouseWall[(int) type];
		}
	}
}
