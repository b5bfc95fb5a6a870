/*
 * Places an underground jungle plant tile through one lazily created shared instance, picking one
 * of two frame offsets and reporting success.
 */
namespace TerrariaWorldGen.MapElements {
	public class JungleFlower : MapElementPrototype<bool> {

		private static JungleFlower s_instance;
		public static JungleFlower Instance {
			get { return s_instance ?? (s_instance = new JungleFlower()); }
		}

		public override string Name {
			get { return "Jungle flower"; }
		}

		public override bool PlaceAt(int x, int y, TerrariaWorld world, IRandomProvider random) {
			world.Tiles[x, y].Type = TileType.UndergroundJunglePlant;
			// Next(6, 8) excludes 8, so this yields 6 or 7 and FrameX is 108 or 126.
			world.Tiles[x, y].FrameX = (short) (random.Random.Next(6, 8)*18);
			return true;
		}
	}
}
