using cope.Helper;

namespace TerrariaWorldGen.WorldChunks {
	/// <summary>
	/// Represents a mountain chunk
	/// </summary>
	public class Mountain : MultiSurfaceChunk {

		/// <summary>
		/// Initializes a new instance of the <see cref="Mountain" /> class.
		/// </summary>
		/// <param name="gen">The generator.</param>
		/// <param name="width">The width.</param>
		/// <param name="height">The height.</param>
		/// <param name="plateauWidth">Width of the plateau.</param>
		/// <param name="type">The type.</param>
		/// <param name="walltype">The walltype.</param>
		public Mountain(SurfaceGenerator gen, int width, int height, int plateauWidth, TileType type, WallType walltype) : base(gen) {
			var plateauChunk = new BasicSurface(gen, plateauWidth, (int)(height * 0.2), (int)(height * 0.2));
			plateauChunk.ChanceToGoDown = 0.1;
			plateauChunk.ChanceToGoUp = 0.1;
			plateauChunk.TileType = type;
			plateauChunk.WallType = walltype;

			Make(gen, width, height, plateauChunk, type, walltype);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Mountain" /> class.
		/// </summary>
		/// <param name="gen">The generator.</param>
		/// <param name="width">The width.</param>
		/// <param name="height">The height.</param>
		/// <param name="plateauChunk">The plateau chunk.</param>
		/// <param name="type">The type.</param>
		/// <param name="walltype">The walltype.</param>
		public Mountain(SurfaceGenerator gen, int width, int height, SurfaceChunk plateauChunk, TileType type,
			WallType walltype) : base(gen) {
			Make(gen, width, height, plateauChunk, type, walltype);
		}

		/// <summary>
		/// Makes the chunk.
		/// </summary>
		/// <param name="gen">The generator.</param>
		/// <param name="width">The width.</param>
		/// <param name="height">The height.</param>
		/// <param name="plateauChunk">The plateau chunk.</param>
		/// <param name="type">The type.</param>
		/// <param name="walltype">The walltype.</param>
		private void Make(SurfaceGenerator gen, int width, int height, SurfaceChunk plateauChunk, TileType type, WallType walltype) {
			// Plateau width is taken out first and the remainder is split into the two flanks;
			// SplitWidth's 0.15 argument shapes that split.
			int remainingWidth = width - plateauChunk.Width;

			int left, right;

			gen.SplitWidth(remainingWidth, out left, out right, 0.15);

			int leftSteepness = GetSteepness(gen, left, height);
			int rightSteepness = GetSteepness(gen, right, height);

			var l = new Slope(gen, left, height, leftSteepness);
			// The right flank gets negated steepness so it descends back down from the peak.
			var r = new Slope(gen, right, height, -rightSteepness);

			l.TileType = r.TileType = type;
			l.WallType = r.WallType = walltype;

			// Order matters: rising slope, plateau, falling slope.
			Add(l, plateauChunk, r);
		}

		/// <summary>
		/// Gets the name of the chunk type
		/// </summary>
		public override string Name {
			get { return "Mountain"; }
		}

		/// <summary>
		/// Gets the steepness.
		/// </summary>
		/// <param name="gen">The generator.</param>
		/// <param name="width">The width.</param>
		/// <param name="height">The height.</param>
		/// <returns></returns>
		private static int GetSteepness(SurfaceGenerator gen, int width, int height) {
			// Steepness is about 50 times height over width plus -5..5; height 100 over width 120
			// gives 41 plus noise. A zero flank width divides by zero.
			return (int)((double)height / width * 50 + gen.Random.Next(-5, 6));
		}

	}
}
