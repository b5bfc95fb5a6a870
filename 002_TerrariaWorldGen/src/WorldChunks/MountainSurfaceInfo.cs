using System;
using System.Runtime.CompilerServices;
using TerrariaWorldGen.MapElements;
using cope;
using cope.Helper;
using System.Diagnostics.CodeAnalysis;

namespace TerrariaWorldGen.WorldChunks {
	public class MountainSurfaceInfo : SurfaceChunkInfo {
		protected MountainSurfaceInfo() {
			MinWidth = 180;
			MaxWidth = 300;
			MinHeight = 20;
			MaxHeight = 200;
		}

		/// <summary>
		/// Gets the dimensions of this chunk.
		/// </summary>
		/// <param name="gen">The gen.</param>
		/// <param name="width">The width.</param>
		/// <param name="height">The height.</param>
		/// <param name="depth">The depth.</param>
		public override void GetDimensions(SurfaceGenerator gen, out int width, out int height, out int depth) {
			height = GetHeight(gen);
			// Width is 1.5 to 2 times height, capped by MaxChunkWidth; height 100 gives 150 to
			// 200.
			width = GetWidth(gen, (int) (1.5 * height), Math.Min(2 * height, gen.MaxChunkWidth));
			// A mountain only rises, so it takes no depth below the surface.
			depth = 0;
		}

		/// <summary>
		/// Gets the name of the chunk.
		/// </summary>
		public override string Name {
			get { return "Mountain"; }
		}

		public override SurfaceChunk MakeChunk(SurfaceGenerator gen, int width, int height, int depth) {
			// The plateau takes up to 20% of the mountain's width.
			return new Mountain(gen, width, height, (int) (gen.Random.NextDouble()*0.2*width), TileType, WallType);
		}

		public static MountainSurfaceInfo GetNewInstance() {
			return new MountainSurfaceInfo();
		}
	}
}
