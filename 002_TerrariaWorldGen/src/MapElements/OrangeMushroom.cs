/*
 * Turns a cell into a plant tile with the fixed frame offset 144, reached through one lazily
 * created shared instance; placement returns true without checking the cell.
 */
using cope;

namespace TerrariaWorldGen.MapElements {
	public class OrangeMushroom : MapElementPrototype<bool> {

		private static OrangeMushroom s_instance;
		public static OrangeMushroom Instance {
			get { return s_instance ?? (s_instance = new OrangeMushroom()); }
		}

		public override string Name {
			get { return "Orange mushroom"; }
		}

		public override bool PlaceAt(int x, int y, TerrariaWorld world, IRandomProvider random) {
			world.Tiles[x, y].Type = TileType.Plant;
			world.Tiles[x, y].FrameX = 144;
			return true;
		}
	}
}
